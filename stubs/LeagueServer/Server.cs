// Stand-in for the league's REST game server (RESTservice) and its news feeds: an ASP.NET Core
// minimal API on 127.0.0.1, in memory, seeded from seed.json beside it. It serves by path whatever
// host a request names, so the app reaches it through the http_proxy setting. Every answer is made
// from its state and what the request carries, in the shapes that the app's parsers read.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace LeagueServer
{
    public static class Server
    {
        /// <summary>Starts the server on 127.0.0.1:port (0 picks a free port; app.Urls tells which).</summary>
        public static WebApplication Start(int port)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();
            var state = new State(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject());
            Routes(app, state);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static IResult Json(JsonNode node) { return Results.Text(node.ToJsonString(), "application/json"); }

        private static JsonObject Obj(params (string, JsonNode)[] fields)
        {
            var o = new JsonObject();
            foreach (var (k, v) in fields) o[k] = v;
            return o;
        }

        private static JsonObject Response(int code, params (string, JsonNode)[] fields)
        {
            var o = Obj(("response", code));
            foreach (var (k, v) in fields) o[k] = v;
            return o;
        }

        private static async Task<Dictionary<string, string>> Form(HttpRequest request)
        {
            var form = await request.ReadFormAsync();
            return form.ToDictionary(f => f.Key, f => f.Value.ToString());
        }

        private static string Field(Dictionary<string, string> form, string key) { return form.TryGetValue(key, out var v) ? v : string.Empty; }

        private static void Routes(WebApplication app, State s)
        {
            const string R = "/RESTservice/";

            app.MapGet(R + "account/marquee", () => Json(Response(0, ("marquee", new JsonArray(Obj(("marquee", s.Marquee)))))));

            app.MapPost(R + "signup", async (HttpRequest req) =>
            {
                var f = await Form(req);
                string error = s.SignUp(Field(f, "username"), Field(f, "password"), Field(f, "email"), Field(f, "firstname"));
                return Json(error == null ? Response(0) : Response(1, ("error_message", error)));
            });

            app.MapGet(R + "login/{user}/{password}", (string user, string password) =>
            {
                var a = s.Find(user);
                if (a == null) return Json(Response(1, ("error_message", "Unknown user.")));
                if (a.Password != password) return Results.Text("{\"response\":1}", "application/json", statusCode: 401);
                a.Token = Guid.NewGuid().ToString("N");
                return Json(Response(0, ("token", a.Token)));
            });

            app.MapGet(R + "account/myaccount/{user}/{token}", (string user, string token) =>
            {
                var a = s.Authorized(user, token);
                if (a == null) return Json(Response(1));
                return Json(Response(0, ("accountDetail", new JsonArray(Obj(("name", a.Name), ("balance", a.Balance),
                    ("emailAddress", a.Email), ("loyaltypoints", a.LoyaltyPoints), ("validated", a.Validated ? 1 : 0))))));
            });

            app.MapPost(R + "account/addfunds", async (HttpRequest req) =>
            {
                var f = await Form(req);
                var a = s.Authorized(Field(f, "username"), Field(f, "token"));
                if (a == null || !int.TryParse(Field(f, "amount"), out var amount) || amount <= 0) return Json(Response(1));
                s.Credit(a, amount, "", "Rewarded video");
                return Json(Response(0, ("balance", a.Balance)));
            });

            app.MapPost(R + "account/applypurchase", () =>
                Results.Text("{\"response\":1,\"error_msg\":\"Store receipts are not accepted by this server.\"}", "application/json", statusCode: 402));

            app.MapPost(R + "account/changepassword", async (HttpRequest req) =>
            {
                var f = await Form(req);
                var a = s.Authorized(Field(f, "username"), Field(f, "token"));
                if (a == null || a.Password != Field(f, "currentpassword") || Field(f, "newpassword").Length == 0) return Json(Response(1));
                a.Password = Field(f, "newpassword");
                return Json(Response(0));
            });

            app.MapPost(R + "account/changeemail", async (HttpRequest req) =>
            {
                var f = await Form(req);
                var a = s.Authorized(Field(f, "username"), Field(f, "token"));
                string newEmail = Field(f, "newemail");
                if (a == null || !string.Equals(a.Email, Field(f, "oldemail"), StringComparison.OrdinalIgnoreCase)
                    || newEmail.Length == 0 || s.Accounts.Any(o => o != a && string.Equals(o.Email, newEmail, StringComparison.OrdinalIgnoreCase)))
                    return Json(Response(1));
                a.Email = newEmail;
                return Json(Response(0));
            });

            app.MapPost(R + "account/bonuscode", async (HttpRequest req) =>
            {
                var f = await Form(req);
                var a = s.Authorized(Field(f, "username"), Field(f, "token"));
                if (a == null) return Json(Response(1, ("error_msg", "Please log in again.")));
                string code = Field(f, "bonuscode").Trim().ToUpperInvariant();
                if (!s.BonusCodes.TryGetValue(code, out var amount)) return Json(Response(1, ("error_msg", "Invalid bonus code.")));
                if (!a.UsedCodes.Add(code)) return Json(Response(1, ("error_msg", "You have already used this bonus code.")));
                s.Credit(a, amount, "", "Bonus code " + code);
                return Json(Response(0, ("error_msg", "Bonus code accepted. " + amount.ToString("N0", CultureInfo.InvariantCulture) + " FP added to your balance.")));
            });

            app.MapPost(R + "forgotup", async (HttpRequest req) =>
            {
                var f = await Form(req);
                string email = Field(f, "email");
                var a = s.Accounts.FirstOrDefault(o => string.Equals(o.Email, email, StringComparison.OrdinalIgnoreCase));
                string message = a == null
                    ? "No account is registered with " + email + "."
                    : "Your username and password reset link have been sent to " + a.Email + ".";
                return Json(Response(0, ("message", message)));
            });

            app.MapPost(R + "contactus", async (HttpRequest req) =>
            {
                var f = await Form(req);
                s.Comments.Add(Field(f, "name") + " <" + Field(f, "email") + ">: " + Field(f, "comment"));
                return Json(Response(0, ("message", "Thank you for your message.")));
            });

            app.MapGet(R + "gamelist", () => Json(s.GameList()));
            app.MapGet(R + "gamelist/{user}/{token}", (string user, string token) => Json(s.GameList()));

            app.MapGet(R + "game/detail/{user}/{token}/{seriesId:int}/{stageId:int}/{id:int}", (string user, string token, int seriesId, int stageId, int id) =>
            {
                var c = s.Contest(id);
                if (s.Authorized(user, token) == null || c == null) return Json(Response(1));
                var content = Obj(("USERNAME", user), ("POOLID", c.Id), ("POOLNAME", c.Name), ("TYPENAME", c.Type), ("SPORTNAME", "Basketball"),
                    ("SERIESID", c.SeriesId), ("FORMAT_STARTDATE", c.Start), ("FORMAT_ENDDATE", c.End), ("COUNT_OPTIONS", 4), ("ENTRY_FEE", c.Fee),
                    ("BUDGET", c.Budget), ("RENTBUDGET", c.Budget.ToString(CultureInfo.InvariantCulture)), ("NUMPLAYERS", s.Entries.Count(e => e.Contest == c)),
                    ("POOLGAMEGROUPID", c.Id), ("GAMETYPE", "SALARYCAP"), ("TOTALSELECTIONS", 10), ("USEFREEBALANCE", false),
                    ("SERIESOPTION_ID", c.Id), ("SERIESSTAGE_ID", c.StageId), ("PRIZE_TEXT", c.Prize));
                var options = new JsonArray();
                var chose = new JsonArray();
                int n = 0;
                foreach (var pos in State.Positions)
                {
                    options.Add(Obj(("QUESTION_NAME", pos), ("QUESTIONID", c.QuestionId(pos)), ("CATEGORYID", State.CategoryId), ("COUNT", s.PlayersFor(c, pos).Count)));
                    chose.Add(Obj(("OPTION", pos), ("NUMBER", ++n), ("QUESTIONID", c.QuestionId(pos)), ("MAXSELECTIONS", State.Slots[pos])));
                }
                return Json(Response(0, ("gamesDetail", Obj(("Content", content), ("QuestionOptionList", options), ("ChoseList", chose)))));
            });

            app.MapGet(R + "game/listplayers/{user}/{token}/{questionId:int}/{categoryId:int}/{stageId:int}", (string user, string token, int questionId, int categoryId, int stageId) =>
            {
                var c = s.ContestOfQuestion(questionId);
                if (s.Authorized(user, token) == null || c == null) return Json(Response(1));
                string pos = c.PositionOf(questionId);
                var list = new JsonArray();
                foreach (var p in s.PlayersFor(c, pos))
                {
                    list.Add(Obj(("Player", Obj(("POS", pos), ("NAME", p.Name), ("PLAYERID", p.Id), ("SHIRTNUMBER", p.Shirt), ("SERIESQUESTIONID", questionId),
                        ("OPTIONID", questionId * 1000 + p.Id), ("MAXSELECTIONS", State.Slots[pos]), ("CATEGORYID", categoryId), ("TEAM", p.Team),
                        ("GAME", c.GameOf(p.Team)), ("SALARY", p.Salary.ToString("N0", CultureInfo.InvariantCulture)), ("SALARYSIMPLE", p.Salary),
                        ("IMAGES_PATH", "")))));
                }
                return Json(Response(0, ("playerlist", Obj(("players", list)))));
            });

            app.MapPost(R + "game/saveselection/{user}/{token}", async (string user, string token, HttpRequest req) =>
                Json(s.Save(s.Authorized(user, token), await Form(req), null)));

            app.MapPost(R + "game/modifyselection/{user}/{token}", async (string user, string token, HttpRequest req) =>
            {
                var f = await Form(req);
                var a = s.Authorized(user, token);
                int.TryParse(Field(f, "oldselectionid"), out var old);
                var entry = s.Entries.FirstOrDefault(e => e.Id == old && e.Owner == a);
                if (entry == null) return Json(Response(1));
                return Json(s.Save(a, f, entry));
            });

            app.MapGet(R + "account/games/{user}/{token}/{page:int}", (string user, string token, int page) =>
            {
                var a = s.Authorized(user, token);
                if (a == null) return Json(Response(1));
                var mine = s.Entries.Where(e => e.Owner == a).ToList();
                var (current, total, rows) = State.Page(mine, page, 5);
                var games = new JsonArray();
                foreach (var e in rows)
                {
                    games.Add(Obj(("NUMBER", mine.IndexOf(e) + 1), ("DATE", e.Date), ("COMMENT", e.Contest.Name), ("STATUS", "Open"), ("WINNINGS", 0),
                        ("ENTRYFEE", e.Contest.Fee), ("SERIESGROUPID", e.Contest.Id), ("SERIESID", e.Contest.SeriesId), ("SERIESSTAGEID", e.Contest.StageId),
                        ("DETAIL", ""), ("GAMEID", e.Id)));
                }
                return Json(Response(0, ("myGames", Obj(("currentpage", current), ("totalpages", total), ("Games", games)))));
            });

            app.MapGet(R + "account/games/{user}/{token}/detail/{gameId:int}", (string user, string token, int gameId) =>
            {
                var a = s.Authorized(user, token);
                var e = s.Entries.FirstOrDefault(o => o.Id == gameId && o.Owner == a);
                if (e == null) return Json(Response(1));
                var c = e.Contest;
                var questions = new JsonObject();
                foreach (var pos in State.Positions) questions[pos] = Obj(("questionId", c.QuestionId(pos)), ("questionNumSelection", State.Slots[pos]));
                var picks = new JsonArray();
                for (int i = 0; i < e.Picks.Count; i++)
                {
                    var (pos, p) = e.Picks[i];
                    picks.Add(Obj(("idx", i), ("question", pos), ("questionId", c.QuestionId(pos)), ("questionNumSelection", State.Slots[pos]),
                        ("questionoptionid", c.QuestionId(pos) * 1000 + p.Id), ("questionoptionidName", p.Name), ("questionoptionidcost", p.Salary)));
                }
                var teams = new JsonArray(c.Games.Select(g => (JsonNode)Obj(("home", g.Home), ("visit", g.Visit))).ToArray());
                // poolid, poolname, amount, prize, numplayers, then seriesid, seriesstageid,
                // seriesoptionid and selectionsid: the app reads those four by position (5 to 8).
                var game = Obj(("poolid", c.Id), ("poolname", c.Name), ("amount", c.Fee), ("prize", c.Prize), ("numplayers", s.Entries.Count(o => o.Contest == c)),
                    ("seriesid", c.SeriesId), ("seriesstageid", c.StageId), ("seriesoptionid", c.Id), ("selectionsid", e.Id),
                    ("sportname", "Basketball"), ("typename", c.Type), ("budget", c.Budget), ("finalbudget", c.Budget - e.Picks.Sum(x => x.Item2.Salary)),
                    ("TotalSelections", e.Picks.Count), ("STARTDATE", c.Start), ("ENDDATE", c.End), ("statusmsg", "Open"), ("COMMENT", c.Name),
                    ("STATUS", "Open"), ("WINNINGS", 0), ("ENTRYFEE", c.Fee), ("STATUS_URL", ""), ("TEAMS_IN_MATCH", teams),
                    ("QUESTIONS", questions), ("SELECTION_IN_MATCH", picks), ("categoryid", State.CategoryId));
                return Json(Response(0, ("myGames", Obj(("Games", new JsonArray(game))))));
            });

            app.MapGet(R + "account/transactions/{user}/{token}/{page:int}", (string user, string token, int page) =>
            {
                var a = s.Authorized(user, token);
                if (a == null) return Json(Response(1));
                var (current, total, rows) = State.Page(a.Transactions.AsEnumerable().Reverse().ToList(), page, 5);
                var list = new JsonArray(rows.Select(t => (JsonNode)Obj(("gameId", t.GameId), ("date", t.Date), ("comment", t.Comment), ("type", t.Type), ("amount", t.Amount))).ToArray());
                return Json(Response(0, ("transactions", Obj(("rowsperpage", 5), ("currentpage", current), ("totalpages", total), ("transacs", list)))));
            });

            app.MapGet(R + "Leaderboard{category}", (string category) =>
            {
                var ranked = s.Ranked(category);
                if (ranked == null) return Json(Response(1));
                var list = new JsonArray(ranked.Select((a, i) => (JsonNode)Obj(("rank", i + 1), ("username", a.Username), ("wins", a.Wins), ("earning", a.Earnings))).ToArray());
                return Json(Response(0, ("leaderboard", list)));
            });

            app.MapPost(R + "leaderboard/getuserdata", async (HttpRequest req) =>
            {
                var f = await Form(req);
                var ranked = s.Ranked("ByWins");
                var a = ranked.FirstOrDefault(o => o.Username == Field(f, "username"));
                if (a == null) return Json(Obj(("response", new JsonArray())));
                return Json(Obj(("response", new JsonArray(Obj(("username", a.Username), ("wins", a.Wins), ("rank", ranked.IndexOf(a) + 1), ("earning", a.Earnings))))));
            });

            app.MapGet(R + "contestants/{groupId:int}/{stageId:int}/{username}", (int groupId, int stageId, string username) =>
            {
                var list = new JsonArray();
                foreach (var e in s.Entries.Where(o => o.Contest.Id == groupId && o.Contest.StageId == stageId).OrderByDescending(o => o.Points).ThenBy(o => o.Owner.Username))
                {
                    list.Add(Obj(("seriesquestionid", e.Id), ("username", e.Owner.Username), ("points", e.Points)));
                }
                return Json(Response(0, ("contestants", list)));
            });

            app.MapGet(R + "view/{groupId:int}/{stageId:int}/{username}", (int groupId, int stageId, string username) =>
            {
                var e = s.Entries.FirstOrDefault(o => o.Contest.Id == groupId && o.Contest.StageId == stageId && o.Owner.Username == username);
                var list = new JsonArray();
                if (e != null)
                {
                    foreach (var (pos, p) in e.Picks)
                    {
                        list.Add(Obj(("userid", s.Accounts.IndexOf(e.Owner) + 1), ("seriesquestionid", e.Id), ("question", pos), ("points", p.Points),
                            ("stats", p.Points + " FP"), ("playerid", p.Id), ("optionname", p.Name), ("teamshort", s.TeamShort(p.Team)),
                            ("questionid", e.Contest.QuestionId(pos))));
                    }
                }
                return Json(Response(0, ("view", list)));
            });

            app.MapGet(R + "lplist", () =>
                Json(Response(0, ("lplist", new JsonArray(s.LoyaltyItems.Select(i => (JsonNode)Obj(("item", i.Item), ("description", i.Description), ("amount", i.Amount))).ToArray())))));

            app.MapPost(R + "redeemlp", async (HttpRequest req) =>
            {
                var f = await Form(req);
                var a = s.Authorized(Field(f, "username"), Field(f, "token"));
                var item = s.LoyaltyItems.FirstOrDefault(i => i.Item == Field(f, "item"));
                string message;
                if (a == null) message = "Please log in again.";
                else if (item == null) message = "Unknown item.";
                else if (a.LoyaltyPoints < item.Amount) message = "Insufficient loyalty points for " + item.Description + ".";
                else
                {
                    a.LoyaltyPoints -= item.Amount;
                    s.Redemptions.Add(a.Username + ": " + item.Item + " for " + Field(f, "fullname") + ", " + Field(f, "emailaddress") + ", " + Field(f, "phone") + ", " + Field(f, "date"));
                    message = "Your request for " + item.Description + " has been received. " + item.Amount.ToString("N0", CultureInfo.InvariantCulture) + " LP deducted.";
                }
                return Json(Obj(("response", a == null || item == null ? 1 : 0), ("message", message)));
            });

            // News feeds and images, on whatever host the app names (news.leaguegame.example).
            app.MapGet("/news.json", () => Json(Obj(("News", s.Seed["news"].DeepClone()))));
            app.MapGet("/baseline.json", () => Json(Obj(("Baseline", s.Seed["baseline"].DeepClone()))));
            app.MapGet("/rss.xml", () => Results.Text(s.Rss(), "application/rss+xml"));
            app.MapGet("/images/{name}", (string name) => Results.Bytes(BlankPng, "image/png"));
        }

        /// <summary>A blank 500 by 300 PNG: the placeholder for every news image.</summary>
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAfQAAAEsCAAAAAAQ0B4UAAAAqUlEQVR42u3BMQEAAADCoPVPbQ0PoAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAADgywBLOgAB9gr+lgAAAABJRU5ErkJggg==");
    }
}
