// Runs the player as a user would: typed commands in, printed lines out. Each Run is a fresh start
// of the player (its own copy of the game, loaded anew) on the same PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Phone : IDisposable
{
	sealed class GameCopy : AssemblyLoadContext
	{
		public GameCopy() : base(true) { }
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name is "Player" or "Game" or "Stubs" ? LoadFromAssemblyPath(path) : null;
		}
	}

	public readonly string Prefs = Path.GetTempFileName();
	/// <summary>Static fields set in each fresh game before the commands run: Preset["UnityEngine.Random.rng"] = a random source of the test's own.</summary>
	public readonly Dictionary<string, object> Preset = new Dictionary<string, object>();
	GameCopy game;

	/// <summary>Starts the player at the scene, types the commands and returns what it printed.</summary>
	public string Run(string commands, string scene = "Logo", params string[] paidItems)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
		game?.Unload();
		game = new GameCopy();
		Assembly player = game.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		foreach (string name in new[] { "Game", "Stubs" }) game.LoadFromAssemblyName(new AssemblyName(name));
		foreach (KeyValuePair<string, object> p in Preset) Field(p.Key.Substring(0, p.Key.LastIndexOf('.')), p.Key.Substring(p.Key.LastIndexOf('.') + 1)).SetValue(null, p.Value);
		foreach (string item in paidItems) Value("UnityEngine.AndroidJavaObject", "PaidItems").GetType().GetMethod("Add").Invoke(Value("UnityEngine.AndroidJavaObject", "PaidItems"), new object[] { item });
		StringWriter output = new StringWriter();
		player.GetType("Player").GetMethod("Run").Invoke(null, new object[] { new StringReader(commands), output, scene });
		return output.ToString();
	}

	/// <summary>A static field of the running game (GameVar.Mineral ...) or of a stand-in.</summary>
	public object Value(string type, string field) { return Field(type, field).GetValue(null); }

	FieldInfo Field(string type, string field)
	{
		foreach (Assembly a in game.Assemblies)
		{
			Type t = a.GetType(type);
			if (t != null) return t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		}
		throw new ArgumentException(type);
	}

	public void Dispose()
	{
		game?.Unload();
		File.Delete(Prefs);
	}
}
