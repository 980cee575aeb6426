namespace Yurowm.GameCore
{
	public static class Project
	{
		public static int randomSeed;
	}
}
