/*
 * Two directions, down and up, returned by IDeepLevelGoal.GetDirection.
 */
using UnityEngine;

public enum DeepLevelDirection
{ 
	Down,
	Up
}
