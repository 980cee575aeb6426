using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yurowm.GameCore;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the Game scene that example/ builds and drives it by the player's commands.</summary>
static class Play
{
	static Play() { Scenes.Register(); }

	/// <summary>A new player (or the saved progress given) on a freshly loaded Game scene.</summary>
	public static void Game(params (string key, object value)[] saved)
	{
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in saved)
			if (value is string text) PlayerPrefs.SetString(key, text);
			else PlayerPrefs.SetInt(key, (int)value);
		LevelDesign.selected = null;
		SessionInfo.current = null;
		UserLevelEditor.ElementsCount = new int[6];
		UserLevelEditor.blockerSelectedCounts = new int[5];
		Host.Load("Game");
		Host.Frame();
	}

	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string command in commands) Commands.Do(command, output);
		return output.ToString();
	}

	public static GameObject Find(string name) => Host.Objects().First(o => o.activeInHierarchy && o.name == name);
	public static GameObject Any(string name) => Host.Objects().First(o => o.name == name);
	public static bool Shown(string name) => Host.Objects().Any(o => o.activeInHierarchy && o.name == name);
	public static string Text(string name) => Find(name).GetComponent<Text>().text;
	public static string Page => UIAssistant.main.GetCurrentPage().name;
	public static UserLevelEditor Editor => UserLevelEditor.Instance;
}
