// The start: `dotnet run --project host -- --data DIR`, then typed commands on standard input.
using System;

static class Program
{
	static int Main(string[] args)
	{
		int i = Array.IndexOf(args, "--data");
		if (i < 0 || i + 1 >= args.Length)
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- --data DIR");
			return 2;
		}
		var host = new GameHost();
		host.Start(args[i + 1]);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			if (!host.Execute(line)) break;
		}
		return 0;
	}
}
