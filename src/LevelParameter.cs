namespace Yurowm.GameCore
{
	/// <summary>A named value of a goal or a slot content.</summary>
	public class LevelParameter
	{
		public string name;
		public float Float;
		public int2 Coordinate;

		public LevelParameter(string name)
		{
			this.name = name;
		}
	}
}
