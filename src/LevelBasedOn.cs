/*
 * Two level bases: moves or time.
 */
using UnityEngine;

public enum LevelBasedOn
{ 
	moves,
	time
}
