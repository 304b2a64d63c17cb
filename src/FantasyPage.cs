/// <summary>
/// A UIPage subclass that declares no members of its own.
/// </summary>
public class FantasyPage : UIPage {
	
}
