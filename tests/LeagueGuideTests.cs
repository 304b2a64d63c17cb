// The league guide's jobs, run as a user would through the example host's commands.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its own App in a using statement, so its disposal runs at the end of each test.
/// The test drives it through text commands passed to Run, where "tap X M" calls method M on the
/// object at path X and "wait" advances time by the given seconds. It then reads back what is shown
/// through Shown, Text and Get.
/// </summary>
public class LeagueGuideTests
{
    /// <summary>
    /// Prefix shared by every page path, since all pages sit under Main/Pages.
    /// </summary>
    private const string Pages = "Main/Pages/";

    [Fact]
    public void StartShowsSplashThenHomeAndBackWalksTheHistory()
    {
        // Only the splash is checked before any command runs, so a new App starts on the splash
        // screen.
        using var app = new App();
        Assert.True(app.Shown("Splash"));
        // Once 2.1 seconds have passed, the splash must be gone and HOME must be shown.
        app.Run("wait 2.1");
        Assert.False(app.Shown("Splash"));
        Assert.True(app.Shown(Pages + "HOME"));
        // History after this line is HOME, then STATS (page 3), then TEAMS (page 1).
        app.Run("tap Main GoToPage 3", "tap Main GoToPage 1");
        Assert.True(app.Shown(Pages + "TEAMS"));
        // Tapping TEAMS while already on TEAMS must not add a history entry: one back lands on
        // STATS, not on TEAMS again.
        app.Run("tap Main GoToPage 1", "back");
        Assert.True(app.Shown(Pages + "STATS"));
        // The header title follows the page that back returns to, not only pages opened by
        // GoToPage.
        Assert.Equal("STATS", app.Text("Main/Header/LeagueHeader/Title"));
        // A second back empties the history to HOME and hides TEAMS.
        app.Run("back");
        Assert.True(app.Shown(Pages + "HOME"));
        Assert.False(app.Shown(Pages + "TEAMS"));
    }

    [Fact]
    public void TeamsTwoPerRowOpenPreviewThenPlayerAndBack()
    {
        using var app = new App();
        app.Run("tap Main GoToPage 1");
        var rows = app.Host.Find(Pages + "TEAMS/Listing/Content").transform;
        // Teams are laid out two per row, so the six seed teams give three rows.
        Assert.Equal(3, rows.childCount);
        // Row #1's left team is the third team in list order, and tapping it swaps the listing for
        // the team preview.
        app.Run("tap " + Pages + "TEAMS/Listing/Content/#1/TeamLeft Tap");
        Assert.False(app.Shown(Pages + "TEAMS/Listing"));
        Assert.Equal("LUIS VILLAR", app.Text(Pages + "TEAMS/TeamPreview/Info/Governor"));
        // Each assistant coach is followed by "\n\r", including the last one, so the text ends
        // with that pair.
        Assert.Equal("ASSISTANT 2A\n\rASSISTANT 2B\n\r", app.Text(Pages + "TEAMS/TeamPreview/Info/AssistantCoaches"));
        Assert.Equal(3, app.Host.Find(Pages + "TEAMS/TeamPreview/Players/Content").transform.childCount);
        // Opening a player from the team preview hides the team preview, so each back tap below
        // must step up exactly one level.
        app.Run("tap " + Pages + "TEAMS/TeamPreview/Players/Content/#0 Tap");
        Assert.False(app.Shown(Pages + "TEAMS/TeamPreview"));
        Assert.Equal("REYES, PAOLO", app.Text(Pages + "TEAMS/PlayerPreview/Info/Name"));
        app.Run("tap " + Pages + "TEAMS/PlayerPreview/Header/Back Tap");
        Assert.True(app.Shown(Pages + "TEAMS/TeamPreview"));
        app.Run("tap " + Pages + "TEAMS/TeamPreview/Header/Back Tap");
        Assert.True(app.Shown(Pages + "TEAMS/Listing"));

        // With five teams the last row shows one.
        var teams = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "TextAssets", "teams.json")));
        // Removing index 5 leaves five teams, which is ceil(5/2) = 3 rows with the last row
        // holding only its left slot.
        teams["list"].AsArray().RemoveAt(5);
        // Replacing Main's teamsContents asset has no effect until the page is rebuilt, which the
        // next line forces by leaving TEAMS and coming back.
        Scene.Set(app.Get<Main>("Main"), "teamsContents", new TextAsset(teams.ToJsonString()));
        app.Run("tap Main GoToPage 0", "tap Main GoToPage 1");
        // The rows transform captured earlier is reused, so the rebuild must reuse the same
        // Content object and must not leave the six-team rows behind.
        Assert.Equal(3, rows.childCount);
        Assert.True(app.Shown(Pages + "TEAMS/Listing/Content/#2/TeamLeft"));
        Assert.False(app.Shown(Pages + "TEAMS/Listing/Content/#2/TeamRight"));
    }

    [Fact]
    public void PlayersSortedByLastNameOpenThePreview()
    {
        using var app = new App();
        app.Run("tap Main GoToPage 2");
        var content = Pages + "PLAYERS/Listing/Content/";
        // Rows are ordered by last name, and the last-name label carries a trailing comma.
        Assert.Equal("AQUINO,", app.Text(content + "#0/Lastname"));
        Assert.Equal("BAUTISTA,", app.Text(content + "#1/Lastname"));
        app.Run("tap " + content + "#0 Tap");
        Assert.False(app.Shown(Pages + "PLAYERS/Listing"));
        Assert.Equal("AQUINO, ARNEL", app.Text(Pages + "PLAYERS/PlayerPreview/Info/Name"));
        // The school text starts with a space, which the assertion requires.
        Assert.Equal(" UNIVERSITY A", app.Text(Pages + "PLAYERS/PlayerPreview/Info/Bio/School"));
        app.Run("tap " + Pages + "PLAYERS/PlayerPreview/Header/Back Tap");
        Assert.True(app.Shown(Pages + "PLAYERS/Listing"));
    }

    [Fact]
    public void StatsTopTenCycleAndStartAgainAtPoints()
    {
        using var app = new App();
        app.Run("tap Main GoToPage 3");
        var content = app.Host.Find(Pages + "STATS/Listing/Content").transform;
        // Only the top ten players are listed per category, and POINTS is the first category
        // shown.
        Assert.Equal(10, content.childCount);
        Assert.Equal("26.4", app.Text(Pages + "STATS/Listing/Content/#0/Value"));
        app.Run("tap " + Pages + "STATS/Listing NextList");
        Assert.Equal("REBOUNDS", app.Text(Pages + "STATS/Header/Title"));
        // From REBOUNDS, one step back returns to POINTS and a second wraps round to ASSISTS, so
        // the categories form a cycle in both directions.
        app.Run("tap " + Pages + "STATS/Listing PreviousList", "tap " + Pages + "STATS/Listing PreviousList");
        Assert.Equal("ASSISTS", app.Text(Pages + "STATS/Header/Title"));
        // Leaving and re-entering STATS resets the category to POINTS and reloads its first value.
        app.Run("tap Main GoToPage 0", "tap Main GoToPage 3");
        Assert.Equal("POINTS", app.Text(Pages + "STATS/Header/Title"));
        Assert.Equal("26.4", app.Text(Pages + "STATS/Listing/Content/#0/Value"));
    }

    [Fact]
    public void StandingsBestPercentageFirstWithStreakAndLastUpdate()
    {
        using var app = new App();
        app.Run("tap Main GoToPage 4");
        var first = Pages + "STANDINGS/Listing/Content/#0/";
        Assert.Equal("MANILA ACES", app.Text(first + "Name"));
        // Streaks carry an explicit sign: "+3" for the leader and "-6" for row #5, the sixth and
        // last team.
        Assert.Equal("+3", app.Text(first + "Streak"));
        Assert.Equal("-6", app.Text(Pages + "STANDINGS/Listing/Content/#5/Streak"));
        Assert.Equal("As of December 12, 2026", app.Text(Pages + "STANDINGS/LastUpdate"));
        // A second visit must rebuild the list rather than append to it, so the count stays 6 and
        // not 12.
        app.Run("tap Main GoToPage 0", "tap Main GoToPage 4");
        Assert.Equal(6, app.Host.Find(Pages + "STANDINGS/Listing/Content").transform.childCount);
    }

    [Fact]
    public void SchedulesDaysGamesResultsAndToday()
    {
        using var app = new App();
        var main = app.Get<Main>("Main");
        // Today's date is written in the same invariant "MMMM d, yyyy" form as the data, so one of
        // the two days is guaranteed to match today whenever the test runs.
        string today = System.DateTime.Today.ToString("MMMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture);
        // Two days: the first has a finished game with scores and a game without them, and the
        // second is today with no games. Day headers and games share one list, giving rows #0 day,
        // #1 and #2 games, and #3 day.
        Scene.Set(main, "schedulesContent", new TextAsset("{\"list\":[{\"date\":\"December 1, 2026\",\"place\":\"Arena\",\"games\":[{\"time\":\"4:30 PM\",\"team1\":\"A\",\"team2\":\"B\",\"team1_image_number\":1,\"team2_image_number\":2,\"endgame_scenario\":\"Final\",\"team1_final_score\":90,\"team2_final_score\":88},{\"time\":\"7:00 PM\",\"team1\":\"C\",\"team2\":\"D\",\"team1_image_number\":3,\"team2_image_number\":4}]},{\"date\":\"" + today + "\",\"place\":\"Dome\",\"games\":[]}]}"));
        app.Run("tap Main GoToPage 5");
        var content = Pages + "SCHEDULES/Listing/Content/";
        // A day that is not today has an empty Today label rather than a hidden one.
        Assert.Equal("", app.Text(content + "#0/Today"));
        Assert.Equal("GAME #1", app.Text(content + "#1/Info/GameNumber"));
        // A game with an endgame scenario shows it upper-cased in place of its time, and its
        // Scores panel is shown.
        Assert.Equal("FINAL", app.Text(content + "#1/Info/TimeOrResult"));
        Assert.Equal("90", app.Text(content + "#1/Scores/Team1Score"));
        Assert.True(app.Shown(content + "#1/Scores"));
        Assert.Equal("GAME #2", app.Text(content + "#2/Info/GameNumber"));
        // A game with no scenario or scores shows its time and hides the Scores panel.
        Assert.Equal("7:00 PM", app.Text(content + "#2/Info/TimeOrResult"));
        Assert.False(app.Shown(content + "#2/Scores"));
        // Today's header reads "TODAY" even though that day has no games.
        Assert.Equal("TODAY", app.Text(content + "#3/Today"));
    }

    [Fact]
    public void HomeNewsUpperCasedOpensPreviewAndBack()
    {
        using var app = new App();
        var news = Pages + "HOME/News/";
        // News titles on HOME are upper-cased.
        Assert.Equal("ALL-STAR VOTING BEGINS", app.Text(news + "Listing/#2/Title"));
        app.Run("tap " + news + "Listing/#2 Tap");
        Assert.False(app.Shown(news + "Listing"));
        Assert.Equal("December 12, 2026", app.Text(news + "Preview/Header/Date"));
        Assert.Equal("Fans can now vote for the All-Star starters.", app.Text(news + "Preview/Body/TextBox/Text"));
        // Opening a story fills the preview image with a sprite.
        Assert.NotNull(app.Get<Image>(news + "Preview/Body/Image").sprite);
        app.Run("tap " + news + "Preview/Header/Back Tap");
        Assert.True(app.Shown(news + "Listing"));
        Assert.False(app.Shown(news + "Preview"));
    }

    [Fact]
    public void LeagueNewsFeedGroupsMoreNewsStoryAndShare()
    {
        using var app = new App();
        var page = Pages + "NEWS/NewsPage";
        app.Run("tap Main GoToPage 6");
        // Run returns only after the feed has loaded, since the overlay must already be hidden.
        Assert.False(app.Shown("Loading/Overlay"));
        var content = app.Host.Find(page + "/NewsList/Content").transform;
        // Stories come in groups of ten. Only the first group is active, and a MoreNews button is
        // added after the groups.
        Assert.Equal(10, content.GetChild(0).childCount);
        Assert.False(content.GetChild(1).gameObject.activeSelf);
        Assert.True(app.Shown(page + "/NewsList/Content/MoreNews(Clone)"));
        // AddMoreNews activates the next group and removes the button, because no further group is
        // left.
        app.Run("tap " + page + " AddMoreNews");
        Assert.True(content.GetChild(1).gameObject.activeSelf);
        Assert.False(app.Shown(page + "/NewsList/Content/MoreNews(Clone)"));
        // Stories in the second group get their images as well, even though that group was hidden
        // when they loaded.
        Assert.NotNull(content.GetChild(1).GetChild(0).GetComponent<NewsItem>().ItemDownloadedImage);
        // The "@" argument passes the object at that path: the second story of the second group,
        // which is story 10 + 2 = 12.
        app.Run("tap " + page + " SetNewsFullInfo @" + page + "/NewsList/Content/#1/#1");
        Assert.True(app.Shown(page + "/NewsInfo"));
        Assert.StartsWith("Full story 12.", app.Text(page + "/NewsInfo/DescriptionBox/Description"));
        // The description box is made as wide as the screen.
        Assert.Equal(Screen.width, app.Get<LayoutElement>(page + "/NewsInfo/DescriptionBox").minWidth);
        // Run returns the log, and sharing writes the story's title into the share text.
        Assert.Contains("[share] Share via... \"League News 12:", app.Run("tap " + page + " ShareNews"));
        app.Run("tap " + page + " GoToNewsList");
        Assert.True(app.Shown(page + "/NewsList"));
    }

    [Fact]
    public void UnreachableOrEmptyFeedHidesTheLoadingAndLeavesThePageEmpty()
    {
        using var app = new App();
        // A feed URL that cannot be fetched must still hide the loading overlay and must leave
        // Content with no children.
        Scene.Set(app.Get<MainMenuPage>(Pages + "NEWS/NewsPage"), "_url", Scene.NewsHost + "missing.json");
        app.Run("tap Main GoToPage 6");
        Assert.False(app.Shown("Loading/Overlay"));
        Assert.Equal(0, app.Host.Find(Pages + "NEWS/NewsPage/NewsList/Content").transform.childCount);

        // A feed with no stories, on the news and the Baseline pages.
        var empty = Path.Combine(app.DataDir, "empty.json");
        // A feed that parses but has empty News and Baseline arrays checks the empty case
        // separately from the failed download.
        File.WriteAllText(empty, "{\"News\":[],\"Baseline\":[]}");
        Scene.Set(app.Get<MainMenuPage>(Pages + "NEWS/NewsPage"), "_url", new Uri(empty).AbsoluteUri);
        Scene.Set(app.Get<BaseLineManager>(Pages + "NEWS/BaselinePage"), "_url", new Uri(empty).AbsoluteUri);
        // The news page is left and re-entered so it fetches again from the new URL.
        app.Run("tap Main GoToPage 0", "tap Main GoToPage 6");
        Assert.False(app.Shown("Loading/Overlay"));
        app.Run("tap " + Pages + "NEWS GoToBaseLine");
        Assert.False(app.Shown("Loading/Overlay"));
        // With nothing to load, the Baseline page adds no MoreNews button.
        Assert.False(app.Shown(Pages + "NEWS/BaselinePage/NewsList/Content/MoreNews(Clone)"));
    }

    [Fact]
    public void BaselineFeedLoadsInGroupsAndOpensAStory()
    {
        using var app = new App();
        var page = Pages + "NEWS/BaselinePage";
        // Exactly 20 stories fill two groups.
        var stories = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))["baseline"].AsArray();
        while (stories.Count < 20) stories.Add(stories[stories.Count - 1].DeepClone());
        var file = Path.Combine(app.DataDir, "baseline.json");
        File.WriteAllText(file, "{\"Baseline\":" + stories.ToJsonString() + "}");
        Scene.Set(app.Get<BaseLineManager>(page), "_url", new Uri(file).AbsoluteUri);
        app.Run("tap Main GoToPage 6", "tap " + Pages + "NEWS GoToBaseLine");
        var content = app.Host.Find(page + "/NewsList/Content").transform;
        // The three children are two groups plus the MoreNews button.
        Assert.Equal(3, content.childCount);
        Assert.Equal(10, content.GetChild(1).childCount);
        Assert.True(app.Shown(page + "/NewsList/Content/MoreNews(Clone)"));
        // The one-second wait lets the second group appear. With 20 stories nothing is left, so
        // the button goes away and scrolling stays enabled.
        app.Run("tap " + page + " AddMoreNews", "wait 1");
        Assert.False(app.Shown(page + "/NewsList/Content/MoreNews(Clone)"));
        Assert.True(app.Get<ScrollRect>(page + "/NewsList").enabled);
        app.Run("tap " + page + " SetNewsFullInfo @" + page + "/NewsList/Content/#0/#0");
        // A Baseline story title keeps a trailing newline in the full view.
        Assert.Equal("Baseline 1: Comets' rookie drops 30 in debut\n", app.Text(page + "/NewsInfo/Title"));
        // Sharing a Baseline story includes its link.
        Assert.Contains("http://news.leaguegame.example/baseline/1", app.Run("tap " + page + " ShareNews"));
    }

    [Fact]
    public void RssHeadlinesOpenInTheWebViewAndFallBackToTheSavedCopy()
    {
        var feed = Pages + "HEADLINES/Feed";
        using var app = new App();
        app.Run("tap Main GoToPage 7");
        Assert.Equal("Headline 1: Injury report", app.Text(feed + "/List/#0/Title"));
        // An item's date is its pubDate parsed and printed as a short date in the current culture.
        Assert.Equal(System.DateTime.Parse("Sat, 12 Dec 2026 10:00:00 GMT").ToShortDateString(), app.Text(feed + "/List/#0/Date"));
        // A device on another calendar reads the feed's English dates too.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // th-TH uses the Buddhist calendar, so 2026 prints as 2026 + 543 = 2569. The English
        // pubDate must still parse under that culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
        try
        {
            app.Run("tap Main GoToPage 0", "tap Main GoToPage 7");
            Assert.EndsWith("/2569", app.Text(feed + "/List/#0/Date"));
        }
        finally
        {
            // The culture is restored in finally so later tests are not run under th-TH.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
        // Tapping the third item loads its own link, rss/3, in the web view while the header stays
        // visible.
        var shown = app.Run("tap " + feed + " UpdateAndLoadWebView @" + feed + "/List/#2");
        Assert.Contains("[webview] load http://news.leaguegame.example/rss/3", shown);
        Assert.True(app.Get<UniWebView>(feed + "/WebView").IsShown);
        Assert.True(app.Shown(feed + "/Header"));
        // With the server stopped, the next visit must still show the six items, which can only
        // come from the saved copy on the device.
        App.StopServer();
        try
        {
            app.Run("tap Main GoToPage 0", "tap Main GoToPage 7");
            Assert.Equal(6, app.Host.Find(feed + "/List").transform.childCount);
            // Back online, the next visit downloads the feed again.
            App.StartServer();
            app.Run("tap Main GoToPage 0");
            // Deleting the saved copy with the server back up means the six items on the next
            // visit must come from a new download.
            File.Delete(PathHelper.ExternalQUAVITIAFantasyNews);
            app.Run("tap Main GoToPage 7");
            Assert.Equal(6, app.Host.Find(feed + "/List").transform.childCount);
        }
        finally
        {
            // The server is restarted in finally so a failed assertion does not leave later tests
            // offline.
            App.StartServer();
        }
    }

    [Fact]
    public void SocialPagesLoadAndTheNavigationPanelHidesTheWebView()
    {
        using var app = new App();
        app.Run("tap Main GoToPage 6");
        // Opening the social page loads the Facebook link, and LoadInstagram then points the same
        // web view at the Instagram link.
        var shown = app.Run("tap " + Pages + "NEWS GoToSocialPage", "tap " + Pages + "NEWS/SocialPage LoadInstagram");
        Assert.Contains("[webview] load http://news.leaguegame.example/social/facebook", shown);
        Assert.Equal("http://news.leaguegame.example/social/instagram", app.Get<UniWebView>(Pages + "NEWS/SocialPage/WebView").url);
        // Opening the navigation panel hides the web view, and closing it with a second tap shows
        // the web view again.
        app.Run("tap Main/Header/LeagueHeader/Menu Tap");
        Assert.True(app.Shown("NavPanel"));
        Assert.False(app.Get<UniWebView>(Pages + "NEWS/SocialPage/WebView").IsShown);
        app.Run("tap Main/Header/LeagueHeader/Menu Tap");
        Assert.True(app.Get<UniWebView>(Pages + "NEWS/SocialPage/WebView").IsShown);
        // After opening the panel again and waiting 4.1 seconds, the panel must no longer be shown
        // and the web view must be shown again.
        app.Run("tap Main/Header/LeagueHeader/Menu Tap", "wait 4.1");
        Assert.False(app.Shown("NavPanel"));
        Assert.True(app.Get<UniWebView>(Pages + "NEWS/SocialPage/WebView").IsShown);
    }

    [Fact]
    public void NewsTabsSwitchPagesAndStates()
    {
        using var app = new App();
        var news = Pages + "NEWS/";
        app.Run("tap Main GoToPage 6", "tap " + news + " GoToBaseLine");
        Assert.True(app.Shown(news + "BaselinePage"));
        Assert.False(app.Shown(news + "NewsPage"));
        // Only the tab of the shown page is marked active.
        Assert.True(app.Get<LatestTabButton>(news + "Tabs/Baseline")._isActive);
        Assert.False(app.Get<LatestTabButton>(news + "Tabs/News")._isActive);
        // LoadNewsInfo moves the section to its second page, which hides the tabs and shows the
        // back panel. LoadNewsList undoes both.
        app.Run("tap " + news + " GoToNewsPage", "tap " + news + " LoadNewsInfo");
        Assert.True(app.Get<Latest>(news.TrimEnd('/')).InPage2);
        Assert.False(app.Shown(news + "Tabs"));
        Assert.True(app.Shown(news + "BackPanel"));
        app.Run("tap " + news + " LoadNewsList");
        Assert.True(app.Shown(news + "Tabs"));
        Assert.True(app.Shown(news + "NewsPage/NewsList"));
    }

    [Fact]
    public void SoundMuteIsRememberedAfterARestartAndEffectsPlay()
    {
        // A unique data folder is shared by both App instances, so the second one reads what the
        // first one saved.
        var dataDir = Path.Combine(Path.GetTempPath(), "app-tests", Guid.NewGuid().ToString("N"), "files");
        using (var app = new App(dataDir))
        {
            Assert.Contains("[sound] ButtonSounds plays normalButton", app.Run("tap SoundManager PlayNormalButtonSound"));
            app.Run("tap SoundManager MuteOrUnmuteSound");
            Assert.True(app.Shown("Main/Header/LeagueHeader/Sound/SoundOff"));
            // While muted, effects are still requested, but the log marks them "(muted)".
            Assert.Contains("(muted)", app.Run("tap SoundManager PlayBackButtonSound"));
            // The app is told to quit before disposal, and the restarted app below must come up
            // still muted.
            app.Run("quit");
        }
        using (var restarted = new App(dataDir))
        {
            Assert.True(restarted.Shown("Main/Header/LeagueHeader/Sound/SoundOff"));
            restarted.Run("tap SoundManager MuteOrUnmuteSound");
            Assert.True(restarted.Shown("Main/Header/LeagueHeader/Sound/SoundOn"));
            // Unmuting after the restart also unmutes the Music source, not only the icon.
            Assert.False(restarted.Get<AudioSource>("SoundManager/Music").mute);
        }
    }

    [Fact]
    public void EffectsMarqueeLoadingTweensAdaptersAndRotation()
    {
        using var app = new App();
        var marquee = app.Host.Find("Main/Header/MarqueePanel/Marquee").transform;
        float x = marquee.localPosition.x;
        app.Run("wait 1");
        // The marquee scrolls left over time.
        Assert.True(marquee.localPosition.x < x);
        // Once placed at x = -2199, the marquee must be back at x between 1150 and 1200 after 0.1
        // seconds.
        marquee.localPosition = new Vector3(-2199, 0);
        app.Run("wait 0.1");
        Assert.InRange(marquee.localPosition.x, 1150, 1200);
        var logo = app.Get<Image>("Splash/Logo");
        var first = logo.sprite;
        app.Run("wait 0.6");
        // The splash logo's sprite changes within 0.6 seconds.
        Assert.NotEqual(first, logo.sprite);
        Assert.Equal(192, ((RectTransform)app.Host.Find("Main/Header").transform).sizeDelta.y);
        Assert.Equal(48, app.Get<Text>("Main/Header/LeagueHeader/Title").resizeTextMaxSize);
        // The overlay is shown directly through its Instance, without a download.
        Loading.Instance.DisplayOrHideLoading(true);
        app.Run("wait 1");
        // One second after showing, the fill amount is expected between 0.2 and 0.3.
        Assert.InRange(app.Get<Image>("Loading/Overlay/Fill").fillAmount, 0.2f, 0.3f);
        var alpha = app.Get<Image>(Pages + "HOME/Banner").canvasRenderer;
        // The HOME banner's alpha is expected between 0.5 and 1 at this point.
        Assert.InRange(alpha.GetAlpha(), 0.5f, 1f);
        ScreenOrientation seen = ScreenOrientation.Unknown;
        // The handler records the last orientation raised, starting from Unknown so a missing
        // event fails the assertion.
        DeviceChange.OnOrientationChange += o => seen = o;
        app.Run("rotate landscape");
        Assert.Equal(ScreenOrientation.LandscapeLeft, seen);
        // Rotating to landscape raises LandscapeLeft, and the screen width becomes 1920.
        Assert.Equal(1920, Screen.width);
    }

    [Fact]
    public void LinksOpenTheirUrlsAndTheWebviewLoaderShowsWhileEnabled()
    {
        using var app = new App();
        Assert.Contains("[device] open URL http://news.leaguegame.example/", app.Run("tap " + Pages + "HOME/Website OpenURL"));
        Assert.Contains("[device] open URL http://news.leaguegame.example/store", app.Run("tap " + Pages + "HOME/Store OpenURL"));
        // Page 8 shows the tickets page in a web view, and leaving the page hides that same web
        // view.
        Assert.Contains("[webview] show http://news.leaguegame.example/tickets", app.Run("tap Main GoToPage 8"));
        Assert.Contains("[webview] hide http://news.leaguegame.example/tickets", app.Run("tap Main GoToPage 0"));
    }
}
