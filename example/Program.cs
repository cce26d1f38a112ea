using System;
using System.Linq;

/// <summary>
/// Starts the game in the "start" scene and plays the commands read from standard input, one a line,
/// printing the state after each. With --android the player runs as Android.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var host = new Host(args.Contains("--android"));
        Console.WriteLine(host.State());
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Command(line));
        }
    }
}
