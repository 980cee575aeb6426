/*
 * Mixing with a second chip runs as an enumerator, alongside an int mixing priority.
 */
using UnityEngine;
using System.Collections;

public interface IMixable 
{
	int GetMixingLogicPriority();

	IEnumerator Mixing(IChip secondChip);
}
