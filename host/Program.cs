using System;
using System.IO;

namespace Host
{
	static class Program
	{
		/// <summary>
		/// Starts the game at scene 0 and plays the commands of the file named as the argument, or of
		/// standard input.
		/// </summary>
		static void Main(string[] args)
		{
			Game.Start();
			using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
				Game.Run(input);
		}
	}
}
