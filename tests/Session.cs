// Test helper: a fresh start of the game in this process, driven through the host's own commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Session : IDisposable
{
	public string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	static Dictionary<FieldInfo, object> initial;

	/// <summary>Puts every static of the game, the stand-ins and the host back as a new process has it.</summary>
	static void resetStatics()
	{
		bool first = initial == null;
		if (first) initial = new Dictionary<FieldInfo, object>();
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly, typeof(Game).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.Name.Contains("<") && !t.IsGenericTypeDefinition && !t.IsEnum))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
				{
					if (first) { initial[f] = f.GetValue(null); continue; }
					object v = initial[f];
					// Collections that started empty are the game's own state: they start empty again.
					if ((v is IList && !(v is Array) || v is IDictionary || v is IEnumerable && v.GetType().Name.StartsWith("HashSet")) && !((IEnumerable)v).GetEnumerator().MoveNext())
						v = Activator.CreateInstance(v.GetType());
					// So do the stand-ins' own state holders.
					else if (v != null && v.GetType().IsClass && a == v.GetType().Assembly && v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
						v = Activator.CreateInstance(v.GetType(), true);
					f.SetValue(null, v);
				}
	}

	/// <summary>A new start; with again, the start of a player who played in that data folder before.</summary>
	public Session(Action<string> prepare = null, string again = null)
	{
		resetStatics();
		folder = again ?? folder;
		Directory.CreateDirectory(folder);
		if (prepare != null) prepare(folder);
		UnityEngine.Random.InitState(seed);
		Game.Start(folder);
	}

	public static int seed = int.Parse(Environment.GetEnvironmentVariable("TEST_SEED") ?? "1");

	/// <summary>Runs the commands, one a line, and returns what the game printed meanwhile.</summary>
	public string Do(string commands)
	{
		int from = Host.log.Count;
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in commands.Split('\n')) Game.Command(line.Trim());
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public T Find<T>() where T : Component
	{
		return Host.allObjects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	/// <summary>Plays until the menu shows, then starts a run that can only pick game id.</summary>
	public void StartGame(int id, int level = 0, bool firstPlay = false)
	{
		Do("wait 4");
		PlayerData data = DataHandler.playerData;
		data.GameAvailability = new string('0', 16).Remove(id - 1, 1).Insert(id - 1, "1");
		data.GameUpgrade = new string('0', 16).Remove(id - 1, 1).Insert(id - 1, "" + level);
		if (!firstPlay) data.Win[id - 1] = 1;
		Do("press MainMenuScript.playPressed\nwait 0.6");
		Assert.Equal(1 + id, Host.scene);
		if (!firstPlay) Do("wait 1");
	}

	public Vector2 Screen(GameObject o) { return Camera.main.WorldToScreenPoint(o.transform.position); }

	public static string Touch(params Vector2[] points)
	{
		return "touch " + string.Join(" ", points.Select(p => ((int)Math.Round(p.x)) + " " + ((int)Math.Round(p.y))));
	}

	public void Dispose()
	{
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}
