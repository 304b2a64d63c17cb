/// <summary>
/// Base page of the fantasy section's pages, and of the standings and schedules pages.
/// </summary>
public class UIFantasyPage : UIPage {
	
}
