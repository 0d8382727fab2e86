using System;
using System.IO;

/// <summary>
/// The start: reads one command a line from the file named as the argument, or from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0 && !File.Exists(args[0]))
		{
			Console.WriteLine("no such file: " + args[0]);
			return 1;
		}
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		Game game = new Game(Console.Out);
		string line;
		while (game.Running && (line = input.ReadLine()) != null)
		{
			if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line);
			game.Run(line);
		}
		return 0;
	}
}
