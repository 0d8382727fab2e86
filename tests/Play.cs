using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example as the program does: a new run fed command lines.
/// </summary>
static class Play
{
	public static Game Run(params string[] lines)
	{
		Game game = new Game(TextWriter.Null);
		foreach (string line in lines) game.Run(line);
		return game;
	}

	public static Game Race(params string[] lines)
	{
		return Run(new[] { "pref TotalLap 2", "pref CurrentLevel 1", "load Level1", "wait 6.1" }.Concat(lines).ToArray());
	}

	public static T Get<T>(this Game game, string name)
	{
		return game.Find(name).GetComponent<T>();
	}

	public static bool Shown(this Game game, string name)
	{
		return game.Find(name).activeSelf;
	}
}
