// Stand-in for the Unity engine: camera, renderers, sprites, materials, animation, audio, particles,
// world text and the engine's Social front. They keep their state so a reader can see it; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>Orthographic: screen pixels map to world units around the camera's position.</summary>
	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 6.4f;

		public static Camera main
		{
			get { return Host.allObjects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		internal bool sees(Vector3 center, Vector2 size)
		{
			Vector3 s = WorldToScreenPoint(center);
			float w = size.x / unitsPerPixel / 2, h = size.y / unitsPerPixel / 2;
			return s.x + w > 0 && s.x - w < Screen.width && s.y + h > 0 && s.y - h < Screen.height;
		}
	}

	public class Sprite : Object
	{
		/// <summary>Size in world units at scale 1 (100 pixels a unit).</summary>
		public Vector2 size = Vector2.one;
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
		internal Material copy() { return new Material { offsets = new Dictionary<string, Vector2>(offsets) }; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		/// <summary>The drawn box in world units at scale 1, for the camera's visibility test.</summary>
		public Vector2 size = Vector2.one;
		Material ownMaterial;
		bool visible;

		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }

		/// <summary>Sends OnBecameVisible/OnBecameInvisible when a renderer's box enters or leaves the main camera's view.</summary>
		internal static void checkVisibility()
		{
			Camera camera = Camera.main;
			if (camera == null) return;
			foreach (GameObject o in Host.allObjects.Where(o => o.activeInHierarchy))
				foreach (Renderer r in o.GetComponents<Renderer>().Where(r => r.enabled))
				{
					Vector3 s = r.transform.lossyScale;
					bool now = camera.sees(r.transform.position, new Vector2(r.size.x * Math.Abs(s.x), r.size.y * Math.Abs(s.y)));
					if (now == r.visible) continue;
					r.visible = now;
					o.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Triggers and bools share one parameter table; the state is the one the host set.</summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public string state = "";
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public int emitted;
		public void Play() { isPlaying = true; }
		public void Emit(int count) { emitted += count; }
	}

	/// <summary>The engine's front for the active social platform (set by the platform's Activate).</summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
