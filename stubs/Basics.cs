// Stands in for the Unity engine (UnityEngine): its value types, statics and attributes, only the
// members that the game's scripts call, with Unity's documented behaviour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Here identity is the default of a struct with no components, so it carries no rotation
		/// data; Unity's identity is the quaternion (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
	}

	public static class Time
	{
		public static float time => (float)Host.time;
		public static float deltaTime => Host.step;
	}

	/// <summary>Kept in memory for the run; the host may load them from a file and save them to it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>Host side: one "key=value" a line; a value that reads as an int is an int. No file, no values.</summary>
		public static void LoadFile(string path)
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (split <= 0) continue;
				string value = line.Substring(split + 1);
				values[line.Substring(0, split)] = int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int i) ? i : (object)value;
			}
		}

		public static void SaveFile(string path)
		{
			var lines = new List<string>();
			foreach (var pair in values)
				lines.Add(pair.Key + "=" + (pair.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : pair.Value));
			File.WriteAllLines(path, lines);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene is built at once, inside this call; Unity completes a non-async scene load in
		/// the next frame.
		/// </summary>
		public static void LoadLevel(string name) { Host.Load(name); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.IEnumerator routine;
		internal double wakeAt;
		internal int wakeFrame;
		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public enum KeyCode { None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

	/// <summary>True only in the one frame to which the host fed the key or the click.</summary>
	public static class Input
	{
		internal static KeyCode key;
		internal static bool click;
		/// <summary>
		/// Changes only when the host feeds a click; Unity moves it with the pointer every frame.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;
		public static bool GetMouseButtonDown(int button) => button == 0 && click;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// Both arguments are dropped here; Unity's RangeAttribute keeps them in its min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
