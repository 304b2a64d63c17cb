// Starts the game server stand-in on 127.0.0.1, port LEAGUE_SERVER_PORT (default 5080).
var port = int.TryParse(Environment.GetEnvironmentVariable("LEAGUE_SERVER_PORT"), out var p) ? p : 5080;
var app = LeagueServer.Server.Start(port);
Console.WriteLine("League server stand-in listening on " + string.Join(", ", app.Urls));
app.WaitForShutdown();
