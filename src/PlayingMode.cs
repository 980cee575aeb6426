/*
 * Twelve play states, from waiting and matching through checks to win, lose and booster.
 */
using UnityEngine;

public enum PlayingMode {
	NA,
	Wait,
	Matching,
	Gravity,
	Reaction,
	TargetChecking,
	Shuffle,
	ResourceChecking,
	Bonus,
	YouWin,
	YouLose,
	Booster
}
