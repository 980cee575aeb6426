using System.Collections.Generic;

namespace Yurowm.GameCore
{
	/// <summary>A goal of a level design: its prefab and its parameters.</summary>
	public class LevelGoalInfo
	{
		public ILevelGoal goal;
		public List<LevelParameter> parameters = new List<LevelParameter>();

		public LevelGoalInfo(ILevelGoal goal)
		{
			this.goal = goal;
		}
	}
}
