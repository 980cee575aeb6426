// Stands in for iTween, a third-party Unity tweening piece that no registry serves: the calls the
// scripts make, written from what they ask of it. A tween is a component on its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring }

	Vector3 from, to;
	float delay, time, elapsed;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Ends the tweens running on the target.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	/// <summary>The scale jumps to the given x and y, then after the delay eases back to where it was over the time.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		iTween tween = target.AddComponent<iTween>();
		tween.to = scale;
		tween.from = new Vector3(Read(args, "x", scale.x), Read(args, "y", scale.y), Read(args, "z", scale.z));
		tween.time = Read(args, "time", 1);
		tween.delay = Read(args, "delay", 0);
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		target.transform.localScale = tween.from;
	}

	static float Read(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		transform.localScale = from + (to - from) * Eased(t);
		if (t >= 1) Destroy(this);
	}

	/// <summary>spring: grows to the end by half the time, overshoots it a little, then settles on it.</summary>
	float Eased(float t)
	{
		if (ease != EaseType.spring) return t;
		return 1 - (float)(Math.Pow(1 - t, 2) * Math.Cos(Math.PI * t));
	}
}
