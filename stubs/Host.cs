// Stands in for the Unity engine's player loop: the host side that Unity itself would be. It
// builds scenes from registered builders, runs frames at a fixed step, feeds keys and clicks to
// the next frame, and calls Start, Update, Invoke and coroutines in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		public static double time { get; private set; }
		static int frame;
		internal static bool loading;
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static KeyCode pendingKey;
		static Vector2? pendingClick;

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		/// <summary>Destroys every object of the current scene and builds the named one.</summary>
		public static void Load(string scene)
		{
			foreach (Transform root in roots.ToList()) Destroy(root.gameObject);
			invokes.Clear();
			coroutines.Clear();
			loading = true;
			try { scenes[scene](); }
			finally { loading = false; }
			foreach (Transform root in roots.ToList()) Refresh(root);
		}

		public static void Key(KeyCode key) { pendingKey = key; }
		public static void Click(Vector2 position) { pendingClick = position; }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / step - 1e-4); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			time += step;
			frame++;
			Input.key = pendingKey;
			Input.click = pendingClick.HasValue;
			if (pendingClick.HasValue) Input.mousePosition = pendingClick.Value;
			pendingKey = KeyCode.None;
			pendingClick = null;
			StartNew();
			if (Input.click)
			{
				Button button = Hits(Input.mousePosition).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
				if (button != null && button.interactable) Guard(button.onClick.Invoke);
			}
			StartNew();
			foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.live && b.started))
				b.Call("Update");
			foreach (var due in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Remove(due) || due.owner.destroyed) continue;
				MethodInfo m = MonoBehaviour.Find(due.owner.GetType(), due.method);
				if (m == null) Debug.Log("Trying to Invoke method: " + due.owner.GetType().Name + "." + due.method + " couldn't be called.");
				else Guard(() => m.Invoke(due.owner, null));
			}
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && frame >= c.wakeFrame && time + 1e-6 >= c.wakeAt) Step(c);
			Input.key = KeyCode.None;
			Input.click = false;
		}

		/// <summary>Start before a behaviour's first Update, and before the click that the frame handles.</summary>
		static void StartNew()
		{
			foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.live && !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
		}

		/// <summary>WaitForSeconds waits that game time; any other value, null included, one frame.</summary>
		internal static void Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) { coroutines.Remove(c); return; }
			c.wakeFrame = frame + 1;
			c.wakeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
				Debug.Log(e.GetType().Name + ": " + e.Message);
			}
		}

		/// <summary>Brings the behaviours under t up to date with their activity, parents first.</summary>
		internal static void Refresh(Transform t)
		{
			foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Sync();
			foreach (Transform child in t.children.ToList()) Refresh(child);
		}

		internal static void Destroy(GameObject go)
		{
			foreach (Transform t in Subtree(go.transform).ToList())
				foreach (Component c in t.gameObject.components.ToList()) Remove(c);
			go.transform.SetParent(null);
			roots.Remove(go.transform);
			foreach (Transform t in Subtree(go.transform).ToList()) t.gameObject.destroyed = true;
		}

		internal static void Remove(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				b.Sync();
				behaviours.Remove(b);
				invokes.RemoveAll(i => i.owner == b);
			}
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			if (!source.activeSelf) copy.SetActive(false);
			var rect = (RectTransform)copy.transform;
			var from = (RectTransform)source.transform;
			rect.localPosition = from.localPosition;
			rect.localScale = from.localScale;
			rect.sizeDelta = from.sizeDelta;
			map[source] = copy;
			map[from] = rect;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				clone.OnCopied();
				copy.components.Add(clone);
				if (clone is MonoBehaviour b) behaviours.Add(b);
				map[c] = clone;
			}
			foreach (Transform child in from.children) Copy(child.gameObject, map).transform.SetParent(rect);
			return copy;
		}

		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						var fresh = (Object[])array.Clone();
						for (int i = 0; i < fresh.Length; i++)
							if (fresh[i] != null && map.TryGetValue(fresh[i], out Object e)) fresh[i] = e;
						f.SetValue(c, fresh);
					}
				}
		}

		static IEnumerable<Transform> Subtree(Transform t) => new[] { t }.Concat(t.children.SelectMany(Subtree));

		/// <summary>Every object of the scene, in hierarchy order, inactive ones too.</summary>
		public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Subtree).Select(t => t.gameObject);

		/// <summary>Centred on the sum of the anchoredPositions up the hierarchy, each scaled by its parents' localScale.</summary>
		public static Vector2 Center(GameObject go)
		{
			Transform t = go.transform;
			Vector2 position = ((RectTransform)t).anchoredPosition;
			for (Transform p = t.parent; p != null; p = p.parent)
			{
				position = new Vector2(position.x * p.localScale.x, position.y * p.localScale.y) + ((RectTransform)p).anchoredPosition;
			}
			return position;
		}

		public static Vector2 Size(GameObject go) => ((RectTransform)go.transform).sizeDelta;

		/// <summary>
		/// Every active Graphic with raycastTarget whose rect holds the position, frontmost first.
		/// A disabled nearest Canvas, or a CanvasGroup that doesn't block raycasts, hides it.
		/// </summary>
		internal static List<Graphic> Hits(Vector2 position)
		{
			return Objects().Reverse().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Graphic>())
				.Where(g => g.enabled && g.raycastTarget && Contains(g.gameObject, position) && Reachable(g.transform))
				.ToList();
		}

		static bool Contains(GameObject go, Vector2 position)
		{
			Vector2 size = Size(go), centre = Center(go);
			return size.x > 0 && size.y > 0 && Math.Abs(position.x - centre.x) <= size.x / 2 && Math.Abs(position.y - centre.y) <= size.y / 2;
		}

		static bool Reachable(Transform t)
		{
			bool canvasFound = false;
			for (; t != null; t = t.parent)
			{
				Canvas canvas = t.GetComponent<Canvas>();
				if (canvas != null && !canvasFound)
				{
					if (!canvas.enabled) return false;
					canvasFound = true;
				}
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts) return false;
			}
			return true;
		}
	}
}
