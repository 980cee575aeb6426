namespace Yurowm.GameCore
{
	/// <summary>The running session; current is null when none runs.</summary>
	public class SessionInfo
	{
		public static SessionInfo current;

		public ItemID selectedBoosterItemID;
	}
}
