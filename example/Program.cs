// The program's start: `dotnet run --project example [-- --android] [--debug]` builds the scene,
// prints the board after the first frame, then runs one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Build(args.Contains("--android"), args.Contains("--debug"));
Scene.Frames(1);
Scene.Print(Console.Out);
for (string line; (line = Console.ReadLine()) != null; )
{
	if (Scene.Run(line))
	{
		Scene.Print(Console.Out);
	}
	else
	{
		Console.WriteLine("skipped, not a command: " + line);
	}
}
