// Part of the game server stand-in: its in-memory state, seeded from seed.json, and the rules it
// applies to sign-ups, tokens, entries (fees, funds, picks), ranks and paging.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace LeagueServer
{
    public class Account
    {
        public string Username, Password, Name, Email, Token;
        public int Balance, LoyaltyPoints, Wins, Earnings;
        public bool Validated;
        public HashSet<string> UsedCodes = new HashSet<string>();
        public List<Transaction> Transactions = new List<Transaction>();
    }

    public class Transaction
    {
        public string GameId, Date, Comment, Type;
        public int Amount;
    }

    public class Player
    {
        public int Id, Shirt, Salary, Points;
        public string Name, Team, Position;
    }

    public class Game
    {
        public string Visit, Home;
    }

    public class Contest
    {
        public int Id, SeriesId, StageId, Fee, Prize, Budget;
        public string Name, Type, Start, End, Publish;
        public List<Game> Games = new List<Game>();

        /// <summary>Each contest asks one question per position: its id times ten plus 1 to 4.</summary>
        public int QuestionId(string position) { return Id * 10 + 1 + Array.IndexOf(State.Positions, position); }

        public string PositionOf(int questionId) { return State.Positions[questionId - Id * 10 - 1]; }

        public string GameOf(string team)
        {
            var g = Games.FirstOrDefault(o => o.Home == team || o.Visit == team);
            return g == null ? "" : g.Visit + " @ " + g.Home;
        }
    }

    public class Entry
    {
        public int Id;
        public Account Owner;
        public Contest Contest;
        public string Date;
        public List<(string, Player)> Picks = new List<(string, Player)>();
        public int Points { get { return Picks.Sum(p => p.Item2.Points); } }
    }

    public class LoyaltyItem
    {
        public string Item, Description;
        public int Amount;
    }

    public class State
    {
        public static readonly string[] Positions = { "C", "F", "G", "U" };
        public static readonly Dictionary<string, int> Slots = new Dictionary<string, int> { { "C", 2 }, { "F", 3 }, { "G", 3 }, { "U", 2 } };
        public const int CategoryId = 1;

        public readonly JsonObject Seed;
        public readonly string Marquee;
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, int> BonusCodes = new Dictionary<string, int>();
        public readonly List<Player> Players = new List<Player>();
        public readonly List<Contest> Contests = new List<Contest>();
        public readonly List<Entry> Entries = new List<Entry>();
        public readonly List<LoyaltyItem> LoyaltyItems = new List<LoyaltyItem>();
        public readonly List<string> Comments = new List<string>();
        public readonly List<string> Redemptions = new List<string>();
        private readonly int _startingBalance;
        private int _lastEntryId = 1000;

        public State(JsonObject seed)
        {
            Seed = seed;
            Marquee = (string)seed["marquee"];
            _startingBalance = (int)seed["startingBalance"];
            foreach (var a in seed["accounts"].AsArray())
            {
                Accounts.Add(new Account
                {
                    Username = (string)a["username"], Password = (string)a["password"], Name = (string)a["name"], Email = (string)a["email"],
                    Balance = (int)a["balance"], LoyaltyPoints = (int)a["loyaltypoints"], Validated = (bool)a["validated"],
                    Wins = (int)a["wins"], Earnings = (int)a["earnings"],
                });
            }
            foreach (var b in seed["bonusCodes"].AsArray()) BonusCodes[(string)b["code"]] = (int)b["amount"];
            foreach (var p in seed["players"].AsArray())
            {
                Players.Add(new Player
                {
                    Id = (int)p["id"], Name = (string)p["name"], Team = (string)p["team"], Position = (string)p["position"],
                    Shirt = (int)p["shirt"], Salary = (int)p["salary"], Points = (int)p["points"],
                });
            }
            foreach (var c in seed["contests"].AsArray())
            {
                var contest = new Contest
                {
                    Id = (int)c["id"], SeriesId = (int)c["seriesid"], StageId = (int)c["seriesstageid"], Name = (string)c["name"], Type = (string)c["type"],
                    Fee = (int)c["fee"], Prize = (int)c["prize"], Budget = (int)c["budget"], Start = (string)c["start"], End = (string)c["end"],
                    Publish = (string)c["publish"],
                };
                foreach (var g in c["games"].AsArray()) contest.Games.Add(new Game { Visit = (string)g["visit"], Home = (string)g["home"] });
                Contests.Add(contest);
            }
            foreach (var e in seed["entries"].AsArray())
            {
                var entry = new Entry { Id = ++_lastEntryId, Owner = Find((string)e["username"]), Contest = Contest((int)e["contest"]), Date = (string)e["date"] };
                foreach (var pick in e["picks"].AsArray())
                {
                    entry.Picks.Add(((string)pick["position"], Players.First(p => p.Id == (int)pick["player"])));
                }
                Entries.Add(entry);
            }
            foreach (var i in seed["loyaltyItems"].AsArray())
            {
                LoyaltyItems.Add(new LoyaltyItem { Item = (string)i["item"], Description = (string)i["description"], Amount = (int)i["amount"] });
            }
        }

        public Account Find(string username) { return Accounts.FirstOrDefault(a => a.Username == username); }

        /// <summary>The account, if the token is the one its last login gave out.</summary>
        public Account Authorized(string username, string token)
        {
            var a = Find(username);
            return a != null && a.Token != null && a.Token == token ? a : null;
        }

        public Contest Contest(int id) { return Contests.FirstOrDefault(c => c.Id == id); }

        public Contest ContestOfQuestion(int questionId)
        {
            return Contests.FirstOrDefault(c => questionId > c.Id * 10 && questionId <= c.Id * 10 + Positions.Length);
        }

        public string TeamShort(string team)
        {
            var t = Seed["teams"].AsArray().FirstOrDefault(o => (string)o["name"] == team);
            return t == null ? team : (string)t["short"];
        }

        /// <summary>A contest's players of a position from the teams in its games; every one of them for U.</summary>
        public List<Player> PlayersFor(Contest c, string position)
        {
            return Players.Where(p => c.Games.Any(g => g.Home == p.Team || g.Visit == p.Team) && (position == "U" || p.Position == position))
                .OrderByDescending(p => p.Salary).ToList();
        }

        /// <summary>The error for the first empty or taken field, or null once the account is made.</summary>
        public string SignUp(string username, string password, string email, string name)
        {
            if (username.Length == 0) return "Please enter a username.";
            if (password.Length == 0) return "Please enter a password.";
            if (email.Length == 0) return "Please enter an email address.";
            if (name.Length == 0) return "Please enter your full name.";
            if (Find(username) != null) return "Username " + username + " is already in use.";
            if (Accounts.Any(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase))) return "Email address " + email + " is already in use.";
            var account = new Account { Username = username, Password = password, Email = email, Name = name };
            Accounts.Add(account);
            Credit(account, _startingBalance, "", "Welcome bonus");
            return null;
        }

        public void Credit(Account a, int amount, string gameId, string comment)
        {
            a.Balance += amount;
            a.Transactions.Add(new Transaction { GameId = gameId, Date = Now(), Comment = comment, Type = "Credit", Amount = amount });
        }

        private static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture); }

        /// <summary>
        /// Saves a lineup from questionid_{question}_{slot} = option fields. A new entry takes the
        /// contest's fee when the balance allows it; a modified entry only has its picks replaced.
        /// </summary>
        public JsonObject Save(Account a, Dictionary<string, string> form, Entry existing)
        {
            form.TryGetValue("seriesoptionid", out var optionId);
            var c = Contest(int.TryParse(optionId, out var id) ? id : 0);
            if (a == null || c == null) return new JsonObject { ["response"] = 1 };
            var picks = new List<(string, Player)>();
            foreach (var field in form.Where(f => f.Key.StartsWith("questionid_")))
            {
                if (!int.TryParse(field.Value, out var option)) continue;
                var player = Players.FirstOrDefault(p => p.Id == option % 1000);
                var question = option / 1000;
                if (player == null || ContestOfQuestion(question) != c) continue;
                picks.Add((c.PositionOf(question), player));
            }
            var errors = new JsonObject();
            string action = "Success";
            if (existing != null)
            {
                existing.Picks = picks;
            }
            else if (a.Balance < c.Fee)
            {
                action = "Fail";
                errors["Insuficent_Funds"] = "Insufficient funds: the entry fee is " + c.Fee.ToString("N0", CultureInfo.InvariantCulture) + " FP and your balance is " + a.Balance.ToString("N0", CultureInfo.InvariantCulture) + " FP";
                errors["Add_Funds_Invitation"] = "Please add funds to your account";
            }
            else
            {
                var entry = new Entry { Id = ++_lastEntryId, Owner = a, Contest = c, Date = Now(), Picks = picks };
                Entries.Add(entry);
                a.Balance -= c.Fee;
                a.Transactions.Add(new Transaction { GameId = entry.Id.ToString(), Date = entry.Date, Comment = "Entry fee: " + c.Name, Type = "Debit", Amount = c.Fee });
            }
            return new JsonObject { ["response"] = 0, ["saveselection"] = new JsonObject { ["action"] = action, ["errors"] = errors } };
        }

        public JsonObject GameList()
        {
            var games = new JsonArray();
            var series = new JsonArray();
            foreach (var c in Contests)
            {
                games.Add(new JsonObject
                {
                    ["seriesid"] = c.SeriesId, ["seriesstageid"] = c.StageId, ["seriesname"] = c.Name, ["seasonal"] = "", ["sportname"] = "Basketball",
                    ["typename"] = c.Type, ["budget"] = c.Budget, ["fstartdate"] = c.Start, ["fenddate"] = c.End, ["fpublishdate"] = c.Publish,
                    ["gameoftheweek"] = "", ["specialgame"] = false, ["imagesrc"] = "", ["gametitle"] = c.Name, ["gamemode"] = "SALARYCAP",
                    ["gameordertop"] = 0, ["logosrc"] = "", ["description"] = "", ["usenewinterface"] = false, ["fee"] = c.Fee,
                    ["players"] = Entries.Count(e => e.Contest == c), ["prize"] = c.Prize, ["id"] = c.Id, ["isguaranteedgame"] = false,
                    ["ismultipleentry"] = true, ["isqualifiers"] = false, ["is50payout"] = false,
                });
                foreach (var g in c.Games) series.Add(new JsonObject { ["seriesid"] = c.SeriesId, ["visit"] = g.Visit, ["home"] = g.Home });
            }
            return new JsonObject { ["response"] = 0, ["games"] = games, ["seriesId"] = series };
        }

        /// <summary>Accounts by wins or by earnings, best first; null for an unknown category.</summary>
        public List<Account> Ranked(string category)
        {
            if (category == "ByWins") return Accounts.OrderByDescending(a => a.Wins).ThenByDescending(a => a.Earnings).ThenBy(a => a.Username).ToList();
            if (category == "ByEarnings") return Accounts.OrderByDescending(a => a.Earnings).ThenByDescending(a => a.Wins).ThenBy(a => a.Username).ToList();
            return null;
        }

        /// <summary>One page of rows; a page below 1 is page 1 and one past the end is the last.</summary>
        public static (int, int, List<T>) Page<T>(List<T> rows, int page, int size)
        {
            int total = Math.Max(1, (rows.Count + size - 1) / size);
            page = Math.Min(Math.Max(page, 1), total);
            return (page, total, rows.Skip((page - 1) * size).Take(size).ToList());
        }

        public string Rss()
        {
            var rss = Seed["rss"];
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<rss version=\"2.0\"><channel>");
            xml.Append("<title>").Append(Escape(rss["title"])).Append("</title><link>").Append(Escape(rss["link"]))
               .Append("</link><description>").Append(Escape(rss["description"])).Append("</description>\n");
            foreach (var item in rss["items"].AsArray())
            {
                xml.Append("<item><title>").Append(Escape(item["title"])).Append("</title><link>").Append(Escape(item["link"]))
                   .Append("</link><pubDate>").Append(Escape(item["pubDate"])).Append("</pubDate></item>\n");
            }
            return xml.Append("</channel></rss>\n").ToString();
        }

        private static string Escape(JsonNode n) { return System.Security.SecurityElement.Escape((string)n); }
    }
}
