// The host's "show": the run's state, the player's data, the texts on screen (on canvases whose camera is on) and the active objects
// with a sprite or collider at their screen positions (pixels, origin at the bottom left, as touch takes them).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Show
{
	public static void print()
	{
		Console.Write(state());
	}

	static string f(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

	/// <summary>False when a camera above the object in the hierarchy is switched off: its canvas is not drawn.</summary>
	static bool drawn(GameObject o)
	{
		for (Transform t = o.transform; t != null; t = t.parent)
		{
			Camera c = t.GetComponent<Camera>();
			if (c != null && !c.enabled) return false;
		}
		return true;
	}

	public static string state()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene " + Host.scene + (Host.scene > 1 ? " | game " + GameManager.currentGameId + " | time " + f(GameManager.currentTime)
			+ " | difficulty " + GameManager.difficulty + (GameManager.tutorial ? " | tutorial open" : "") + (GameManager.paused ? " | paused" : "")
			+ (GameManager.end ? " | round over" : "") : "") + " | score " + GameManager.playerScore + " | lives " + GameManager.lives);
		PlayerData p = DataHandler.playerData;
		if (p != null)
		{
			s.AppendLine("player: best " + p.Highscore + ", chef hats " + p.Chefhat + ", games owned " + p.GameAvailability + ", upgrades " + p.GameUpgrade
				+ ", wins " + string.Join(" ", p.Win) + ", losses " + string.Join(" ", p.Lose) + ", xp " + string.Join(" ", p.Xp));
		}
		foreach (GameObject o in Host.allObjects.Where(o => o.activeInHierarchy && o.transform.lossyScale.x != 0 && o.transform.lossyScale.y != 0 && drawn(o)))
		{
			foreach (Text t in o.GetComponents<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
			{
				s.AppendLine("text " + o.name + ": " + t.text);
			}
			Image image = o.GetComponent<Image>();
			if (image != null && image.enabled && image.sprite != null)
			{
				s.AppendLine("image " + o.name + ": " + image.sprite.name);
			}
			TextMesh mesh = o.GetComponent<TextMesh>();
			if (mesh != null && !string.IsNullOrEmpty(mesh.text))
			{
				s.AppendLine("text " + o.name + ": " + mesh.text);
			}
		}
		Camera camera = Camera.main;
		if (camera == null)
		{
			return s.ToString();
		}
		foreach (GameObject o in Host.allObjects.Where(o => o.activeInHierarchy))
		{
			SpriteRenderer r = o.GetComponent<SpriteRenderer>();
			Collider2D c = o.GetComponents<Collider2D>().FirstOrDefault(x => x.enabled);
			if ((r == null || !r.enabled || r.color.a <= 0) && c == null)
			{
				continue;
			}
			Vector3 at = camera.WorldToScreenPoint(o.transform.position);
			s.Append("object " + o.name +  (r != null && r.enabled && r.color.a > 0 && r.sprite != null ? " [" + r.sprite.name + "]" : "") + " at " + f(at.x) + " " + f(at.y));
			if (c is BoxCollider2D)
			{
				Vector2 size = ((BoxCollider2D)c).size;
				Vector3 scale = o.transform.lossyScale;
				s.Append(", touch box " + f(Math.Abs(size.x * scale.x) * 100) + " x " + f(Math.Abs(size.y * scale.y) * 100));
			}
			s.AppendLine();
		}
		return s.ToString();
	}
}
