/*
 * Five level target kinds: collect, score, treasure, blockers and find-bear.
 */
using UnityEngine;

public enum TargetType {
	collectTarget,
	scoreTarget,
	treasureTarget,
	blockersTarget,
	findBearTarget
}
