// The start: the host's part only. It launches the app on the stand-in device and hands it the user's commands, one a line
// from standard input (the README's command list), printing what each shows; it ends with the input.
using System;
using System.IO;
using AndroidHost;

namespace Start
{
	static class Program
	{
		static void Main(string[] args)
		{
			// The app's data is kept between runs, in a folder under the home one unless the first argument names another.
			if (args.Length > 0) Device.DataDir = Path.GetFullPath(args[0]);
			Device.Launch(typeof(TheChronicle.MainApplication).Assembly);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				Console.WriteLine("> " + line);
				try { Console.Write(Commands.Run(line)); }
				catch (ArgumentException e) { Console.WriteLine("error: " + e.Message); }
				catch (Exception e) { Console.WriteLine("error: " + e); }
			}
		}
	}
}
