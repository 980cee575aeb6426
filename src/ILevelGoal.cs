namespace Yurowm.GameCore
{
	public interface ILevelGoal
	{
	}
}
