using System.Collections.Generic;

namespace Yurowm.GameCore
{
	/// <summary>The built-in levels and the levels made in the editor.</summary>
	public class LevelAssistant : MonoBehaviourAssistant<LevelAssistant>
	{
		public List<LevelDesign> designs = new List<LevelDesign>();
		public List<LevelDesign> UserDesigns = new List<LevelDesign>();
		public GameMode currentMode = GameMode.Normal;

		protected override void Awake()
		{
			base.Awake();
			UpdateNumbers();
		}

		/// <summary>Numbers each list from 1, in order.</summary>
		public void UpdateNumbers()
		{
			for (int i = 0; i < designs.Count; i++)
				designs[i].number = i + 1;
			for (int i = 0; i < UserDesigns.Count; i++)
				UserDesigns[i].number = i + 1;
		}

		/// <summary>The design of that number among the user levels in UserEditor mode, else among the built-in ones; null where none.</summary>
		public LevelDesign GetDesign(int number)
		{
			List<LevelDesign> list = currentMode == GameMode.UserEditor ? UserDesigns : designs;
			return list.Find(design => design.number == number);
		}

		public static void SelectDesign(int number)
		{
			LevelDesign.selected = main.GetDesign(number);
		}
	}
}
