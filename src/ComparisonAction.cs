/*
 * Lists two comparison actions: deactivating something or locking a button.
 */
using UnityEngine;

public enum ComparisonAction
{ 
	Deactivate,
	LockButton
}
