// The start: a console host that does the engine's part. It builds the scenes, runs frames at 60 a second
// of game time and passes on the player's typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Game.Start(args.Length > 0 ? args[0] : null);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Game.Command(line);
		}
		return 0;
	}
}

public static class Game
{
	public const float FrameTime = 1f / 60f;

	/// <summary>Sets the screen and the data folder, registers the scene builder and loads scene 0.</summary>
	public static void Start(string dataPath)
	{
		Screen.width = 720;
		Screen.height = 1280;
		Screen.dpi = 320;
		if (dataPath != null)
		{
			Application.persistentDataPath = dataPath;
		}
		Host.sceneBuilder = Scenes.build;
		Host.LoadScene(0);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Host.quit; i++)
		{
			Host.Frame(FrameTime);
		}
	}

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		try
		{
			switch (words[0])
			{
			case "wait": Frames((int)Math.Round(number(words[1]) / FrameTime)); break;
			case "touch": touch(words.Skip(1).Select(number).ToArray()); break;
			case "key":
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Frames(1);
				break;
			case "tilt": Input.acceleration = new Vector3(number(words[1]), 0, -1); break;
			case "press": press(words[1], words.Length > 2 ? words[2] : null); break;
			case "seed": UnityEngine.Random.InitState(int.Parse(words[1])); break;
			case "show": Show.print(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("cannot read: " + line);
		}
	}

	/// <summary>A finger that begins at the first point, moves through the others a frame each and lifts at the last, then is off the screen for a frame.</summary>
	static void touch(float[] xy)
	{
		int points = xy.Length / 2;
		if (points == 0 || xy.Length % 2 != 0)
		{
			throw new FormatException();
		}
		Vector2 last = Vector2.zero;
		for (int i = 0; i <= points; i++)
		{
			int p = Math.Min(i, points - 1);
			Vector2 at = new Vector2(xy[2 * p], xy[2 * p + 1]);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == points ? TouchPhase.Ended
				: at == last ? TouchPhase.Stationary : TouchPhase.Moved;
			last = at;
			Input.touches = new[] { new Touch { position = at, phase = phase } };
			Input.mousePosition = at;
			Input.mouseDown = i == 0;
			Input.mouseHeld = i < points;
			Input.mouseUp = i == points;
			Input.guiEvents.Add(new UnityEngine.Event
			{
				type = i == 0 ? EventType.mouseDown : i == points ? EventType.mouseUp : EventType.mouseDrag,
				mousePosition = new Vector2(at.x, Screen.height - at.y)
			});
			Frames(1);
		}
		// The finger is off the screen before anything else happens.
		Frames(1);
	}

	/// <summary>A UI button or an animation event: calls the method on the scene's script of that name.</summary>
	static void press(string target, string argument)
	{
		string[] parts = target.Split('.');
		MonoBehaviour script = Host.allObjects.OrderBy(o => o.activeInHierarchy ? 0 : 1)
			.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == parts[0]);
		System.Reflection.MethodInfo method = script == null || parts.Length != 2 ? null : script.GetType().GetMethod(parts[1],
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		if (method == null)
		{
			Console.WriteLine("nothing to press: " + target);
			return;
		}
		if (argument == null && method.GetParameters().Any(p => !p.HasDefaultValue))
		{
			Console.WriteLine(target + " needs a value");
			return;
		}
		script.gameObject.SendMessage(parts[1], argument);
		Frames(1);
	}
}
