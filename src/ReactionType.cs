/*
 * Flags for reaction kinds; Move is 1 and Match is 2, so both together are 3.
 */
using UnityEngine;
using System;

[Flags]
public enum ReactionType
{ 
	Move = 1,
	Match = 2
}
