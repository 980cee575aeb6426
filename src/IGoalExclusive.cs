/*
 * Reports whether an implementer works with a given ILevelGoal.
 */
using UnityEngine;

public interface IGoalExclusive {

	bool IsCompatibleWithGoal (Yurowm.GameCore.ILevelGoal mode);
}
