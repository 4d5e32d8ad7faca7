// The start: loads "MainMenu" and runs frames on the commands typed on standard input (see README).
using System;

Host host = new Host(Console.Out);
host.Start();
string line;
while ((line = Console.ReadLine()) != null && host.Run(line)) { }
