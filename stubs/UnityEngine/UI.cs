// Stand-in for the Unity engine's UI and event system objects: they keep their state so it can be read back.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 30;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		/// <summary>Sizes the image's rect to its sprite's own pixel size.</summary>
		public void SetNativeSize() { if (sprite != null && transform is RectTransform) ((RectTransform)transform).sizeDelta = sprite.size * 100; }
	}

	public class CanvasScaler : Behaviour { public float scaleFactor = 1; }
	public class CanvasGroup : Component { public float alpha = 1; }
	public class GraphicRaycaster : Behaviour { }
	public class ScrollRect : Behaviour { public Vector2 velocity; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { public int pixelDragThreshold = 5; }
}
