using System;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Plays the engine's part: loads the first scene, runs a frame, then runs each command read
	/// from standard input (echoed as "> line") until the input ends or the program has quit.
	/// </summary>
	public static class Program
	{
		public static int Main()
		{
			Scenes.RegisterAll();
			Engine.Load(0);
			Engine.Frame();
			string line;
			while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				Commands.Do(line, Console.Out);
			}
			if (Engine.HasQuit) Console.WriteLine("(quit)");
			return 0;
		}
	}
}
