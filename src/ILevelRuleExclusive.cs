/*
 * Reports whether an implementer is compatible with a given LevelRule.
 */
using UnityEngine;

public interface ILevelRuleExclusive 
{
	bool IsCompatibleWith(LevelRule rule);
}
