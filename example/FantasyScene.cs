// The host's part of the example: the fantasy section of the scene (see Scene.cs). Its pages sit
// under the screen manager at the indexes APIManager uses: 0 main menu, 1 login, 5 create a team,
// 16 main menu when logged out, 17 view game.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The order must match the fantasyPages list built in BuildFantasy, since the screen manager
    /// and APIManager refer to pages by index: 16 is "FANTASY", the logged-out main menu, and 17 is
    /// "VIEW GAME". The same strings name the navigation buttons, which lets BuildFantasy find the
    /// "MAIN MENU" button by name.
    /// </summary>
    public static readonly string[] FantasyPages =
    {
        "MAIN MENU", "LOGIN", "SIGN UP", "CONTESTS", "MY ACCOUNT", "CREATE A TEAM", "MY GAMES", "LEADERBOARD", "TRANSACTIONS",
        "ADD FUNDS", "LOYALTY POINTS", "CONTACT US", "HOW TO PLAY", "PRIVACY POLICY", "FAQ", "ABOUT US", "FANTASY", "VIEW GAME", "BETA",
    };

    /// <summary>
    /// BuildLobby turns each fee into a toggle under the lobby's EntryFees node, and the toggle is
    /// named by the fee string.
    /// </summary>
    public static readonly string[] EntryFees = { "0", "100", "500", "1000" };

    /// <summary>
    /// BuildLobby turns each name into a toggle under the lobby's Teams node. Every one of these
    /// toggles triggers the same team re-sort.
    /// </summary>
    public static readonly string[] TeamNames = { "Manila Aces", "Cebu Bolts", "Davao Comets", "Iloilo Dragons", "Baguio Eagles", "Bacolod Falcons" };

    /// <summary>
    /// Builds the fantasy page, its shared services, the nineteen page managers and the navigation
    /// bar. It then gives the screen manager its page list and gives APIManager references to the
    /// managers and prompts it drives. The page object must exist before anything else, because the
    /// services node is placed relative to it.
    /// </summary>
    private static UIPage BuildFantasy(GameObject pages, Host host, APIManager api, GameObject header, GameObject loading)
    {
        var page = Add<FantasyPage>(Node("PBA FANTASY", pages));
        var root = page.gameObject;
        // Three levels above the page object, so the services live outside the page tree rather
        // than under the fantasy page.
        var services = Node("Services", root.transform.parent.parent.parent.gameObject);
        var facebook = Add<FacebookManager>(Node("FacebookManager", services));
        // The same loading object is given to APIManager further down, so both share one loading
        // indicator.
        Set(facebook, "_loading", loading);
        // The ads are built before the create-a-team page because BuildCreateTeam hands them to
        // its SelectedPlayerManager.
        var ads = BuildAds(services);
        Add<MixPanelPushNotifications>(Node("PushAnalytics", services));

        var topBar = Node("TopBar", root);
        Btn("Back", topBar, "BACK");
        // Created inactive. APIManager receives it as _fantasyNavigationPanel and decides when it
        // shows.
        var nav = Node("FantasyNav", root, false);
        var screens = Add<QUAVITIAFantasyScreenManager>(Node("Screens", root));
        var s = screens.gameObject;

        var menu = Add<MainMenuManager>(Node("MAIN MENU", s));
        Set(menu, "_accountDetails", Label("Account", menu.gameObject));
        var login = BuildLogin(s);
        var signup = BuildSignUp(s);
        var lobby = BuildLobby(s, host);
        var account = BuildAccount(s);
        var game = BuildCreateTeam(s, host, ads);
        var myGames = BuildMyGames(s);
        var leaderboard = BuildLeaderboard(s);
        var transactions = BuildTransactions(s);
        var funds = BuildAddFunds(s, services);
        var loyalty = BuildLoyalty(s);
        var contact = Add<ContactUsManager>(Node("CONTACT US", s));
        Set(contact, "_nameInputField", Input("Name", contact.gameObject));
        Set(contact, "_emailAddressInputField", Input("Email", contact.gameObject));
        Set(contact, "_commentInputField", Input("Comment", contact.gameObject));
        Set(contact, "_prompt", Prompt(contact.gameObject, "Thank you! Your message has been sent."));
        // Only this call passes true, so HOW TO PLAY is the only info page that gets the video
        // view and video addresses.
        var howTo = BuildInfoPage<HowToPlayManager>(s, "HOW TO PLAY", "howtoplay", true);
        var privacy = BuildInfoPage<PrivacyPolicyPage>(s, "PRIVACY POLICY", "privacy", false);
        var faq = BuildFaq(s);
        var about = Add<AboutUsPage>(Node("ABOUT US", s));
        Set(about, "_description", Label("Description", about.gameObject));
        Set(about, "_aboutUsContent", Asset("aboutus.json"));
        // The "FANTASY" page is the logged-out menu at index 16, which is the page the screen
        // manager starts on.
        var notLoggedIn = Add<MainMenuNOTLManager>(Node("FANTASY", s));
        Btn("Login", notLoggedIn.gameObject, "LOG IN");
        Btn("SignUp", notLoggedIn.gameObject, "SIGN UP");
        var view = BuildViewGame(s);
        var beta = Add<BetaVerbiageManager>(Node("BETA", s));
        Set(beta, "_description", Label("Description", beta.gameObject));
        Set(beta, "_betaVerbiage", Asset("beta.json"));

        // Nineteen entries, in the same order as FantasyPages. Moving one shifts every index after
        // it, including the 16 used as the start page and the indexes APIManager uses.
        var fantasyPages = new List<UIFantasyPage> { menu, login, signup, lobby, account, game, myGames, leaderboard, transactions, funds, loyalty, contact, howTo, privacy, faq, about, notLoggedIn, view, beta };
        // Every page starts hidden. The screen manager, set to start at index 16, is left to
        // decide which one shows.
        foreach (var p in fantasyPages) p.gameObject.SetActive(false);
        Set(screens, "pages", fantasyPages);
        Set(screens, "_initialPageToLoad", 16);
        // Take(16) makes buttons for MAIN MENU through ABOUT US only, so FANTASY, VIEW GAME and
        // BETA get no navigation button. Each button is named by its page string, which the later
        // lookup of "MAIN MENU" relies on.
        foreach (var name in FantasyPages.Take(16)) Btn(name, nav, name);
        var logout = Btn("LogOut", nav, "LOG OUT");

        var responses = Add<ResponseHolder>(Node("Responses", root));
        Set(responses, "_signUpResponsePrompt", Prompt(responses.gameObject, ""));
        // Prompt names its own child "Prompt" and that child's label "Message", so this path
        // reaches the label Prompt just made.
        Set(responses, "_signupResponseLabel", responses.transform.Find("Prompt/Message").GetComponent<Text>());
        // Both root-level prompts are renamed away from "Prompt" so that command paths can tell
        // them apart. Host.Find matches children by name and, when names clash, takes the first
        // active one.
        var validation = Prompt(root, "Please validate your account through the link sent to your email.");
        validation.name = "ValidationPrompt";
        var global = Prompt(root, "");
        global.name = "GlobalPrompt";
        // GlobalPrompt then holds a Login button next to the Close button that Prompt already
        // added.
        var globalLogin = Btn("Login", global, "LOG IN");

        Set(api, "_loading", loading);
        Set(api, "_gameManager", game);
        Set(api, "_mainMenuManager", menu);
        Set(api, "_gameListManager", lobby);
        Set(api, "_myGamesManager", myGames);
        Set(api, "_viewGameManager", view);
        Set(api, "_myAccountManager", account);
        Set(api, "_signupManager", signup);
        Set(api, "_transactionsHistoryManager", transactions);
        Set(api, "_leaderboardManager", leaderboard);
        Set(api, "_addFundsManager", funds);
        Set(api, "_loyaltyPointsManager", loyalty);
        Set(api, "_screenManager", screens);
        // The nav button names come from FantasyPages, so "MAIN MENU" is found here. The lookup
        // would fail if index 0 fell outside the sixteen buttons.
        Set(api, "_mainMenuButton", nav.transform.Find("MAIN MENU").gameObject);
        Set(api, "_logOutButton", logout.gameObject);
        Set(api, "_fantasyNavigationPanel", nav);
        Set(api, "_responseHolder", responses);
        Set(api, "_accountValidationPrompt", validation);
        Set(api, "_globalPrompt", global);
        // Message still works after the rename, because it searches the prompt's children rather
        // than the prompt's own name.
        Set(api, "_globalPromptText", Message(global));
        Set(api, "_globalPromptLoginButton", globalLogin.gameObject);
        return page;
    }

    /// <summary>An inactive prompt with its message and a close button.</summary>
    private static GameObject Prompt(GameObject parent, string message)
    {
        // The false argument is what makes the prompt inactive, as its summary says. Other
        // builders pass false the same way to start panels hidden.
        var prompt = Node("Prompt", parent, false);
        Label("Message", prompt, message);
        Btn("Close", prompt, "OK");
        return prompt;
    }

    /// <summary>
    /// Depends on Prompt naming its label "Message". It is used only on objects made by Prompt.
    /// </summary>
    private static Text Message(GameObject prompt)
    {
        return prompt.transform.Find("Message").GetComponent<Text>();
    }

    /// <summary>
    /// Each ad type gets its own child object. The FacebookAds component goes on their shared
    /// parent and is pointed at all three, and that component is what the caller receives.
    /// </summary>
    private static FacebookAds BuildAds(GameObject services)
    {
        var go = Node("FacebookAds", services);
        var banner = Add<FacebookBanner>(Node("Banner", go));
        var interstitial = Add<FacebookInterstitial>(Node("Interstitial", go));
        var native = Add<FacebookNative>(Node("Native", go));
        // The native ad's icon is a new Image on an "Icon" child, and its call-to-action is a real
        // button.
        Set(native, "_image", Add<Image>(Node("Icon", native.gameObject)));
        Set(native, "_callToActionButton", Btn("CallToAction", native.gameObject, "LEARN MORE"));
        var ads = Add<FacebookAds>(go);
        Set(ads, "_facebookBanner", banner);
        Set(ads, "_facebookInterstitial", interstitial);
        Set(ads, "_facebookNativeAd", native);
        return ads;
    }

    /// <summary>
    /// Username and password go under a "Fields" node so their shared RectTransform can be handed
    /// over as _loginFields. The forgot-account email, response prompt and busy panel are grouped
    /// under "Forgot".
    /// </summary>
    private static LoginManager BuildLogin(GameObject s)
    {
        var login = Add<LoginManager>(Node("LOGIN", s));
        var go = login.gameObject;
        var fields = Node("Fields", go);
        Set(login, "_usernameInputField", Input("Username", fields));
        Set(login, "_passwordInputField", Input("Password", fields));
        Set(login, "_loginFields", (RectTransform)fields.transform);
        Set(login, "_logo", (RectTransform)Node("Logo", go).transform);
        Set(login, "_forgotAccountButton", (RectTransform)Btn("ForgotAccount", go, "FORGOT ACCOUNT?").transform);
        // LogIn and FacebookLogIn are not handed to LoginManager. They exist only as objects a tap
        // command can address.
        Btn("LogIn", go, "LOG IN");
        Btn("FacebookLogIn", go, "LOG IN WITH FACEBOOK");
        var forgot = Node("Forgot", go);
        Set(login, "_emailAddressInputField", Input("Email", forgot));
        var panel = Prompt(forgot, "");
        Set(login, "_forgotAccountPanel", panel);
        Set(login, "_forgotAccountResponseText", Message(panel));
        // Starts inactive, with a "Please wait..." label, and is passed as the login manager's
        // _loadingPanel.
        var busy = Node("Loading", forgot, false);
        Label("Label", busy, "Please wait...");
        Set(login, "_loadingPanel", busy);
        return login;
    }

    private static SignUpManager BuildSignUp(GameObject s)
    {
        var signup = Add<SignUpManager>(Node("SIGN UP", s));
        var go = signup.gameObject;
        Set(signup, "_usernameInputField", Input("Username", go));
        Set(signup, "_passwordInputField", Input("Password", go));
        Set(signup, "_emailAddressInputField", Input("Email", go));
        Set(signup, "_fullNameInputField", Input("FullName", go));
        Btn("Submit", go, "SIGN UP");
        // The prompt is created inactive with its success text already set. SignUpManager holds it
        // as _loginPrompt.
        Set(signup, "_loginPrompt", Prompt(go, "Sign Up Successful. Transferring to Login page in 3 seconds."));
        return signup;
    }

    /// <summary>
    /// Builds the contests page. Its fee and team toggles are registered in host.ToggleHandlers, so
    /// a toggle command sets the toggle and then runs the matching sort on the lobby.
    /// </summary>
    private static GameLobbyManager BuildLobby(GameObject s, Host host)
    {
        var lobby = Add<GameLobbyManager>(Node("CONTESTS", s));
        var go = lobby.gameObject;
        var fees = Node("EntryFees", go);
        var teams = Node("Teams", go);
        // The lambda ignores which fee was toggled. Every fee toggle calls the same whole-list
        // sort, so the lobby has to read the toggle states itself, through _entryFeesToggleParent.
        foreach (var fee in EntryFees) host.ToggleHandlers[Tog(fee, fees)] = () => lobby.DisplaySortedListByEntryFee();
        foreach (var team in TeamNames) host.ToggleHandlers[Tog(team, teams)] = () => lobby.DisplaySortedListByTeams();
        var games = Node("Games", go);
        Add<SizeFitter>(games);
        Set(lobby, "_gamesParent", games.transform);
        Set(lobby, "_entryFeesToggleParent", fees.transform);
        Set(lobby, "_teamsToggleParent", teams.transform);
        Set(lobby, "_loadingImage", Label("Loading", go, "Loading contests...").gameObject);
        Set(lobby, "_noGameImage", Label("NoContests", go, "No contests available.").gameObject);
        Set(lobby, "_prompt", Prompt(go, "Please choose at least one entry fee and team."));

        // Each contest row is a Button carrying a GameContent. The lobby is given the GameContent
        // component, not the GameObject, as its _gamePrefab.
        var contest = Template("Contest");
        Add<Button>(contest);
        var content = Add<GameContent>(contest);
        foreach (var label in new[] { "_contestLabel", "_entriesLabel", "_feesLabel", "_prizeLabel", "_startDateLabel", "_endDateLabel" })
        {
            // Each field name becomes a label name. For example, "_contestLabel" trims to
            // "contestLabel", and Replace then leaves "contest". Trim strips underscores only at
            // the ends.
            Set(content, label, Label(label.Trim('_').Replace("Label", ""), contest));
        }
        Set(lobby, "_gamePrefab", content);
        // The lobby receives a template's RectTransform as _prefabsParent, rather than a node
        // inside the page.
        Set(lobby, "_prefabsParent", (RectTransform)Template("DateGroup").transform);
        // The two list buttons are made under templates rather than the page, each with a
        // LayoutElement, and are handed over as prefabs.
        var more = Btn("MoreContests", templates, "MORE CONTESTS");
        Add<LayoutElement>(more.gameObject);
        var previous = Btn("PreviousContests", templates, "PREVIOUS CONTESTS");
        Add<LayoutElement>(previous.gameObject);
        Set(lobby, "_addMoreContestsButtonPrefab", more);
        Set(lobby, "_previousContestsButtonPrefab", previous);
        return lobby;
    }

    private static MyAccountManager BuildAccount(GameObject s)
    {
        var account = Add<MyAccountManager>(Node("MY ACCOUNT", s));
        var go = account.gameObject;
        // Each field name minus its leading underscore names its label. For example,
        // "_loyaltyBalance" becomes "loyaltyBalance".
        foreach (var label in new[] { "_username", "_name", "_balance", "_loyaltyBalance", "_emailAddress" }) Set(account, label, Label(label.Trim('_'), go));
        Set(account, "_redeemInputField", Input("BonusCode", go));
        Set(account, "_currentPasswordInputField", Input("CurrentPassword", go));
        Set(account, "_newPasswordInputField", Input("NewPassword", go));
        Set(account, "_oldEmailInputField", Input("OldEmail", go));
        Set(account, "_newEmailInputField", Input("NewEmail", go));
        var prompt = Prompt(go, "");
        Set(account, "_prompt", prompt);
        Set(account, "_promptText", Message(prompt));
        // Created inactive, so MyAccountManager starts with its loading panel hidden.
        Set(account, "_loading", Node("Loading", go, false));
        return account;
    }

    /// <summary>
    /// Builds a two-page team builder. Page1, which starts hidden, holds player info. Page2 holds
    /// game info, the view toggles, the player picker and the lineup. Row templates, lineup slots
    /// and toggles all point back at the same GameManager.
    /// </summary>
    private static GameManager BuildCreateTeam(GameObject s, Host host, FacebookAds ads)
    {
        var game = Add<GameManager>(Node("CREATE A TEAM", s));
        var go = game.gameObject;
        var page1 = Node("Page1", go, false);
        var page2 = Node("Page2", go);
        var info = new GameManager.GameInfoLabels();
        var infoPanel = Node("GameInfo", page2);
        // Reflection fills every public field of a fresh GameInfoLabels with a label named after
        // that field. Each public field therefore has to accept what Label returns, or
        // FieldInfo.SetValue throws ArgumentException.
        foreach (var f in typeof(GameManager.GameInfoLabels).GetFields()) f.SetValue(info, Label(f.Name.Trim('_'), infoPanel));
        Set(game, "_gameInfo", info);
        var player = new GameManager.PlayerInfoLabels();
        var playerPanel = Node("PlayerInfo", page1);
        // The same reflection fill runs for PlayerInfoLabels, whose labels sit on the page1 panel.
        foreach (var f in typeof(GameManager.PlayerInfoLabels).GetFields()) f.SetValue(player, Label(f.Name.Trim('_'), playerPanel));
        Set(game, "_playerInfo", player);
        // Four PlayerPosition entries are created, one per position code, in the same order as the
        // option toggles and list panels below.
        Set(game, "_playerPositions", new[] { "C", "F", "G", "U" }.Select(p => new GameManager.PlayerPosition { _position = p }).ToArray());
        Set(game, "_budgetResponse", Label("BudgetResponse", page2, "Pick players to complete your team!"));

        var views = Node("Views", page2);
        // SelectPlayers is made with true and YourLineup without it. This pairs with the
        // SelectPlayers view being created active and YourLineup inactive.
        var selectToggle = Tog("SelectPlayers", views, true);
        var lineupToggle = Tog("YourLineup", views);
        // Host.SetToggle runs these after changing isOn in either direction. Turning a view toggle
        // off still calls its page switch.
        host.ToggleHandlers[selectToggle] = () => game.GoToSelectPlayerPage();
        host.ToggleHandlers[lineupToggle] = () => game.GoToYourLineupPage();
        var select = Node("SelectPlayers", page2);
        var lineup = Node("YourLineup", page2, false);

        var list = Add<PlayerListManager>(Node("PlayerList", select));
        var options = Node("Options", select);
        // Every position toggle is created in this group, so turning one position on turns the
        // others off.
        var group = Add<ToggleGroup>(options);
        var groupManager = Add<ToggleGroupManager>(options);
        var gameOptions = new List<GameOption>();
        foreach (var position in new[] { "C", "F", "G", "U" })
        {
            // "C" starts on, and its Active image starts shown, to match the C list panel being
            // the only active one.
            var toggle = Tog(position, options, position == "C", group);
            var option = Add<GameOption>(toggle.gameObject);
            Set(option, "text", toggle.transform.Find("Label").GetComponent<Text>());
            Set(option, "_activeImage", Add<Image>(Node("Active", toggle.gameObject, position == "C")));
            Set(option, "_playerListManager", list);
            gameOptions.Add(option);
            // toggle and option are declared inside the loop body, so each handler keeps its own
            // pair. The group display refreshes on every change, but the list loads only when this
            // toggle ends up on.
            host.ToggleHandlers[toggle] = () =>
            {
                groupManager.DisplayActiveToggle();
                if (toggle.isOn) option.DisplayPlayerList();
            };
        }
        Set(game, "_gameOptions", gameOptions);
        var scroll = Add<ScrollRect>(Node("Scroll", list.gameObject));
        foreach (var position in new[] { "C", "F", "G", "U" })
        {
            // One list panel per position, with only C active at first, to match the C toggle
            // starting on.
            var panel = Node(position, scroll.gameObject, position == "C");
            Add<SizeFitter>(panel);
            // Builds the field names "_Cparent", "_Fparent", "_Gparent" and "_Uparent".
            // PlayerListManager is set by these exact strings.
            Set(list, "_" + position + "parent", (RectTransform)panel.transform);
        }
        Set(list, "_playerListRect", scroll);
        var row = Template("PlayerContent");
        Add<Image>(row);
        var content = Add<PlayerContent>(row);
        Set(content, "_gameManager", game);
        // The row labels are named "position", "name", "team", "game" and "salary". The Add button
        // is handed over, while Info is left unwired.
        foreach (var label in new[] { "_position", "_name", "_team", "_game", "_salary" }) Set(content, label, Label(label.Trim('_'), row));
        Set(content, "_addButton", Btn("Add", row, "+").gameObject);
        Btn("Info", row, "i");
        Set(list, "_playerContentPrefab", content);

        // The lineup node itself carries the SelectedPlayerManager, so the ten slots below are its
        // children.
        var selected = Add<SelectedPlayerManager>(lineup);
        var slots = new List<SelectedPlayer>();
        // Ten slots: two C, three F, three G and two U. Slot i gets position slotPositions[i] and
        // slot number i. For example, Slot5 is the first G slot.
        string[] slotPositions = { "C", "C", "F", "F", "F", "G", "G", "G", "U", "U" };
        for (int i = 0; i < slotPositions.Length; i++)
        {
            var slot = Add<SelectedPlayer>(Node("Slot" + i, lineup));
            Set(slot, "_gameManager", game);
            Set(slot, "_position", slotPositions[i]);
            Set(slot, "_slotNumber", i);
            Set(slot, "_playerNameTxt", Label("Name", slot.gameObject));
            var remove = Btn("Remove", slot.gameObject, "x");
            // Each remove button starts hidden, and Host.Tap refuses objects that are not active
            // in the hierarchy. A slot's remove can only be tapped after SelectedPlayer shows it.
            remove.gameObject.SetActive(false);
            Set(slot, "_removeButton", remove.gameObject);
            slots.Add(slot);
        }
        Set(selected, "_gameManager", game);
        Set(selected, "_selectedPlayers", slots.ToArray());
        // The field receives the FacebookAds container from BuildAds, not the FacebookManager
        // created in BuildFantasy.
        Set(selected, "_facebookManager", ads);

        Set(game, "_playerListManager", list);
        Set(game, "_selectedPlayerManager", selected);
        Set(game, "_page1", page1);
        Set(game, "_page2", page2);
        Set(game, "_scrollBar", Node("Scrollbar", page2));
        Set(game, "_submitButton", Btn("Submit", lineup, "SUBMIT").gameObject);
        // Only SUBMIT shows at first. SUBMIT CHANGES and BACK TO CONTESTS start hidden, and
        // GameManager holds all three.
        var modify = Btn("SubmitModify", lineup, "SUBMIT CHANGES");
        modify.gameObject.SetActive(false);
        Set(game, "_submitModifyButton", modify.gameObject);
        var contests = Btn("Contests", lineup, "BACK TO CONTESTS");
        contests.gameObject.SetActive(false);
        Set(game, "_contestsButton", contests.gameObject);
        // Btn gives its button a child named "Label", so this reaches the text on the SUBMIT
        // CHANGES button.
        Set(game, "_buttonModifyText", modify.transform.Find("Label").GetComponent<Text>());
        Set(game, "_titleModifyText", Label("Title", page2, "PICK YOUR LINEUP"));
        // The prompt hangs from the page root rather than from Page1 or Page2. Whether it shows
        // therefore doesn't depend on which of those pages is active.
        var prompt = Prompt(go, "");
        Set(game, "_budgetExceedPrompt", prompt);
        Set(game, "_promptMessage", Message(prompt));
        Set(game, "_selectPlayersPage", select);
        Set(game, "_yourLineupPage", lineup);
        Set(game, "_selectPlayersToggle", selectToggle);
        Set(game, "_yourLineupToggle", lineupToggle);
        return game;
    }

    /// <summary>
    /// The Previous and Next buttons are not handed to MyGamesManager. Only the list parent, its
    /// SizeFitter, the page label and the row prefab are.
    /// </summary>
    private static MyGamesManager BuildMyGames(GameObject s)
    {
        var myGames = Add<MyGamesManager>(Node("MY GAMES", s));
        var go = myGames.gameObject;
        var list = Node("Entries", go);
        Set(myGames, "_parent", (RectTransform)list.transform);
        Set(myGames, "_sizeFitter", Add<SizeFitter>(list));
        Set(myGames, "_pageNumber", Label("Page", go));
        Btn("Previous", go, "<");
        Btn("Next", go, ">");
        var row = Template("Entry");
        Add<Image>(row);
        var item = Add<MyGamesItem>(row);
        // The row labels are named "number", "date", "comment", "status", "winnings" and
        // "entryFee". Modify and View are unwired buttons on the row.
        foreach (var label in new[] { "_number", "_date", "_comment", "_status", "_winnings", "_entryFee" }) Set(item, label, Label(label.Trim('_'), row));
        Btn("Modify", row, "MODIFY");
        Btn("View", row, "VIEW");
        Set(myGames, "_myGamesPrefab", item);
        return myGames;
    }

    private static LeaderboardManager BuildLeaderboard(GameObject s)
    {
        var board = Add<LeaderboardManager>(Node("LEADERBOARD", s));
        var go = board.gameObject;
        Set(board, "_username", Label("Username", go));
        Set(board, "_userStats", Label("UserStats", go));
        Btn("ByWins", go, "BY WINS");
        Btn("ByEarnings", go, "BY EARNINGS");
        Btn("Share", go, "SHARE");
        var ranks = Node("Ranks", go);
        Add<SizeFitter>(ranks);
        Set(board, "_rankParent", ranks.transform);
        Set(board, "_loadingImage", Label("Loading", go, "Loading...").gameObject);
        // Created inactive, while the "Loading..." label made just above it starts active.
        Set(board, "_loadingPanel", Node("LoadingPanel", go, false));
        var row = Template("Rank");
        Add<Image>(row);
        var item = Add<LeaderboardItem>(row);
        // The labels are named by stripping underscores and "Label". For example,
        // "_rankNumberLabel" becomes "rankNumber".
        foreach (var label in new[] { "_rankNumberLabel", "_usernameLabel", "_winsLabel", "_earningsLabel" }) Set(item, label, Label(label.Trim('_').Replace("Label", ""), row));
        Set(board, "_rankItemPrefab", item);
        return board;
    }

    private static TransactionHistoryManager BuildTransactions(GameObject s)
    {
        var history = Add<TransactionHistoryManager>(Node("TRANSACTIONS", s));
        var go = history.gameObject;
        var list = Node("Rows", go);
        Set(history, "_parent", (RectTransform)list.transform);
        Set(history, "_sizeFitter", Add<SizeFitter>(list));
        Set(history, "_pageNumber", Label("Page", go));
        // Unlike in My Games, the four paging buttons here are handed over as Button references.
        Set(history, "_goToFirstPage", Btn("First", go, "<<"));
        Set(history, "_previousPage", Btn("Previous", go, "<"));
        Set(history, "_nextPage", Btn("Next", go, ">"));
        Set(history, "_goToLastPage", Btn("Last", go, ">>"));
        var row = Template("Transaction");
        Add<Image>(row);
        var item = Add<TransactionItem>(row);
        foreach (var label in new[] { "_id", "_date", "_transaction", "_debit", "_credit" }) Set(item, label, Label(label.Trim('_'), row));
        Set(history, "_transactionPrefab", item);
        return history;
    }

    /// <summary>
    /// The rewarded-video and store components go under services, not under the page. Their prompt
    /// and purchase blocker sit on the page, so they show inside ADD FUNDS.
    /// </summary>
    private static AddFundsManager BuildAddFunds(GameObject s, GameObject services)
    {
        var funds = Add<AddFundsManager>(Node("ADD FUNDS", s));
        var go = funds.gameObject;
        Set(funds, "_balanceText", Label("Balance", go));
        Btn("WatchVideo", go, "WATCH A VIDEO");
        // Produces buttons named "Buy5000" through "Buy150000", each labeled with its amount and "
        // FP". None of them is handed to a manager.
        foreach (var pack in new[] { "5000", "12500", "40000", "70000", "150000" }) Btn("Buy" + pack, go, pack + " FP");
        var video = Add<AdColonyV4VC>(Node("RewardedVideo", services));
        var prompt = Prompt(go, "");
        Set(video, "_prompt", prompt);
        Set(video, "_promptText", Message(prompt));
        var store = Add<InAppStore>(Node("Store", services));
        // Created inactive, with a "Processing purchase..." label, and owned by the InAppStore.
        var blocker = Node("PurchaseBlocker", go, false);
        Set(store, "_blocker", blocker);
        Set(store, "_text", Label("Label", blocker, "Processing purchase..."));
        return funds;
    }

    private static LoyaltyPointsManager BuildLoyalty(GameObject s)
    {
        var loyalty = Add<LoyaltyPointsManager>(Node("LOYALTY POINTS", s));
        var go = loyalty.gameObject;
        Set(loyalty, "_lpBalance", Label("Balance", go));
        var page1 = Node("Page1", go);
        Label("Intro", page1, "Collect Loyalty Points in every contest and redeem them for league items.");
        Btn("Rewards", page1, "SEE REWARDS");
        // Page2 starts inactive, and its Submission panel inside it also starts inactive.
        var page2 = Node("Page2", go, false);
        var items = Node("Items", page2);
        Set(loyalty, "_itemsParent", items.transform);
        // One Items node serves as both _itemsParent and _lpItemsParent.
        Set(loyalty, "_lpItemsParent", items.transform);
        Add<SizeFitter>(items);
        Btn("Redeem", page2, "REDEEM");
        var panel = Node("Submission", page2, false);
        Set(loyalty, "_fullnameInputField", Input("FullName", panel));
        Set(loyalty, "_emailInputField", Input("Email", panel));
        Set(loyalty, "_phonenumberInputField", Input("Phone", panel));
        Set(loyalty, "_ticketDateInputField", Input("TicketDate", panel));
        Btn("Submit", panel, "SUBMIT");
        Set(loyalty, "_submissionPanel", panel);
        Set(loyalty, "_page1", page1);
        Set(loyalty, "_page2", page2);
        var row = Template("Reward");
        var toggle = Tog("Toggle", row);
        var item = Add<LoyaltyPointsItem>(row);
        Set(item, "_thisToggle", toggle);
        Set(item, "_itemAmountTxt", Label("Amount", row));
        Set(item, "_itemDescriptionTxt", Label("Description", row));
        // Unlike the other list builders, this one hands over the row GameObject rather than its
        // component.
        Set(loyalty, "_itemPrefab", row);
        return loyalty;
    }

    /// <summary>
    /// Builds a bilingual, paged info page for any InfoPage type. The content stem names two
    /// assets: "howtoplay" gives "howtoplay_en.json" and "howtoplay_tl.json". The flag both sets
    /// _isHowToPlay and decides whether the video template and addresses are added.
    /// </summary>
    private static T BuildInfoPage<T>(GameObject s, string name, string content, bool howToPlay) where T : InfoPage
    {
        var page = Add<T>(Node(name, s));
        var go = page.gameObject;
        var languages = Node("Languages", go);
        Btn("English", languages, "ENGLISH");
        Btn("Tagalog", languages, "TAGALOG");
        var pages = Node("Pages", go);
        // The carousel's icons are created from the CarouselIcon template under the Icons node,
        // with blank active and inactive images.
        var carousel = Add<ContentCarouselManager>(Node("Carousel", go));
        var icons = Node("Icons", carousel.gameObject);
        var icon = Template("CarouselIcon");
        Add<Image>(icon);
        Add<Button>(icon);
        Add<CarouselIcon>(icon);
        Set(carousel, "_activeImage", Blank("icon-active"));
        Set(carousel, "_inActiveImage", Blank("icon-inactive"));
        Set(carousel, "_carouselIconPrefab", icon);
        Set(carousel, "_carouselIconParent", (RectTransform)icons.transform);
        var contentPage = Template("ContentPage");
        Add<LayoutElement>(contentPage);
        var cp = Add<ContentPage>(contentPage);
        Set(cp, "_title", Label("Title", contentPage));
        Set(cp, "_description", Label("Description", contentPage));
        // A bare Scrollbar node with no component, only an object inside each content page.
        Node("Scrollbar", contentPage);
        Set(page, "_contentEnglish", Asset(content + "_en.json"));
        Set(page, "_contentTagalog", Asset(content + "_tl.json"));
        Set(page, "_pagesParent", (RectTransform)pages.transform);
        Set(page, "_pageContentPrefab", cp);
        // The scroll controller goes on the same Pages node that receives the content pages.
        Set(page, "_scrollController", Add<ScrollRectController>(pages));
        Set(page, "_previousButton", Btn("Previous", go, "<").gameObject);
        Set(page, "_nextButton", Btn("Next", go, ">").gameObject);
        Set(page, "_localizationPanel", languages);
        Set(page, "_carouselManager", carousel);
        Set(page, "_isHowToPlay", howToPlay);
        if (howToPlay)
        {
            var video = Template("VideoView");
            Add<UniWebView>(video);
            Set(page, "_uniwebViewPrefab", video);
            // Both video addresses are NewsHost followed by a path, one per language.
            Set(page, "_englishVideoURL", NewsHost + "videos/how-to-play-english");
            Set(page, "_taglishVideoURL", NewsHost + "videos/how-to-play-taglish");
        }
        return page;
    }

    private static FAQManager BuildFaq(GameObject s)
    {
        var faq = Add<FAQManager>(Node("FAQ", s));
        var list = Node("Questions", faq.gameObject);
        var row = Template("Question");
        Add<Button>(row);
        var content = Add<FAQContent>(row);
        // The arrow is a plain node handed to FAQContent. The question text comes from faq.json.
        Set(content, "_arrow", Node("Arrow", row));
        Set(content, "_titleText", Label("Title", row));
        Set(content, "_descriptionText", Label("Description", row));
        Set(faq, "_faqContentPrefab", content);
        Set(faq, "_faqContent", Asset("faq.json"));
        Set(faq, "_faqParent", list.transform);
        return faq;
    }

    /// <summary>
    /// Page1 lists contestants and Page2, which starts hidden, shows one contestant's standings.
    /// Each has its own row template and list parent.
    /// </summary>
    private static ViewGameManager BuildViewGame(GameObject s)
    {
        var view = Add<ViewGameManager>(Node("VIEW GAME", s));
        var go = view.gameObject;
        var page1 = Node("Page1", go);
        var contestants = Node("Contestants", page1);
        var page2 = Node("Page2", go, false);
        Set(view, "_gameStandingsUsername", Label("Username", page2));
        Set(view, "_gameStandingsTotalScore", Label("Total", page2));
        var standings = Node("Standings", page2);
        var row = Template("Contestant");
        Add<Image>(row);
        Add<Button>(row);
        var contestant = Add<ViewGameContestant>(row);
        // Each contestant row holds the manager it belongs to, as the create-a-team rows do.
        Set(contestant, "_viewGameManager", view);
        foreach (var label in new[] { "_position", "_username", "_points" }) Set(contestant, label, Label(label.Trim('_'), row));
        var standingRow = Template("Standing");
        Add<Image>(standingRow);
        var standing = Add<GameContestantStanding>(standingRow);
        foreach (var label in new[] { "_position", "_name", "_points" }) Set(standing, label, Label(label.Trim('_'), standingRow));
        Set(view, "_contestantPrefab", contestant);
        Set(view, "_gameStandingsPrefab", standing);
        Set(view, "_contestantListParent", contestants.transform);
        Set(view, "_gameStandingsListParent", standings.transform);
        Set(view, "_page1", page1);
        Set(view, "_page2", page2);
        return view;
    }
}
