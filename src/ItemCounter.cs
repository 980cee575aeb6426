using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Yurowm.GameCore
{
	/// <summary>Shows the player's count of its item in its Text while enabled.</summary>
	public class ItemCounter : MonoBehaviour
	{
		static readonly List<ItemCounter> shown = new List<ItemCounter>();

		public ItemID item;
		public Text label;

		void OnEnable()
		{
			shown.Add(this);
			Refresh();
		}

		void OnDisable()
		{
			shown.Remove(this);
		}

		void Refresh()
		{
			label.text = CurrentUser.main[item].ToString();
		}

		/// <summary>Updates every enabled counter.</summary>
		public static void refresh()
		{
			foreach (ItemCounter counter in shown)
				counter.Refresh();
		}
	}
}
