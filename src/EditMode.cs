/*
 * Eight named editor states, from board selection through editing modes to play.
 */
using UnityEngine;

public enum EditMode
{ 
	selectBoard,
	gridEditing,
	totalElementsCount,
	selectTargetBoard,
	targetsEditing,
	normalMode,
	movesOrTimeMode,
	playMode
}
