// The fantasy section's jobs, run as a user would through the example host's commands, against
// the game server stand-in.
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the fantasy screens as a user would, sending tap, type, toggle and wait commands to an
/// App and reading back labels, shown objects and printed lines such as toasts and dialogs. Helpers
/// make a fresh server account per test, log in through the LOGIN screen, save lineups straight on
/// the server and read the server balance with the app's token. Every test talks to the one server
/// that App keeps in a static field, and its accounts persist until it restarts, so tests create
/// random users or read a value before changing it instead of relying on fixed numbers. Tests that
/// need a failed network run inside App.WhileServerIsDown.
/// </summary>
public class FantasyTests
{
    /// <summary>
    /// Every path is slash-separated object names under Main; a "#i" step selects the i-th child,
    /// the form that Row builds.
    /// </summary>
    private const string F = "Main/Pages/PBA FANTASY/Screens/";
    private const string Team = F + "CREATE A TEAM/Page2/";
    private const string Panels = Team + "SelectPlayers/PlayerList/Scroll/";

    /// <summary>
    /// Paths such as F contain spaces, so each is wrapped in double quotes to reach the host as one
    /// command argument.
    /// </summary>
    private static string Q(string path) { return "\"" + path + "\""; }

    /// <summary>
    /// Switches Main to page 9 before any fantasy command runs; tests that check the state right
    /// after startup build App directly instead.
    /// </summary>
    private static App Open(string facebookProfile = null)
    {
        var app = new App(facebookProfile: facebookProfile);
        app.Run("tap Main GoToPage 9");
        return app;
    }

    /// <summary>
    /// A random eight-character name keeps accounts apart on the shared server; the password is
    /// "pw" plus the name, and "+" in firstname is a form-encoded space, so the first name reads
    /// "Test " plus the name.
    /// </summary>
    private static (string, string) NewAccount()
    {
        string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
        App.Server("signup", "username=" + user + "&password=pw" + user + "&email=" + user + "@example.com&firstname=Test+" + user + "&isFB=0");
        return (user, "pw" + user);
    }

    private static string Login(App app, string user, string password)
    {
        // Opens page 1 of the fantasy screens, fills both fields, taps LogInAccount and returns
        // everything printed, so callers can look for toasts; tests also call it while logged in
        // to switch accounts.
        return app.Run("tap " + Q(F) + " GoToPage 1", "type " + Q(F + "LOGIN/Fields/Username") + " " + user,
            "type " + Q(F + "LOGIN/Fields/Password") + " " + password, "tap " + Q(F + "LOGIN") + " LogInAccount");
    }

    private static string Token(string user, string password)
    {
        // Logs in on the server directly, not through the app, and returns the token from its JSON
        // answer.
        return (string)JsonNode.Parse(App.Server("login/" + user + "/" + password))["token"];
    }

    /// <summary>Saves a lineup in contest 101 straight on the server, as another device would.</summary>
    private static void Enter(string user, string password)
    {
        // A fresh server token is fetched on each call, and each call adds one more saved entry
        // for the same user.
        string token = Token(user, password);
        var form = "seriesid=501&seriesstageid=1&seriesoptionid=101";
        // slot runs across all four questions, so the ten picks (2 + 3 + 3 + 2) are numbered 0 to
        // 9; the first pick for 1012, for example, is questionid_1012_2.
        int slot = 0;
        foreach (var (question, count) in new[] { (1011, 2), (1012, 3), (1013, 3), (1014, 2) })
        {
            var players = JsonNode.Parse(App.Server("game/listplayers/" + user + "/" + token + "/" + question + "/1/1"))["playerlist"]["players"].AsArray();
            // The cheapest players of each position, and for U two of the cheapest left.
            var picks = question == 1014 ? new[] { 12, 14 } : Enumerable.Range(0, count).Select(i => players.Count - 1 - i).ToArray();
            // For a count of 3 and a list of 15 players the indices are 14, 13 and 12; slot++
            // gives each field the current number and then moves it on.
            foreach (var i in picks) form += "&questionid_" + question + "_" + slot++ + "=" + (int)players[i]["Player"]["OPTIONID"];
        }
        // The whole form is posted once, after all ten fields are built.
        App.Server("game/saveselection/" + user + "/" + token, form);
    }

    /// <summary>The row of a position panel whose salary label reads salary.</summary>
    private static string Row(App app, string panel, string salary)
    {
        // Matches on the salary label's text, so the row is found whatever order the panel uses,
        // and the first match wins if two players share a salary.
        var t = app.Host.Find(Panels + panel).transform;
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).Find("salary").GetComponent<Text>().text == salary) return Panels + panel + "/#" + i;
        }
        // With no match the test fails with the salary named instead of tapping a wrong row.
        throw new InvalidOperationException("no player with salary " + salary);
    }

    private static string Add(App app, string panel, string salary)
    {
        // Returns what the tap printed; most callers read the outcome through Prompt instead.
        return app.Run("tap " + Q(Row(app, panel, salary)) + " AddToSelectedPlayers");
    }

    private static string Prompt(App app) { return app.Text(F + "CREATE A TEAM/Prompt/Message"); }

    /// <summary>The balance on the server, asked with the app's own token.</summary>
    private static int Balance(string user)
    {
        // Reads APIManager.Singleton's token, so it works only after the app has logged in; the
        // first accountDetail entry of the answer holds the balance.
        return (int)JsonNode.Parse(App.Server("account/myaccount/" + user + "/" + APIManager.Singleton.LoggedInAccountData._loggedInToken))["accountDetail"][0]["balance"];
    }

    [Fact]
    public void MarqueeShowsTheServersText()
    {
        // Built without Open, so the marquee is checked as it stands right after startup.
        using var app = new App();
        Assert.StartsWith("Welcome to League Fantasy!", app.Text("Main/Header/MarqueePanel/Marquee"));
    }

    [Fact]
    public void SignUpShowsThePromptThenLogsInAndErrorsComeFromTheServer()
    {
        using var app = Open();
        string user = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var page = F + "SIGN UP/";
        app.Run("tap " + Q(F) + " GoToPage 2", "type " + Q(page + "Username") + " " + user, "type " + Q(page + "Password") + " secret",
            "type " + Q(page + "Email") + " " + user + "@example.com", "type " + Q(page + "FullName") + " \"New Player\"", "tap " + Q(page) + " SignUp");
        // Right after the tap the prompt shows and the Username field is already empty.
        Assert.True(app.Shown(page + "Prompt"));
        Assert.Equal("", app.Get<InputField>(page + "Username").text);
        // The menu is checked after a 3.1-second wait; the account line shows the full name in
        // orange markup and the new account's 1,000 FPs.
        app.Run("wait 3.1");
        Assert.True(app.Shown(F + "MAIN MENU"));
        Assert.Equal("<color=#CF7F00FF>New Player</color> 1,000 FPs", app.Text(F + "MAIN MENU/Account"));

        // juan already exists on the server, so the same form now fails with a dialog naming the
        // taken username.
        app.Run("tap " + Q(F) + " GoToPage 2", "type " + Q(page + "Username") + " juan", "type " + Q(page + "Password") + " x",
            "type " + Q(page + "Email") + " other@example.com", "type " + Q(page + "FullName") + " X");
        Assert.Contains("[dialog] Username juan is already in use.", app.Run("tap " + Q(page) + " SignUp"));
        // Typing "" empties the email field, which gets a dialog of its own.
        app.Run("type " + Q(page + "Email") + " \"\"");
        Assert.Contains("[dialog] Please enter an email address.", app.Run("tap " + Q(page) + " SignUp"));
    }

    [Fact]
    public void LogInRightWrongEmptyAndAutomatic()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        // A wrong password leaves the LOGIN screen up and shows a toast.
        Assert.Contains("[toast] Wrong username or password.", Login(app, user, "wrong"));
        Assert.True(app.Shown(F + "LOGIN"));
        app.Run("type " + Q(F + "LOGIN/Fields/Password") + " \"\"");
        // With an empty password the tap prints nothing at all: no toast and no dialog.
        Assert.Equal("", app.Run("tap " + Q(F + "LOGIN") + " LogInAccount"));
        Login(app, user, password);
        Assert.True(app.Shown(F + "MAIN MENU"));
        Assert.EndsWith(" 1,000 FPs", app.Text(F + "MAIN MENU/Account"));
        Assert.True(APIManager.Singleton.IsAlreadyLoggedIn);

        // A password with characters that a URL reserves.
        App.Server("signup", "username=" + user + "x&password=p%23ss%3Fw%25&email=" + user + "x@example.com&firstname=X&isFB=0");
        // The signup form sent p#ss?w% percent-encoded, while the app is given the raw characters,
        // and the login is expected to reach this account with them.
        Login(app, user + "x", "p#ss?w%");
        Assert.Equal("<color=#CF7F00FF>X</color> 1,000 FPs", app.Text(F + "MAIN MENU/Account"));

        using var auto = Open();
        // Sets the LoginManager's private _loginAuto flag through Scene.Set; LogInAccount with
        // nothing typed is then expected to reach the main menu.
        Scene.Set(auto.Get<LoginManager>(F + "LOGIN"), "_loginAuto", true);
        auto.Run("tap " + Q(F) + " GoToPage 1", "tap " + Q(F + "LOGIN") + " LogInAccount");
        Assert.True(auto.Shown(F + "MAIN MENU"));
        // Logging out through APIManager returns to the FANTASY screen.
        auto.Run("tap APIManager LogOutAccount");
        Assert.True(auto.Shown(F + "FANTASY"));
    }

    [Fact]
    public void LogInWithTheServerDownSaysItCouldNotConnect()
    {
        using var app = Open();
        App.WhileServerIsDown(() =>
        {
            // The failed request leaves the user on LOGIN with the connection toast.
            Assert.Contains("[toast] Could not connect. Please try again.", Login(app, "juan", "hoops123"));
            Assert.True(app.Shown(F + "LOGIN"));
        });
    }

    [Fact]
    public void FacebookLoginSignsUpANewProfileLogsInAKnownOneAndCancels()
    {
        // A random id gives a profile the server has not seen, in the id;name;email form that Open
        // passes on as FB_PROFILE.
        string id = Guid.NewGuid().ToString("N").Substring(0, 10);
        using (var app = Open(id + ";Facebook Friend;" + id + "@fb.example"))
        {
            app.Run("tap " + Q(F) + " GoToPage 1", "tap Services/FacebookManager FBlogin");
            Assert.True(app.Shown(F + "MAIN MENU"));
            Assert.Equal("<color=#CF7F00FF>Facebook Friend</color> 1,000 FPs", app.Text(F + "MAIN MENU/Account"));
            // The loading overlay must be hidden again once the login finishes.
            Assert.False(app.Shown("Loading/Overlay"));
            Assert.True(APIManager.Singleton.LoggedInViaFB);
        }
        using (var again = Open(id + ";Facebook Friend;" + id + "@fb.example"))
        {
            again.Run("tap " + Q(F) + " GoToPage 1", "tap Services/FacebookManager FBlogin");
            Assert.True(again.Shown(F + "MAIN MENU"));
            // A second login with the same profile must not add an account: exactly one
            // leaderboard entry has the profile's email as its username.
            Assert.Equal(1, JsonNode.Parse(App.Server("LeaderboardByWins"))["leaderboard"].AsArray().Count(a => (string)a["username"] == id + "@fb.example"));
        }
        using (var failed = Open(id + ";Facebook Friend;" + id + "@fb.example"))
        {
            // The profile request answers with an error, as the Graph API does when the network fails.
            failed.Run("tap " + Q(F) + " GoToPage 1");
            // The overlay is forced on first, so the test can see the error callback hide it.
            failed.Host.Find("Loading/Overlay").SetActive(true);
            // GetUserProfileCallback is private, so it is reached by reflection and handed a
            // Result whose Error is set.
            typeof(FacebookManager).GetMethod("GetUserProfileCallback", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(failed.Get<FacebookManager>("Services/FacebookManager"), new object[] { new Facebook.Unity.Result { Error = "Network error" } });
            Assert.False(failed.Shown("Loading/Overlay"));
            App.WhileServerIsDown(() =>
            {
                // With the server down, the login itself fails with the connection toast and still
                // hides the overlay.
                Assert.Contains("[toast] Could not connect. Please try again.", failed.Run("tap Services/FacebookManager FBlogin"));
                Assert.False(failed.Shown("Loading/Overlay"));
            });
        }
        using (var cancelled = Open())
        {
            // Open with no profile sets FB_PROFILE to null, which removes the variable; the login
            // then prints that it was cancelled, and the user stays on LOGIN.
            Assert.Contains("[facebook] login cancelled", cancelled.Run("tap " + Q(F) + " GoToPage 1", "tap Services/FacebookManager FBlogin"));
            Assert.False(cancelled.Shown("Loading/Overlay"));
            Assert.True(cancelled.Shown(F + "LOGIN"));
        }
    }

    [Fact]
    public void ForgottenAccountShowsTheServersMessage()
    {
        using var app = Open();
        // Both the sent message and the unknown-address message are the server's text, shown in
        // the Forgot prompt, and the Forgot loading indicator is hidden once the answer arrives.
        app.Run("tap " + Q(F) + " GoToPage 1", "type " + Q(F + "LOGIN/Forgot/Email") + " juan@example.com", "tap " + Q(F + "LOGIN") + " ForgotAccount");
        Assert.Equal("Your username and password reset link have been sent to juan@example.com.", app.Text(F + "LOGIN/Forgot/Prompt/Message"));
        Assert.False(app.Shown(F + "LOGIN/Forgot/Loading"));
        app.Run("type " + Q(F + "LOGIN/Forgot/Email") + " nobody@example.com", "tap " + Q(F + "LOGIN") + " ForgotAccount");
        Assert.Equal("No account is registered with nobody@example.com.", app.Text(F + "LOGIN/Forgot/Prompt/Message"));
    }

    [Fact]
    public void LogOutClearsTheAccountAndHistoryAndShowsTheLoggedOutMenu()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Login(app, user, password);
        // While logged in, the marquee is hidden and the fantasy nav is shown; logging out
        // reverses both.
        Assert.False(app.Shown("Main/Header/MarqueePanel/Marquee"));
        Assert.True(app.Shown("Main/Pages/PBA FANTASY/FantasyNav"));
        app.Run("tap " + Q(F) + " GoToPage 4", "tap APIManager LogOutAccount");
        Assert.True(app.Shown(F + "FANTASY"));
        Assert.Equal("", app.Text(F + "MAIN MENU/Account"));
        Assert.True(app.Shown("Main/Header/MarqueePanel/Marquee"));
        Assert.False(app.Shown("Main/Pages/PBA FANTASY/FantasyNav"));
        // Logging out also clears the username typed on LOGIN.
        Assert.Equal("", app.Get<InputField>(F + "LOGIN/Fields/Username").text);
        // Back from the FANTASY screen stays there, since logging out cleared the screen history.
        app.Run("tap " + Q(F) + " Back");
        Assert.True(app.Shown(F + "FANTASY"));
        Assert.False(APIManager.Singleton.IsAlreadyLoggedIn);
    }

    [Fact]
    public void MainMenuShowsTheValidationPromptOnceForAnUnvalidatedAccount()
    {
        using var app = Open();
        // pedro is an existing server account with 3,000 FP, and the test expects the validation
        // prompt for it.
        Login(app, "pedro", "rebound7");
        Assert.Equal("<color=#CF7F00FF>Pedro Penduko</color> 3,000 FPs", app.Text(F + "MAIN MENU/Account"));
        Assert.True(app.Shown("Main/Pages/PBA FANTASY/ValidationPrompt"));
        // The prompt is closed by deactivating it; leaving for page 4 and coming back to page 0
        // must not show it again.
        app.Run("tap \"Main/Pages/PBA FANTASY/ValidationPrompt\" SetActive false");
        app.Run("tap " + Q(F) + " GoToPage 4", "tap " + Q(F) + " GoToPage 0");
        Assert.False(app.Shown("Main/Pages/PBA FANTASY/ValidationPrompt"));
    }

    [Fact]
    public void MyAccountDetailsBonusCodesPasswordAndEmail()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Login(app, user, password);
        var page = F + "MY ACCOUNT/";
        app.Run("tap " + Q(F) + " GoToPage 4");
        Assert.Equal("Username:<color=#FFFFFFFF> " + user + "</color>", app.Text(page + "username"));
        Assert.Equal("FP Balance:<color=#FFFFFFFF> 1,000</color>", app.Text(page + "balance"));
        // HOOPS2026 adds 1,000 FP, so the label goes from 1,000 to 2,000.
        app.Run("type " + Q(page + "BonusCode") + " HOOPS2026", "tap " + Q(page) + " RedeemCode");
        Assert.Equal("Bonus code accepted. 1,000 FP added to your balance.", app.Text(page + "Prompt/Message"));
        Assert.Equal("FP Balance:<color=#FFFFFFFF> 2,000</color>", app.Text(page + "balance"));
        // A second use of the same code and an unknown code both leave the balance at 2,000.
        app.Run("type " + Q(page + "BonusCode") + " HOOPS2026", "tap " + Q(page) + " RedeemCode");
        Assert.Equal("You have already used this bonus code.", app.Text(page + "Prompt/Message"));
        app.Run("type " + Q(page + "BonusCode") + " NOPE", "tap " + Q(page) + " RedeemCode");
        Assert.Equal("Invalid bonus code.", app.Text(page + "Prompt/Message"));
        // The server balance agrees with the label, so the credit is not only on screen.
        Assert.Equal(2000, Balance(user));

        // A wrong current password fails; with the right one the change succeeds and the loading
        // indicator is hidden afterwards.
        app.Run("type " + Q(page + "CurrentPassword") + " wrong", "type " + Q(page + "NewPassword") + " next", "tap " + Q(page) + " ChangePassword");
        Assert.Equal("Change password failed.", app.Text(page + "Prompt/Message"));
        app.Run("type " + Q(page + "CurrentPassword") + " " + password, "type " + Q(page + "NewPassword") + " next", "tap " + Q(page) + " ChangePassword");
        Assert.Equal("Password successfully changed.", app.Text(page + "Prompt/Message"));
        Assert.False(app.Shown(page + "Loading"));
        // The email change checks the old address: only the account's signup address is accepted.
        app.Run("type " + Q(page + "OldEmail") + " wrong@example.com", "type " + Q(page + "NewEmail") + " new@example.com", "tap " + Q(page) + " ChangeEmail");
        Assert.Equal("Change Email Address failed.", app.Text(page + "Prompt/Message"));
        app.Run("type " + Q(page + "OldEmail") + " " + user + "@example.com", "type " + Q(page + "NewEmail") + " new-" + user + "@example.com", "tap " + Q(page) + " ChangeEmail");
        Assert.Equal("Email Address successfully changed.", app.Text(page + "Prompt/Message"));
        // A server login with the new password, next, must answer with response 0.
        Assert.Contains("\"response\":0", App.Server("login/" + user + "/next"));
    }

    [Fact]
    public void ContactUsSendsThenPromptsAndClears()
    {
        using var app = Open();
        var page = F + "CONTACT US/";
        app.Run("tap " + Q(F) + " GoToPage 11", "type " + Q(page + "Name") + " Juan", "type " + Q(page + "Email") + " juan@example.com",
            "tap " + Q(page) + " SendComment");
        // Without a comment, SendComment shows no prompt and keeps the name typed so far.
        Assert.False(app.Shown(page + "Prompt"));
        Assert.Equal("Juan", app.Get<InputField>(page + "Name").text);
        app.Run("type " + Q(page + "Comment") + " \"More contests please\"", "tap " + Q(page) + " SendComment");
        Assert.True(app.Shown(page + "Prompt"));
        // Once the comment is sent, the prompt shows and the comment field is cleared.
        Assert.Equal("", app.Get<InputField>(page + "Comment").text);
    }

    [Fact]
    public void LobbyGroupsByDateFiltersAndOpensContests()
    {
        using var app = Open();
        var page = F + "CONTESTS/";
        app.Run("tap " + Q(F) + " GoToPage 3");
        var games = app.Host.Find(page + "Games").transform;
        // Each date group is a child of Games named by its date and time; two contests are
        // expected under child 1.
        Assert.Equal("2026-12-20 16:00", games.GetChild(1).name);
        Assert.Equal(2, games.GetChild(1).childCount);
        Assert.True(app.Shown(page + "Games/#1"));
        // AddMoreContests moves the listing on: group #1 hides, #2 shows and a cloned
        // PreviousContests object appears; PreviousContests turns it back.
        app.Run("tap " + Q(page) + " AddMoreContests");
        Assert.False(app.Shown(page + "Games/#1"));
        Assert.True(app.Shown(page + "Games/#2"));
        Assert.True(app.Shown(page + "Games/PreviousContests(Clone)"));
        app.Run("tap " + Q(page) + " PreviousContests");
        Assert.True(app.Shown(page + "Games/#1"));
        Assert.False(app.Shown(page + "Games/PreviousContests(Clone)"));

        // With only the 500 entry-fee filter on, the first contest of group #1 is 503 and Games
        // keeps two children.
        app.Run("toggle " + Q(page + "EntryFees/500") + " on");
        Assert.Equal("503", app.Host.Find(page + "Games/#1/#0").name);
        Assert.Equal(2, games.childCount);
        // Fee 0 and the team Cebu Bolts together match nothing, so NoContests shows; dropping the
        // team filter leaves the fee filter alone, under which contest 502 comes first.
        app.Run("toggle " + Q(page + "EntryFees/500") + " off", "toggle " + Q(page + "EntryFees/0") + " on", "toggle " + Q(page + "Teams/Cebu Bolts") + " on");
        Assert.True(app.Shown(page + "NoContests"));
        app.Run("toggle " + Q(page + "Teams/Cebu Bolts") + " off");
        Assert.False(app.Shown(page + "NoContests"));
        Assert.Equal("502", app.Host.Find(page + "Games/#1/#0").name);

        // Opening a contest while logged out sends the user to LOGIN; after logging in, the same
        // row opens CREATE A TEAM.
        app.Run("tap " + Q(page + "Games/#1/#0") + " OpenGame");
        Assert.True(app.Shown(F + "LOGIN"));
        var (user, password) = NewAccount();
        Login(app, user, password);
        app.Run("tap " + Q(F) + " GoToPage 3", "tap " + Q(page + "Games/#1/#0") + " OpenGame");
        Assert.True(app.Shown(F + "CREATE A TEAM"));
        Assert.Equal("Opening Night Showdown", app.Text(Team + "GameInfo/poolName"));
    }

    [Fact]
    public void CreateATeamAddsRemovesAndRefusesOverBudget()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Login(app, user, password);
        app.Run("tap " + Q(F) + " GoToPage 3", "tap " + Q(F + "CONTESTS/Games/#1/#0") + " OpenGame");
        // The budget starts at 60,000 and the C panel lists four players.
        Assert.Equal("BUDGET: 60,000", app.Text(Team + "GameInfo/gameBudget"));
        Assert.Equal(4, app.Host.Find(Panels + "C").transform.childCount);
        // Switching the C option off prints nothing, and its label stays plain white text.
        Assert.Equal("", app.Run("toggle " + Q(Team + "SelectPlayers/Options/C") + " off"));
        Assert.Equal("<color=#FFFFFFFF>C</color>", app.Text(Team + "SelectPlayers/Options/C/Label"));
        app.Run("toggle " + Q(Team + "SelectPlayers/Options/C") + " on");
        // UpdateGamePlayerInfo fills Page1's player details for the tapped row, here the team of
        // the 8,055 player.
        app.Run("tap " + Q(Row(app, "C", "8,055")) + " UpdateGamePlayerInfo");
        Assert.Equal("TEAM: Iloilo Dragons", app.Text(F + "CREATE A TEAM/Page1/PlayerInfo/playerTeam"));
        Add(app, "C", "8,055");
        Add(app, "C", "7,370");
        // 60,000 - 8,055 - 7,370 = 44,575; with both C slots filled, the F option and its panel
        // come up by themselves.
        Assert.Equal("BUDGET: 44,575", app.Text(Team + "GameInfo/gameBudget"));
        Assert.True(app.Get<Toggle>(Team + "SelectPlayers/Options/F").isOn);
        Assert.True(app.Shown(Panels + "F"));
        app.Run("toggle " + Q(Team + "Views/YourLineup") + " on", "tap " + Q(Team + "YourLineup/Slot1") + " RemoveFromSelectedPlayers");
        // Removing Slot1, the 7,370 pick, gives 44,575 + 7,370 = 51,945.
        Assert.Equal("BUDGET: 51,945", app.Text(Team + "GameInfo/gameBudget"));
        app.Run("toggle " + Q(Team + "Views/SelectPlayers") + " on");
        Assert.True(app.Shown(Row(app, "F", "7,344") + "/Add"));
        app.Run("toggle " + Q(Team + "SelectPlayers/Options/C") + " on");
        Add(app, "C", "7,370");
        foreach (var salary in new[] { "7,344", "7,292", "6,659" }) Add(app, "F", salary);
        foreach (var salary in new[] { "6,948", "6,896", "6,211" }) Add(app, "G", salary);
        // After C 7,370 again (44,575), F picks of 21,295 and G picks of 20,055, the budget is
        // 3,225.
        Assert.Equal("BUDGET: 3,225", app.Text(Team + "GameInfo/gameBudget"));
        // A 5,029 player costs more than the 3,225 left, so the pick is refused with the
        // over-budget prompt and the budget stays unchanged.
        Add(app, "U", "5,029");
        Assert.StartsWith("By selecting this player you will exceed your budget.", Prompt(app));
        Assert.Equal("BUDGET: 3,225", app.Text(Team + "GameInfo/gameBudget"));
        // With nine of ten slots filled, submitting gives the incomplete-lineup prompt.
        app.Run("toggle " + Q(Team + "Views/YourLineup") + " on", "tap " + Q(Team + "YourLineup") + " SubmitAllPlayerData false");
        Assert.StartsWith("Your Lineup is not yet complete.", Prompt(app));
    }

    [Fact]
    public void CreateATeamCompletesAndSubmitsOrMeetsTooLittleBalance()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Login(app, user, password);
        app.Run("tap " + Q(F) + " GoToPage 3", "tap " + Q(F + "CONTESTS/Games/#1/#0") + " OpenGame");
        Add(app, "C", "6,000");
        Add(app, "C", "6,685");
        foreach (var salary in new[] { "5,029", "5,237", "5,922" }) Add(app, "F", salary);
        foreach (var salary in new[] { "4,581", "4,633", "5,266" }) Add(app, "G", salary);
        // The 6,000 player already taken as C is refused in the U panel.
        Add(app, "U", "6,000");
        Assert.Equal("You have already picked this player.", Prompt(app));
        Add(app, "U", "5,318");
        Add(app, "U", "5,974");
        // The picks total 12,685 (C) + 16,188 (F) + 14,480 (G) + 11,292 (U) = 54,645, leaving
        // 60,000 - 54,645 = 5,355.
        Assert.Equal("BUDGET: 5,355", app.Text(Team + "GameInfo/gameBudget"));
        // The tenth pick switches to the lineup view with the completed prompt, and Slot0 holds
        // the first pick.
        Assert.True(app.Shown(Team + "YourLineup"));
        Assert.StartsWith("Your team has been completed.", Prompt(app));
        Assert.EndsWith("(6,000)", app.Text(Team + "YourLineup/Slot0/Name"));
        // The 5,029 player, already taken as F, shows no Add button in the U panel.
        Assert.False(app.Host.Find(Row(app, "U", "5,029") + "/Add").activeSelf);
        // A successful submission prints an interstitial ad and shows the Contests panel; the
        // server balance drops from 1,000 to 900, a fee of 100.
        var shown = app.Run("tap " + Q(Team + "YourLineup") + " SubmitAllPlayerData false");
        Assert.Equal("Submission Successful.", Prompt(app));
        Assert.Contains("[ad] interstitial", shown);
        Assert.True(app.Shown(Team + "YourLineup/Contests"));
        Assert.Equal(900, Balance(user));
        // Once Slot9 is emptied, the same U row shows its Add button again.
        app.Run("tap " + Q(Team + "YourLineup/Slot9") + " RemoveFromSelectedPlayers");
        Assert.True(app.Host.Find(Row(app, "U", "5,029") + "/Add").activeSelf);

        // ana is an existing account with 0 FP, so the same lineup is refused with the server's
        // insufficient-funds text.
        Login(app, "ana", "assist99");
        app.Run("tap " + Q(F) + " GoToPage 3", "tap " + Q(F + "CONTESTS/Games/#1/#0") + " OpenGame");
        foreach (var (panel, salary) in new[] { ("C", "6,000"), ("C", "6,685"), ("F", "5,029"), ("F", "5,237"), ("F", "5,922"), ("G", "4,581"), ("G", "4,633"), ("G", "5,266"), ("U", "5,318"), ("U", "5,974") })
        {
            Add(app, panel, salary);
        }
        app.Run("tap " + Q(Team + "YourLineup") + " SubmitAllPlayerData false");
        Assert.Equal("Insufficient funds: the entry fee is 100 FP and your balance is 0 FP. Please add funds to your account", Prompt(app));
        App.WhileServerIsDown(() =>
        {
            // With the server down, the submission shows a generic error and hides the overlay.
            app.Run("tap " + Q(Team + "YourLineup") + " SubmitAllPlayerData false");
            Assert.Equal("Error. Please try again later.", Prompt(app));
            Assert.False(app.Shown("Loading/Overlay"));
        });
    }

    [Fact]
    public void MyGamesPagesModifyAndView()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        // Six entries saved on the server fill two pages of five.
        for (int i = 0; i < 6; i++) Enter(user, password);
        Login(app, user, password);
        var page = F + "MY GAMES/";
        app.Run("tap " + Q(F) + " GoToPage 6");
        Assert.Equal("Page 1 of 2", app.Text(page + "Page"));
        Assert.Equal(5, app.Host.Find(page + "Entries").transform.childCount);
        app.Run("tap " + Q(page) + " GoToNextPage");
        Assert.Equal("Page 2 of 2", app.Text(page + "Page"));
        // Page 2 holds only entry 6.
        Assert.Equal("6", app.Text(page + "Entries/#0/number"));
        // ModifyGame loads the saved lineup, with the 6,000 salary of Enter's first pick in Slot0.
        app.Run("tap " + Q(page + "Entries/#0") + " ModifyGame");
        Assert.True(app.Shown(F + "MODIFY YOUR TEAM"));
        Assert.Equal("MODIFY YOUR LINEUP", app.Text(F + "MODIFY YOUR TEAM/Page2/Title"));
        Assert.EndsWith("(6,000)", app.Text(F + "MODIFY YOUR TEAM/Page2/YourLineup/Slot0/Name"));
        // SubmitAllPlayerData with true resubmits the existing entry and shows the modify success
        // text.
        app.Run("tap " + Q(F + "MODIFY YOUR TEAM/Page2/YourLineup") + " SubmitAllPlayerData true");
        Assert.Equal("Your team has been successfully submitted.", app.Text(F + "MODIFY YOUR TEAM/Prompt/Message"));
        app.Run("tap " + Q(F) + " GoToPage 6", "tap " + Q(page + "Entries/#0") + " ViewGame");
        Assert.True(app.Shown(F + "VIEW GAME/Page1"));
        Assert.True(app.Host.Find(F + "VIEW GAME/Page1/Contestants").transform.childCount >= 9);
    }

    [Fact]
    public void ViewGameRanksContestantsAndShowsOnesPicks()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Enter(user, password);
        Login(app, user, password);
        app.Run("tap " + Q(F) + " GoToPage 6", "tap " + Q(F + "MY GAMES/Entries/#0") + " ViewGame");
        var list = F + "VIEW GAME/Page1/Contestants/";
        // The list is ranked: row 0 has position 1 and at least as many points as row 1.
        Assert.Equal("1", app.Text(list + "#0/position"));
        int first = int.Parse(app.Text(list + "#0/points")), second = int.Parse(app.Text(list + "#1/points"));
        Assert.True(first >= second);
        // Scans the rows by username for maria, an existing contestant in this contest.
        int row = 0;
        while (app.Text(list + "#" + row + "/username") != "maria") row++;
        app.Run("tap " + Q(list + "#" + row) + " DisplayGameStandings");
        Assert.True(app.Shown(F + "VIEW GAME/Page2"));
        Assert.Equal("maria", app.Text(F + "VIEW GAME/Page2/Username"));
        // Page2's total must equal maria's points in the list, and her standings list ten picks
        // starting with a C.
        Assert.Equal(app.Text(list + "#" + row + "/points"), app.Text(F + "VIEW GAME/Page2/Total"));
        Assert.Equal(10, app.Host.Find(F + "VIEW GAME/Page2/Standings").transform.childCount);
        Assert.Equal("C", app.Text(F + "VIEW GAME/Page2/Standings/#0/position"));
        // Back from Page2 returns to Page1 and clears InPage2.
        app.Run("tap " + Q(F) + " Back");
        Assert.True(app.Shown(F + "VIEW GAME/Page1"));
        Assert.False(app.Get<ViewGameManager>(F + "VIEW GAME").InPage2);
    }

    [Fact]
    public void LeaderboardByWinsAndEarningsWithTheUsersOwnLine()
    {
        using var app = Open();
        var page = F + "LEADERBOARD/";
        app.Run("tap " + Q(F) + " GoToPage 7");
        // By wins maria ranks first; while logged out, the user's own Username line is empty.
        Assert.Equal("maria", app.Text(page + "Ranks/#0/username"));
        Assert.Equal("", app.Text(page + "Username"));
        app.Run("tap " + Q(page) + " DisplayLeaderboardByCategory ByEarnings");
        Assert.Equal("pedro", app.Text(page + "Ranks/#0/username"));
        // Earnings are shortened to two decimals with a suffix, M for millions and K for
        // thousands.
        Assert.Equal("2.35M", app.Text(page + "Ranks/#0/earnings"));
        Assert.Equal("8.20K", app.Text(page + "Ranks/#1/earnings"));
        Login(app, "juan", "hoops123");
        app.Run("tap " + Q(F) + " GoToPage 7");
        // Once logged in as juan, revisiting the page fills in his own name and stats line.
        Assert.Equal("juan", app.Text(page + "Username"));
        Assert.Equal("RANK: 2  WINS: 14  EARNINGS: 1.50K", app.Text(page + "UserStats"));
    }

    [Fact]
    public void TransactionsPageThroughDebitsAndCredits()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        for (int i = 0; i < 6; i++) Enter(user, password);
        Login(app, user, password);
        var page = F + "TRANSACTIONS/";
        app.Run("tap " + Q(F) + " GoToPage 8");
        // Six 100 FP entry fees and a 1,000 FP credit matching the starting balance span two
        // pages; the newest row, a fee, comes first with an empty credit cell.
        Assert.Equal("1 of 2", app.Text(page + "Page"));
        Assert.Equal("100", app.Text(page + "Rows/#0/debit"));
        Assert.Equal("", app.Text(page + "Rows/#0/credit"));
        // Previous is disabled on the first page, and Last on the last.
        Assert.False(app.Get<Button>(page + "Previous").interactable);
        app.Run("tap " + Q(page) + " GoToNextPage");
        Assert.Equal("2 of 2", app.Text(page + "Page"));
        Assert.Equal("1,000", app.Text(page + "Rows/#1/credit"));
        Assert.False(app.Get<Button>(page + "Last").interactable);
        app.Run("tap " + Q(page) + " GoToPreviousPage");
        Assert.Equal("1 of 2", app.Text(page + "Page"));
        app.Run("tap " + Q(page) + " GoToLastPage");
        Assert.Equal("2 of 2", app.Text(page + "Page"));
        app.Run("tap " + Q(page) + " GoToFirstPage");
        Assert.Equal("1 of 2", app.Text(page + "Page"));
        // A fresh server login for the same user; reopening the page afterwards must not leave the
        // loading overlay up.
        Token(user, password);
        app.Run("tap " + Q(F) + " GoToPage 0", "tap " + Q(F) + " GoToPage 8");
        Assert.False(app.Shown("Loading/Overlay"));
    }

    [Fact]
    public void AddFundsRewardedVideoStoreUnpaidAndRefusedReceipt()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Login(app, user, password);
        var page = F + "ADD FUNDS/";
        app.Run("tap " + Q(F) + " GoToPage 9");
        Assert.Equal("Balance: 1,000 FP", app.Text(page + "Balance"));
        // PlayV4VC credits 250 FP on the server and on screen: 1,000 + 250 = 1,250.
        app.Run("tap Services/RewardedVideo PlayV4VC");
        Assert.Equal("You successfully received\n250 Fantasy Points!", app.Text(page + "Prompt/Message"));
        Assert.Equal(1250, Balance(user));
        Assert.Equal("Balance: 1,250 FP", app.Text(page + "Balance"));
        // Calls AdColony's result handler directly for a 100-point reward; after a wait 0 command
        // the prompt and the 1,350 balance show it, and the later server check confirms it.
        AdColony.OnV4VCResult(true, "Fantasy Points", 100);
        app.Run("wait 0");
        Assert.Equal("You successfully received\n100 Fantasy Points!", app.Text(page + "Prompt/Message"));
        Assert.Equal("Balance: 1,350 FP", app.Text(page + "Balance"));
        // PlayV4VCAd with these arguments gets the no-videos message.
        app.Run("tap Services/RewardedVideo PlayV4VCAd other true false");
        Assert.StartsWith("Either there are currently no videos available", app.Text(page + "Prompt/Message"));
        // An unpaid purchase prints a cancellation and hides the purchase blocker.
        Assert.Contains("[store] purchase of fantasy_pesos_5000 cancelled (not paid)", app.Run("tap Services/Store BuyItem fantasy_pesos_5000"));
        Assert.False(app.Shown(page + "PurchaseBlocker"));
        // AnswerPaid is static, so it is reset in finally to keep later tests on unpaid answers
        // even if this purchase throws.
        Soomla.Store.StoreInventory.AnswerPaid = true;
        try { app.Run("tap Services/Store BuyItem fantasy_pesos_5000"); }
        finally { Soomla.Store.StoreInventory.AnswerPaid = false; }
        // The paid purchase's receipt is refused, so the balance stays at 1,350 on the server and
        // on screen.
        Assert.Equal(1350, Balance(user));
        Assert.Equal("Balance: 1,350 FP", app.Text(page + "Balance"));
    }

    [Fact]
    public void LoyaltyPointsItemsTicketDateAndRedeemRules()
    {
        using var app = Open();
        var page = F + "LOYALTY POINTS/";
        app.Run("tap " + Q(F) + " GoToPage 10", "tap " + Q(page) + " GoToPage 2");
        Assert.Equal("League Cap", app.Text(page + "Page2/Items/#0/Description"));
        // Item #2 asks for a ticket date; redeeming while logged out shows the global prompt with
        // its Login button.
        app.Run("toggle " + Q(page + "Page2/Items/#2/Toggle") + " on", "tap " + Q(page) + " OpenSubmissionPanel");
        Assert.True(app.Shown(page + "Page2/Submission/TicketDate"));
        app.Run("tap " + Q(page) + " CheckItemsToRedeem");
        Assert.Equal("You must be logged in to redeem. Thank you!", app.Text("Main/Pages/PBA FANTASY/GlobalPrompt/Message"));
        Assert.True(app.Shown("Main/Pages/PBA FANTASY/GlobalPrompt/Login"));

        // juan's loyalty points persist on the shared server, so the starting value is read first
        // instead of assumed.
        int before = (int)JsonNode.Parse(App.Server("account/myaccount/juan/" + Token("juan", "hoops123")))["accountDetail"][0]["loyaltypoints"];
        Login(app, "juan", "hoops123");
        app.Run("tap " + Q(F) + " GoToPage 10", "tap " + Q(page) + " GoToPage 2", "toggle " + Q(page + "Page2/Items/#0/Toggle") + " on", "tap " + Q(page) + " OpenSubmissionPanel");
        // Item #0 has no ticket date field.
        Assert.False(app.Shown(page + "Page2/Submission/TicketDate"));
        // Empty name, email and phone are refused with a toast before any redemption.
        Assert.Contains("[toast] Please provide complete information.", app.Run("tap " + Q(page) + " CheckItemsToRedeem"));
        app.Run("type " + Q(page + "Page2/Submission/FullName") + " Juan", "type " + Q(page + "Page2/Submission/Email") + " juan@example.com",
            "type " + Q(page + "Page2/Submission/Phone") + " 09170000000", "tap " + Q(page) + " CheckItemsToRedeem");
        Assert.Equal("Your request for League Cap has been received. 300 LP deducted.", app.Text("Main/Pages/PBA FANTASY/GlobalPrompt/Message"));
        app.Run("tap " + Q(page) + " DisplayUpdatedInfo");
        // League Cap costs 300 LP, so the label shows the earlier balance less 300 in N0 format.
        Assert.Equal("LP BALANCE: " + (before - 300).ToString("N0"), app.Text(page + "Balance"));

        Login(app, "ana", "assist99");
        app.Run("tap " + Q(F) + " GoToPage 10", "tap " + Q(page) + " GoToPage 2", "toggle " + Q(page + "Page2/Items/#0/Toggle") + " on",
            "tap " + Q(page) + " OpenSubmissionPanel", "type " + Q(page + "Page2/Submission/FullName") + " Ana", "type " + Q(page + "Page2/Submission/Email") + " ana@example.com",
            "type " + Q(page + "Page2/Submission/Phone") + " 1", "tap " + Q(page) + " CheckItemsToRedeem");
        // ana lacks the points for the same item.
        Assert.StartsWith("Your balance is not sufficient!", app.Text("Main/Pages/PBA FANTASY/GlobalPrompt/Message"));
        app.Run("tap " + Q(F) + " Back");
        // Back leaves page 2.
        Assert.False(app.Get<LoyaltyPointsManager>(F + "LOYALTY POINTS").InPage2);
    }

    [Fact]
    public void InformationPagesHowToPlayPrivacyFaqAboutAndBeta()
    {
        using var app = Open();
        var page = F + "HOW TO PLAY/";
        app.Run("tap " + Q(F) + " GoToPage 12");
        Assert.True(app.Shown(page + "Languages"));
        // LoadContent with false shows the web view at the how-to-play URL and hides the Languages
        // panel.
        var shown = app.Run("tap " + Q(page) + " LoadContent false");
        Assert.Contains("[webview] show http://news.leaguegame.example/videos/how-to-play-taglish", shown);
        Assert.False(app.Shown(page + "Languages"));
        Assert.Equal("Sumali sa contest", app.Text(page + "Pages/#0/Title"));
        Assert.Equal(3, app.Host.Find(page + "Carousel/Icons").transform.childCount);
        // There are three carousel pages: Previous is hidden on the first and Next on the last,
        // where icon #2 uses the icon-active sprite.
        Assert.False(app.Shown(page + "Previous"));
        app.Run("tap " + Q(page) + " GoToNextPage", "tap " + Q(page) + " GoToNextPage");
        Assert.False(app.Shown(page + "Next"));
        Assert.Equal("icon-active", app.Get<Image>(page + "Carousel/Icons/#2").sprite.name);
        app.Run("tap " + Q(page) + " GoToPreviousPage");
        Assert.True(app.Shown(page + "Next"));
        // GoToPageByIcon takes an object argument, written as @ before its path; page 0 brings the
        // web view back and page 2 hides it.
        Assert.Contains("[webview] show http://news.leaguegame.example/videos/how-to-play-taglish", app.Run("tap " + Q(page) + " GoToPageByIcon @" + Q(page + "Carousel/Icons/#0")));
        Assert.False(app.Shown(page + "Previous"));
        Assert.Contains("[webview] hide", app.Run("tap " + Q(page) + " GoToPageByIcon @" + Q(page + "Carousel/Icons/#2")));

        app.Run("tap " + Q(F) + " GoToPage 13");
        Assert.Equal("What we collect", app.Text(F + "PRIVACY POLICY/Pages/#0/Title"));
        app.Run("tap " + Q(F) + " GoToPage 14", "tap " + Q(F + "FAQ") + " OnTap @" + Q(F + "FAQ/Questions/#1"));
        Assert.StartsWith("Every contest", app.Text(F + "FAQ/Questions/#1/Description"));
        // Opening question #2 collapses #1, whose description goes empty.
        app.Run("tap " + Q(F + "FAQ") + " OnTap @" + Q(F + "FAQ/Questions/#2"));
        Assert.Equal("", app.Text(F + "FAQ/Questions/#1/Description"));
        Assert.StartsWith("Yes.", app.Text(F + "FAQ/Questions/#2/Description"));
        app.Run("tap " + Q(F) + " GoToPage 15");
        Assert.StartsWith("League Fantasy is the official", app.Text(F + "ABOUT US/Description"));
        app.Run("tap " + Q(F) + " GoToPage 18");
        Assert.StartsWith("This is a beta version.", app.Text(F + "BETA/Description"));
    }

    [Fact]
    public void FacebookAdsBannerFollowsTheOrientationAndTheNativeAdLoads()
    {
        // The banner of a scene that is gone loads nothing on a later rotation.
        using (new App()) { }
        using var app = new App();
        var shown = app.Run("rotate landscape");
        // Exactly one banner line is printed, so the first app's banner did not react to the
        // rotation.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(shown, @"\[ad\] banner"));
        // The expected y is half the rotated screen height less 50 in both orientations: 1080/2 -
        // 50 = 490 in landscape and 1920/2 - 50 = 910 in portrait.
        Assert.Contains("[ad] banner YOUR_FACEBOOK_BANNER_PLACEMENT_ID BANNER_HEIGHT_50 shown at (0, 490)", shown);
        Assert.Contains("shown at (0, 910)", app.Run("rotate portrait"));
        Assert.Contains("[ad] native", app.Run("tap Services/FacebookAds LoadFacebookNativeAd"));
        // The native ad leaves a sprite on its icon image.
        Assert.NotNull(app.Get<Image>("Services/FacebookAds/Native/Icon").sprite);
    }

    [Fact]
    public void FacebookShareGoesThroughTheStandIn()
    {
        using var app = Open();
        Assert.Contains("[facebook] share https://www.leagueapp.example/leaderboard \"My rank\" \"Top ten!\"", app.Run("tap Services/FacebookManager FBShare \"My rank\" \"Top ten!\""));
    }

    [Fact]
    public void PushAnalyticsGetsTheSameDistinctIdAfterARestart()
    {
        // Both apps use this one data folder, so whatever the first keeps there is there for the
        // second.
        string dataDir = Path.Combine(Path.GetTempPath(), "app-tests", Guid.NewGuid().ToString("N"), "files");
        string first;
        using (var app = new App(dataDir))
        {
            // Captures the first argument printed for InitializeMixPanel, up to the first comma;
            // it is expected to be 44 characters long.
            first = System.Text.RegularExpressions.Regex.Match(app.Startup, @"InitializeMixPanel\(([^,]*),").Groups[1].Value;
            Assert.Equal(44, first.Length);
            app.Run("quit");
        }
        // After the first app quits, a second start on the same folder must print the same id.
        using var again = new App(dataDir);
        Assert.Contains("InitializeMixPanel(" + first + ", ", again.Startup);
    }

    [Fact]
    public void RegainingFocusWhileLoggedInFetchesTheAccountAgain()
    {
        using var app = Open();
        var (user, password) = NewAccount();
        Login(app, user, password);
        Assert.EndsWith(" 1,000 FPs", app.Text(F + "MAIN MENU/Account"));
        // Adds 250 FP on the server with the app's own token, outside the app; the focus command
        // must bring the label up to 1,250.
        App.Server("account/addfunds", "username=" + user + "&amount=250&token=" + APIManager.Singleton.LoggedInAccountData._loggedInToken);
        app.Run("focus");
        Assert.EndsWith(" 1,250 FPs", app.Text(F + "MAIN MENU/Account"));
    }
}
