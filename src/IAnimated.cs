/*
 * Implementers enumerate their animation names through a non-generic IEnumerator.
 */
using UnityEngine;
using System.Collections;

public interface IAnimated
{
	IEnumerator GetAnimationNames();
}
