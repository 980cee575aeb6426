/*
 * Three reaction outcomes: Gravity, GravityAndRepeate and Complete.
 */
using UnityEngine;

public enum ReactionResult { 
	Gravity,
	GravityAndRepeate,
	Complete
}
