// Starts the named scene and plays the input, one line each (shared/HOST.md):
//   dotnet run --project example -- SCENE < actions.txt
using System;
using System.Collections.Generic;

string line;
List<string> lines = new List<string>();
while ((line = Console.ReadLine()) != null) lines.Add(line);
try
{
	new Host(args.Length > 0 ? args[0] : "Title").Run(lines.ToArray());
}
finally
{
	Host.StopServer();
}
