using System.Collections.Generic;
using Yurowm.GameCore;

/// <summary>A level: its rule, goals, moves, colours, field and star scores.</summary>
public class LevelDesign
{
	public static LevelDesign selected;

	public int number;
	public LevelRule type;
	public string bonus;
	public string path;
	public List<LevelGoalInfo> goals = new List<LevelGoalInfo>();
	public int movesCount;
	public int colorCount;
	public int2 fieldSize;
	public List<SlotSettings> slots = new List<SlotSettings>();
	public int firstStarScore;
	public int secondStarScore;
	public int thirdStarScore;
}
