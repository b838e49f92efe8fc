// The start: boots the game and reads one command a line from standard input until its end or
// until the game quits.
using System;
using Stubs;

static class Program
{
    static void Main()
    {
        Host.Boot();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Run(line);
        }
    }
}
