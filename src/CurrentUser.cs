using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>The player's saved progress, kept in PlayerPrefs.</summary>
	public class CurrentUser
	{
		public static readonly CurrentUser main = new CurrentUser();

		/// <summary>The level the player has reached; 1 for a new player.</summary>
		public int level
		{
			get { return PlayerPrefs.GetInt("level", 1); }
		}

		public int this[ItemID item]
		{
			get { return PlayerPrefs.GetInt("item_" + item, 0); }
			set { PlayerPrefs.SetInt("item_" + item, value); }
		}

		/// <summary>The best score saved for that level, 0 where none.</summary>
		public int GetScore(int level)
		{
			return PlayerPrefs.GetInt("score_" + level, 0);
		}
	}
}
