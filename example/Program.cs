using System;

// The start: opens the game at its menu, then reads the typed commands from standard input until
// the input ends or the game quits.
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
