using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>A goal prefab; the prefabs are told apart by name.</summary>
	public class LevelGoal : MonoBehaviour, ILevelGoal
	{
	}
}
