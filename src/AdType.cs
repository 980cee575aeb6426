/*
 * Bit flags for ad kinds, so Regular and Rewarded can be combined.
 */
using UnityEngine;
using System;

[Flags]
public enum AdType
{
	Regular = 1 << 0,
	Rewarded = 1 << 1,
}
