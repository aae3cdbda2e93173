// dotnet run --project host [-- --script FILE] [--prefs FILE]: the game as a console program, one command a line.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string script = null, prefs = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--script") script = args[++i];
				else if (args[i] == "--prefs") prefs = Path.GetFullPath(args[++i]);
			}
			TextReader input = script != null ? new StringReader(File.ReadAllText(script)) : Console.In;
			HostSession session = new HostSession(prefs);
			string line;
			while (!session.Quit && (line = input.ReadLine()) != null)
			{
				string answer = session.Do(line);
				if (script != null && answer.Length > 0) Console.WriteLine("> " + line.Trim());
				if (answer.Length > 0) Console.WriteLine(answer);
			}
			return 0;
		}
	}
}
