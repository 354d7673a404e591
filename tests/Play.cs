// Test helper: how a player who plays right plays each game, with the host's own commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Play
{
	static string n(float v) { return v.ToString(CultureInfo.InvariantCulture); }

	static IEnumerable<GameObject> live(string name) { return Host.allObjects.Where(o => o.activeInHierarchy && o.name == name); }

	/// <summary>Plays the current game's round right, until it ends or about limit seconds pass.</summary>
	public static void Win(Session s, float limit = 12)
	{
		for (int i = 0; i < limit * 20 && !GameManager.end; i++)
		{
			step(s);
		}
	}

	static void step(Session s)
	{
		switch (GameManager.currentGameId)
		{
		case 1: s.Do("touch 360 640"); break;
		case 2:
			float water = GameObject.Find("Water level").transform.position.y;
			bool inBand = water > GameObject.Find("Red line bottom").transform.position.y - 0.2f && water < GameObject.Find("Red line top").transform.position.y - 0.25f;
			s.Do(inBand ? "touch 360 640" : "wait 0.02");
			break;
		case 3:
			List<GameObject> wanted = Host.allObjects.Where(o => o.name.StartsWith("Wanted") && o.GetComponent<SpriteRenderer>().enabled).ToList();
			if (s.Find<GlobalScript3>().gameState != GameState.WAIT_FOR_INPUT || wanted.Count == 0) { s.Do("wait 0.05"); break; }
			foreach (GameObject spice in wanted) s.Do(Session.Touch(s.Screen(GameObject.Find(spice.name.Replace("Wanted", "Button")))));
			s.Do("wait 0.3");
			break;
		case 4:
			GameObject wrong = Host.allObjects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "WrongFood" && o.transform.position.y < 3 && o.GetComponent<Rigidbody2D>().velocity.x == 0);
			if (wrong == null) { s.Do("wait 0.05"); break; }
			Vector2 at = s.Screen(wrong);
			s.Do(Session.Touch(at, at + new Vector2(150, 0)));
			break;
		case 5:
			// Swipes the fruit straight down when the blender, coming from the left, is 1.5 units short of the middle.
			Transform blender = GameObject.Find("Blender").transform;
			float x = blender.position.x;
			s.Do("wait 0.0166");
			if (blender.position.x > x && Math.Abs(blender.position.x + 1.5f) < 0.05f && GameManager.instructionShown) s.Do("touch 360 940 360 840\nwait 1");
			break;
		case 6: s.Do("touch 200 600 400 600 200 600 400 600 200 600 400 600 200 600 400 600"); break;
		case 7:
			List<Vector2> scrub = new List<Vector2> { s.Screen(live("Sponge").First()) };
			foreach (GameObject dirt in live("Dirt(Clone)").Where(d => d.GetComponent<DirtScript7>().alpha > 0))
			{
				Vector2 p = s.Screen(dirt);
				for (int k = 0; k < 15; k++) scrub.AddRange(new[] { p, p + new Vector2(15, 0) });
			}
			s.Do(Session.Touch(scrub.ToArray()));
			break;
		case 8:
			string target = s.Find<BottleScript8>().targetValue.text.Split('-')[0];
			Shake(s, int.Parse(target) + (target.Contains("-") ? 1 : 0));
			s.Do("wait 2");
			break;
		case 9:
			GlobalScript9 rack = s.Find<GlobalScript9>();
			if (rack.food == null || rack.food[0] == null) { s.Do("wait 0.05"); break; }
			int slot = Enumerable.Range(0, rack.rackData.Length).FirstOrDefault(i => rack.rackData[i] % 3 != (i + 1) % 3);
			int food = rack.rackData[slot];
			int to = Enumerable.Range(0, rack.rackData.Length).First(t => (t + 1) % 3 == food % 3 && rack.rackData[t] % 3 != (t + 1) % 3);
			Vector2 there = Camera.main.WorldToScreenPoint(new Vector3((to % 3 - 1) * 2.16f, -4.05f + (to / 3) * 1.5f, 0));
			s.Do(Session.Touch(s.Screen(rack.food[food - 1].Obj), there, there));
			break;
		case 10:
			// Steers to the place farthest from the spices ahead, else over the pan.
			Transform ball = GameObject.Find("Ball").transform;
			float y = ball.position.y;
			List<float> ahead = live("Spice").Select(o => o.transform.position).Where(p => p.y < y + 0.9f && p.y > y - 2.5f).Select(p => p.x).ToList();
			float aim = Enumerable.Range(-19, 39).Select(k => k / 10f).Where(c => Math.Abs(c - ball.position.x) < 0.8f)
				.OrderByDescending(c => ahead.Select(x => Math.Min(Math.Abs(c - x), 1.2f)).DefaultIfEmpty(1.2f).Min() - Math.Abs(c) * 0.05f).First();
			s.Do("tilt " + n(Mathf.Clamp((aim - ball.position.x) * 2, -1, 1)) + "\nwait 0.05");
			break;
		case 11:
			float top = Host.allObjects.Where(o => o.name.EndsWith("(Clone)")).OrderBy(o => o.transform.position.y).Last().transform.position.x;
			s.Do("tilt " + (top > 0 ? "-0.5" : "0.5") + "\nwait 0.05");
			break;
		case 12: s.Do("tilt 1\nwait 0.2\ntilt -1\nwait 0.2"); break;
		case 13:
			if (s.Find<GlobalScript13>().GetType().GetField("gameState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(s.Find<GlobalScript13>()).ToString() != "PLAY") { s.Do("wait 0.1"); break; }
			foreach (string part in Wanted()) s.Do(Session.Touch(s.Screen(Button(part))));
			s.Do("wait 1.5");
			break;
		case 14:
			SpriteRenderer drink = s.Find<GlobalScript14>().beverageSprite;
			if (!drink.enabled || drink.sprite.name.Contains("full") || drink.transform.localScale.x < 1) { s.Do("wait 0.05"); break; }
			Vector2 glass = s.Screen(drink.gameObject);
			s.Do(Session.Touch(glass, glass + new Vector2(drink.sprite.name.StartsWith("Hot") ? -50 : 50, 0)));
			break;
		case 15:
			Vector2 centre = s.Screen(GameObject.Find("Wheel"));
			List<Vector2> turn = new List<Vector2> { s.Screen(GameObject.Find("Handle")) };
			for (int k = 1; k < 60; k++) turn.Add(centre + new Vector2(-Mathf.Sin(k * 0.4f), Mathf.Cos(k * 0.4f)) * 120);
			s.Do(Session.Touch(turn.ToArray()));
			break;
		case 16:
			GameObject scoop = Host.allObjects.Where(o => o.GetComponent<GelatoScript>() != null && !o.GetComponent<GelatoScript>().inCone).OrderBy(o => o.transform.position.y).FirstOrDefault();
			s.Do((scoop != null ? "tilt " + n(scoop.transform.position.x / 3.4375f) + "\n" : "") + "wait 0.05");
			break;
		}
	}

	/// <summary>Holds the bottle and shakes it the given number of times, then lets go.</summary>
	public static void Shake(Session s, int times)
	{
		List<Vector2> strokes = new List<Vector2> { new Vector2(360, 700) };
		for (int k = 0; k < times; k++) foreach (int dy in new[] { 60, 120, 170, 120, 50, 0 }) strokes.Add(new Vector2(360, 700 + dy));
		s.Do(Session.Touch(strokes.ToArray()));
	}

	/// <summary>Game 4's first food of that tag to fall below y = 3, waited for up to 10 seconds.</summary>
	public static GameObject FallingFood(Session s, string tag)
	{
		GameObject food = null;
		for (int i = 0; i < 200 && food == null; i++)
		{
			s.Do("wait 0.05");
			food = Host.allObjects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag && o.transform.position.y < 3);
		}
		return food;
	}

	/// <summary>The burger shown on the expectation scroll, bottom first.</summary>
	public static List<string> Wanted()
	{
		return Host.allObjects.Where(o => o.transform.parent != null && o.transform.parent.name == "Expectation scroll" && o.name.EndsWith("(Clone)"))
			.OrderBy(o => o.transform.localPosition.y).Select(o => o.name.Replace("(Clone)", "")).ToList();
	}

	public static GameObject Button(string part)
	{
		return Host.allObjects.First(o => o.name == part && o.transform.parent != null && o.transform.parent.name.StartsWith("Rect")).transform.parent.gameObject;
	}
}
