/*
 * Goal contract giving a DeepLevelDirection and an int from ChangeDeepIndex.
 */
using UnityEngine;

public interface IDeepLevelGoal
{
	DeepLevelDirection GetDirection();
	int ChangeDeepIndex();
}
