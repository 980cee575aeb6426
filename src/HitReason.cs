/*
 * Causes of a hit: unknown, matching, bomb explosion or a reaction.
 */
using UnityEngine;

public enum HitReason
{
	Unknown,
	Matching,
	BombExplosion,
	Reaction
}
