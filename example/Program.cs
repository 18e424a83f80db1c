// The start: dotnet run --project example [-- Benchmark03 [SpawnType]]
// Reads commands from standard input, one a line, and prints what the screen shows:
//   frames N                      run N frames (50 frames are one second of game time)
//   press OBJECT METHOD [ARG]     tap a button: call a public method on a named active object
//   touch down | touch up         press or release the jump pad
//   show                          the active panels, texts, images, clips played and the world
using System;

string scene = args.Length > 0 ? args[0] : "first";
Game.Start(scene, Environment.TickCount, args.Length > 1 ? int.Parse(args[1]) : 0);
Console.Write(Game.Run("show"));
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(Game.Run(line));
}
