using System;
using System.IO;

/// <summary>
/// Starts the game at its first scene and plays the commands read from standard input.
/// Options: --mobile (touch platform), --data DIR (the save folder).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Path.GetTempPath(), "shooter-save");
		bool mobile = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--mobile") mobile = true;
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
		}
		Directory.CreateDirectory(data);

		Host host = new Host(data, mobile, Console.WriteLine);
		string line;
		while (host.Running && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			host.Run(line);
		}
	}
}
