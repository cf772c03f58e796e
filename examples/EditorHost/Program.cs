// The example host: does the native host's part (allocates the native objects through stubs/Engine)
// and runs one job's Module1 entry point per run, with the arguments given, printing what came back.
using System;

internal static partial class Program
{
	private static int Main(string[] args)
	{
		string command = (args.Length > 0) ? args[0] : "help";
		string[] rest = (args.Length > 0) ? args[1..] : new string[0];
		switch (command)
		{
			// One case per job; each job's commands live in their own file beside this one.
			default:
				Console.WriteLine("usage: EditorHost <command> [arguments]");
				return (command == "help") ? 0 : 2;
		}
	}
}
