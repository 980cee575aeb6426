using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>Starts, moves on and ends the play sessions.</summary>
	public class SessionAssistant : MonoBehaviourAssistant<SessionAssistant>
	{
		public bool IsLcCloseClick;
		public List<LevelRule> rules = new List<LevelRule>();

		/// <summary>Starts a session on LevelDesign.selected, on the Field page.</summary>
		public void StartSession()
		{
			SessionInfo.current = new SessionInfo();
			Random.InitState(Project.randomSeed);
			UIAssistant.main.ShowPage("Field");
		}

		/// <summary>Selects and starts that level, or shows the level list where there is none.</summary>
		public IEnumerator PlayLevelRoutine(int number)
		{
			LevelDesign design = LevelAssistant.main.GetDesign(number);
			if (design == null)
			{
				UIAssistant.main.ShowPage("LevelList");
				yield break;
			}
			LevelDesign.selected = design;
			StartSession();
		}

		public void Quit(string page)
		{
			SessionInfo.current = null;
			LevelAssistant.main.currentMode = GameMode.Normal;
			UIAssistant.main.ShowPage(page);
		}

		/// <summary>Ends the session as lost.</summary>
		public void CloseOutOfMoves()
		{
			Quit("YouLose");
		}
	}
}
