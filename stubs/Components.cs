// Stands in for the Unity engine (UnityEngine): the built-in components and assets that the
// scripts use. Nothing is drawn or heard; each remembers what it was asked to do.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A placeholder for art: a name and nothing to draw.</summary>
	public sealed class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
	}

	/// <summary>A disabled Canvas hides its objects from raycasts.</summary>
	public sealed class Canvas : Behaviour { }

	/// <summary>blocksRaycasts false hides its objects from raycasts.</summary>
	public sealed class CanvasGroup : Component
	{
		public bool blocksRaycasts { get; set; } = true;
	}

	/// <summary>The rendered alpha of a Graphic, which CrossFadeAlpha fades over time.</summary>
	public sealed class CanvasRenderer
	{
		float from = 1, to = 1, duration;
		double start;

		public float GetAlpha()
		{
			if (duration <= 0) return to;
			float t = Mathf.Clamp((float)((Host.time - start) / duration), 0f, 1f);
			return from + (to - from) * t;
		}

		public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }

		internal void Fade(float alpha, float seconds)
		{
			from = GetAlpha();
			to = alpha;
			duration = seconds;
			start = Host.time;
		}
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>How long a clip plays, in seconds.</summary>
		public float length = 1;
		double playedAt = double.MinValue;
		public bool isPlaying => Host.time < playedAt + length;
		public bool Play() { playedAt = Host.time; return true; }
	}

	/// <summary>Alive for its duration after its object is enabled.</summary>
	public sealed class ParticleSystem : MonoBehaviour
	{
		public float duration = 1;
		double startedAt = double.MinValue;
		void OnEnable() { startedAt = Host.time; }

		public bool IsAlive(bool withChildren = true)
		{
			if (Host.time < startedAt + duration) return true;
			if (!withChildren) return false;
			foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
				if (child != this && child.IsAlive(false)) return true;
			return false;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip it was asked to play, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { isPlaying = clip != null; played.Add(clip); }
		public void PlayOneShot(AudioClip shot) { played.Add(shot); }
	}
}
