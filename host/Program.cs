using System;

// The start: `dotnet run --project host`, then one command a line (see README.md).
Console.OutputEncoding = System.Text.Encoding.UTF8;
var host = new GameHost();
Console.Write(host.Screen());
string line;
while (!host.HasQuit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length > 0) Console.Write(host.Run(line));
}
