// Starts the game as Unity would: loads the "Loading" scene, runs the frames, and takes a player's
// input from typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public static class Program
{
	/// <summary>The player's saved progress (PlayerPrefs), in the working directory.</summary>
	const string savedProgress = "playerprefs.txt";

	public static void Main()
	{
		PlayerPrefs.LoadFile(savedProgress);
		Scenes.Register();
		Host.Load("Loading");
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Commands.Do(line, Console.Out);
			PlayerPrefs.SaveFile(savedProgress);
		}
	}
}

/// <summary>The player's commands; each runs the frames after it.</summary>
public static class Commands
{
	static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

	static GameObject Find(string name) => Host.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == name);

	public static void Do(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				if (float.TryParse(rest, NumberStyles.Float, invariant, out float seconds)) Host.Run(seconds);
				else output.WriteLine("wait takes seconds: " + rest);
				return;
			case "press":
				GameObject pressed = Find(rest);
				if (pressed == null) { output.WriteLine("no active object named " + rest); return; }
				Host.Click(Host.Center(pressed));
				break;
			case "click":
				string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, invariant, out float x) || !float.TryParse(xy[1], NumberStyles.Float, invariant, out float y))
				{ output.WriteLine("click takes X Y: " + rest); return; }
				Host.Click(new Vector2(x, y));
				break;
			case "key":
				if (!Enum.TryParse(rest, out KeyCode key) || key == KeyCode.None) { output.WriteLine("unknown key " + rest); return; }
				Host.Key(key);
				break;
			case "set":
				if (!Set(rest, output)) return;
				break;
			case "show":
				Show(rest, output);
				return;
			default:
				output.WriteLine("unknown command " + words[0]);
				return;
		}
		Host.Frame();
	}

	/// <summary>Moves a Slider or Dropdown to the value, or types the text into an InputField and ends the edit.</summary>
	static bool Set(string args, TextWriter output)
	{
		string[] parts = args.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		GameObject target = parts.Length > 0 ? Find(parts[0]) : null;
		Selectable control = target?.GetComponent<Selectable>();
		if (!(control is Slider || control is Dropdown || control is InputField)) { output.WriteLine("no active slider, dropdown or field named " + (parts.Length > 0 ? parts[0] : "")); return false; }
		if (!control.interactable) { output.WriteLine(parts[0] + " is not interactable"); return false; }
		string value = parts.Length > 1 ? parts[1].Trim() : "";
		if (control is InputField field)
		{
			field.text = value;
			Host.Guard(() => field.onEndEdit.Invoke(value));
			return true;
		}
		if (!float.TryParse(value, NumberStyles.Float, invariant, out float number)) { output.WriteLine("not a number: " + value); return false; }
		if (control is Slider slider) Host.Guard(() => slider.value = number);
		else Host.Guard(() => ((Dropdown)control).value = (int)number);
		return true;
	}

	static void Show(string name, TextWriter output)
	{
		GameObject root = name == "" ? null : Find(name);
		if (name != "" && root == null) { output.WriteLine("no active object named " + name); return; }
		foreach (GameObject go in Host.Objects().Where(o => o.activeInHierarchy))
		{
			int depth = 0, below = -1;
			for (Transform t = go.transform; t != null; t = t.parent, depth++)
				if (root != null && t == root.transform) below = depth;
			if (root != null && below < 0) continue;
			output.WriteLine(new string(' ', 2 * (root != null ? below : depth - 1)) + Describe(go));
		}
		output.WriteLine("page: " + UIAssistant.main?.GetCurrentPage()?.name);
		LevelDesign level = LevelDesign.selected;
		if (level == null) { output.WriteLine("level: none selected"); return; }
		output.WriteLine($"level: {level.number} moves {level.movesCount} colours {level.colorCount} field {level.fieldSize.x}x{level.fieldSize.y} slots {level.slots.Count} goals: "
			+ string.Join(", ", level.goals.Select(g => (g.goal as Component)?.name + "(" + string.Join(", ", g.parameters.Select(p => p.name + "=" + p.Float)) + ")")));
	}

	static string Describe(GameObject go)
	{
		string line = go.name;
		Vector2 size = Host.Size(go);
		if (size.x > 0 && size.y > 0) line += $" at {Host.Center(go)} size {size}";
		if (go.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
		if (go.GetComponent<Button>() is Button button) line += button.interactable ? " [on]" : " [off]";
		if (go.GetComponent<Slider>() is Slider slider) line += $" {slider.value}" + (slider.interactable ? " [on]" : " [off]");
		float alpha = go.GetComponent<Graphic>() is Graphic graphic ? graphic.color.a * graphic.canvasRenderer.GetAlpha() : 1;
		if (alpha < 1) line += $" alpha {alpha:0.##}";
		if (go.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) line += " (canvas off)";
		if (go.GetComponent<Image>()?.sprite is Sprite sprite) line += $" sprite {sprite.name}";
		Vector3 scale = go.transform.localScale;
		if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += $" scale {scale}";
		foreach (AudioSource source in go.GetComponents<AudioSource>().Where(s => s.isPlaying))
			line += $" playing {source.clip.name}" + (source.loop ? " (loop)" : "");
		return line;
	}
}
