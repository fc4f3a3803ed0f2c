// Starts PlayPowerNodos as Unity would: `dotnet run --project example [SCENE]`, then one command a line on standard input.
using System;

Scenes.Start(args.Length > 0 ? args[0] : "home");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!Player.Run(line)) Console.Error.WriteLine("commands: frames N, touch X Y, move X Y, release, click NAME, offline, online, show");
}
