/*
 * Six real colors numbered 0 to 5, then special values from 100, with Universal at 102.
 */
using UnityEngine;

public enum ItemColor {
	Red,
	Green,
	Blue,
	Yellow,
	Purple, 
	Orange,

	Unknown = 100,
	Uncolored = 101,
	Universal
}
