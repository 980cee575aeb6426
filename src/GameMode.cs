/*
 * Two game modes: normal play and the user level editor.
 */
using UnityEngine;

public enum GameMode
{ 
	Normal,
	UserEditor
}
