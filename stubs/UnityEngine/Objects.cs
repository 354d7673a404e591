// Stand-in for the Unity engine: objects, components, the transform hierarchy, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object o)
		{
			if (o is GameObject) ((GameObject)o).destroy();
			else if (o is Component && !(o is Transform)) ((Component)o).gameObject.removeComponent((Component)o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = Cloner.clone(source, position, rotation);
			return original is Component ? (Object)copy.GetComponent(original.GetType()) : copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.activate(this);
			else if (was && !activeInHierarchy) Host.deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Host.added((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Calls the named method on every script of this object, as a message (collision, animation event).</summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Host.call((MonoBehaviour)c, method, value == null ? null : new object[] { value });
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		internal void removeComponent(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			Host.coroutines.RemoveAll(r => r.owner == c);
		}

		internal void destroy()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			Host.objects.Remove(this);
			Host.coroutines.RemoveAll(r => r.owner.gameObject == this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (value && this is MonoBehaviour && gameObject.activeInHierarchy) Host.enable((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(c);
			c.step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.routine == routine); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool endOfFrame;
		internal int frame;

		internal void step()
		{
			frame = Host.frame;
			if (!routine.MoveNext()) { Host.coroutines.Remove(this); return; }
			object y = routine.Current;
			resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
			endOfFrame = y is WaitForEndOfFrame;
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(div(v.x, s.x), div(v.y, s.y), div(v.z, s.z));
		}

		static float div(float a, float b) { return b == 0 ? a : a / b; }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta, anchorMin, anchorMax;
	}

	/// <summary>Copies an object with its children and components; references to the original's own parts point at the copy's.</summary>
	static class Cloner
	{
		internal static GameObject clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			bool building = Host.building;
			Host.building = true;
			GameObject copy = copyTree(source, null, map, pairs);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component[] p in pairs) copyFields(p[0], p[1], map);
			Host.building = building;
			if (!building) Host.awakeQueued();
			return copy;
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) { copy.transform.parent = parent; }
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = copy.AddComponent(c.GetType());
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in source.transform.children) copyTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, remap(f.GetValue(from), map));
			if (to is Renderer) ((Renderer)to).material = ((Renderer)from).material.copy();
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null && map.ContainsKey(o)) return map[o];
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(remap(n.GetValue(i), map), i);
				return n;
			}
			return value;
		}
	}
}
