/// <summary>
/// Info page that adds nothing to what InfoPage provides.
/// </summary>
public class HowToPlayManager : InfoPage
{
}
