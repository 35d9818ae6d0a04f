// The start: plays the scripts on the stand-in engine of stubs/, from commands read one a line on
// standard input (see README.md), until input ends or the game quits.
using System;

var game = new Game();
string line;
while (!game.Quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        game.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
