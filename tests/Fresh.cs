using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: the game's static fields and the engine stand-in go back to their start,
// the prefs go to a fresh file, and the host's scenes are registered again.
public abstract class Fresh : IDisposable
{
	static Dictionary<FieldInfo, object> start;
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "skeet-test-" + Guid.NewGuid() + ".txt");

	protected Fresh()
	{
		if (start == null)
		{
			start = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in Statics())
				start[f] = Copy(f.GetValue(null));
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		Back();
	}

	// The statics and the stand-in to their start, the host's scenes registered.
	static void Back()
	{
		foreach (KeyValuePair<FieldInfo, object> p in start)
			p.Key.SetValue(null, Copy(p.Value));
		Engine.Reset();
		Host.Scenes.RegisterAll();
	}

	static IEnumerable<FieldInfo> Statics()
	{
		foreach (Type t in typeof(Player).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					yield return f;
	}

	static object Copy(object value)
	{
		Array a = value as Array;
		if (a == null)
			return value;
		Array c = (Array)a.Clone();
		if (a.Rank == 1)
			for (int i = 0; i < c.Length; i++)
				c.SetValue(Copy(c.GetValue(i)), i);
		return c;
	}

	// Behind the registration, as Register.CallGame leaves it: no key is made or checked.
	protected static void BehindTheGate()
	{
		RegisterVars.Checked = true;
		RegisterVars.RegName = "Name";
		RegisterVars.ContinueDemo = false;
		RegisterVars.ResetScreenX = -1;
		RegisterVars.ResetScreenY = -1;
	}

	// Host commands, one a line, as typed on the host's input.
	protected static void Do(params string[] lines)
	{
		foreach (string l in lines)
			Host.Commands.Do(l, TextWriter.Null);
	}

	// An address on this machine whose server takes the connection and never answers.
	protected static string Silent()
	{
		silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		silent.Start(50);
		return "http://localhost:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + "/list";
	}
	static System.Net.Sockets.TcpListener silent;

	// What the host's screen command prints.
	protected static string Shown()
	{
		StringWriter w = new StringWriter();
		Host.Commands.Screen(w);
		return w.ToString();
	}

	// Restarts the program on the same prefs file, as a new run of the host would.
	protected static void Restart(int scene)
	{
		Back();
		Engine.Load(scene);
	}

	public virtual void Dispose()
	{
		silent?.Stop();
		Engine.Reset();
		File.Delete(prefsFile);
	}
}
