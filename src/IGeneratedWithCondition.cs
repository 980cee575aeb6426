/*
 * Extends IGenerated with a boolean GenerationCondition check.
 */
using UnityEngine;

public interface IGeneratedWithCondition : IGenerated
{
	bool GenerationCondition();
}
