using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>
	/// The scene's pages, known by name. One page is current; a frozen page keeps its visibility
	/// until it is unfrozen.
	/// </summary>
	public class UIAssistant : MonoBehaviourAssistant<UIAssistant>
	{
		public List<GameObject> pages = new List<GameObject>();
		GameObject currentPage;
		GameObject previousPage;
		readonly List<string> frozen = new List<string>();

		protected override void Awake()
		{
			base.Awake();
			ShowPage(pages[0].name);
		}

		public GameObject GetCurrentPage()
		{
			return currentPage;
		}

		public void ShowPage(string name)
		{
			GameObject page = pages.Find(p => p.name == name);
			if (page != currentPage)
				previousPage = currentPage;
			currentPage = page;
			foreach (GameObject p in pages)
				if (!frozen.Contains(p.name))
					p.SetActive(p == page);
		}

		public void ShowPreviousPage()
		{
			ShowPage(previousPage.name);
		}

		/// <summary>Shows or hides that page over the current one.</summary>
		public void SetPanelVisible(string name, bool visible)
		{
			if (!frozen.Contains(name))
				pages.Find(p => p.name == name).SetActive(visible);
		}

		public void FreezPanel(string name, bool freez)
		{
			frozen.Remove(name);
			if (freez)
				frozen.Add(name);
		}
	}
}
