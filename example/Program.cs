// The program's start: the console host reads a player's lines from standard input.
new Host().Run(System.Console.In, System.Console.Out);
