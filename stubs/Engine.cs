// Stands in for the Unity engine (UnityEngine): objects, components, the hierarchy and the
// MonoBehaviour lifecycle, as Unity documents them. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>False when null or destroyed.</summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		/// <summary>The object and its children leave the hierarchy; their behaviours get OnDisable and stop.</summary>
		public static void Destroy(Object obj)
		{
			// Destruction takes effect at once here, and a Transform is silently ignored; Unity
			// defers destruction until after the current Update loop and refuses to destroy a
			// Transform with an error.
			if (!obj) return;
			if (obj is GameObject go) Host.Destroy(go);
			else if (obj is Component c && !(c is Transform)) Host.Remove(c);
		}

		/// <summary>
		/// The copy's localPosition becomes zero here; Unity keeps the original's local position
		/// under the new parent.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
			=> Instantiate(original, Vector3.zero, Quaternion.identity, parent);

		/// <summary>A deep copy of the hierarchy; references to objects inside it point at the copies.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = Host.loading;
			Host.loading = true;
			GameObject copy;
			try
			{
				copy = Host.Copy(source, map);
				copy.transform.SetParent(parent);
				// The position is taken as local and the rotation is dropped; Unity places the
				// copy at the given world position and rotation.
				copy.transform.localPosition = position;
				foreach (Object o in map.Values)
					if (o is Component c) Host.Remap(c, map);
			}
			finally { Host.loading = wasLoading; }
			Host.Refresh(copy.transform);
			return (T)map[original];
		}

		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform in this stub; Unity gives a new GameObject a plain
			// Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Host.roots.Add(transform);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(transform);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>(true))
				if (!components.Any(c => r.type.IsInstanceOfType(c)))
					Add((Component)Activator.CreateInstance(r.type));
			T component = new T();
			Add(component);
			return component;
		}

		void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour b)
			{
				Host.behaviours.Add(b);
				b.Sync();
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		/// <summary>The object itself included, inactive objects left out.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform child in t.children) Collect(child, found);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		internal Component Clone() => (Component)MemberwiseClone();
		/// <summary>Gives a copy its own state where a shallow copy would share it.</summary>
		internal virtual void OnCopied() { }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// localPosition is left as it was, as with Unity's SetParent(parent, false); Unity's
		/// one-argument SetParent keeps the world position instead.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			if (parentTransform == newParent) return;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Host.roots.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Host.roots.Add(this);
			Host.Refresh(this);
		}
	}

	/// <summary>Every object's transform. anchoredPosition is localPosition's x and y.</summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector2 sizeDelta { get; set; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; (this as MonoBehaviour)?.Sync(); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, live, started;

		/// <summary>Finds a parameterless method by name, public or private, up the class chain.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = found;
		}

		internal void Call(string method) => Host.Guard(() => Find(GetType(), method)?.Invoke(this, null));

		/// <summary>Awake once when first active; OnEnable or OnDisable when activity or enabled change.</summary>
		internal void Sync()
		{
			if (Host.loading) return;
			if (!awoken && gameObject.activeInHierarchy && !destroyed) { awoken = true; Call("Awake"); }
			bool want = enabled && gameObject.activeInHierarchy && !destroyed;
			if (want && !live) { live = true; Call("OnEnable"); }
			else if (!want && live) { live = false; Call("OnDisable"); }
			if (!gameObject.activeInHierarchy || destroyed) StopAllCoroutines();
		}

		internal override void OnCopied() { awoken = live = started = false; }

		/// <summary>A pending Invoke survives deactivation.</summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

		/// <summary>Runs to the first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			Host.coroutines.Add(c);
			Host.Step(c);
			return c;
		}

		public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);
	}
}
