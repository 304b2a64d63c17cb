/// <summary>
/// Info page adding no behaviour of its own to InfoPage.
/// </summary>
public class PrivacyPolicyPage : InfoPage
{

}
