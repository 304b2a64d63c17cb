// The host's entry: builds the scene, then reads one command a line from standard input and
// prints what the screen shows (see README.md for the commands).
using System;

public static class Program
{
    public static void Main()
    {
        var host = new Host();
        Console.WriteLine("Ready. Type a command (show, tap, type, toggle, wait, back, rotate, focus, quit).");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            if (!host.Execute(line)) break;
        }
    }
}
