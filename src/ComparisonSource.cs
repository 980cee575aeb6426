/*
 * Names three comparison sources: a plain number, a reference or an item.
 */
using UnityEngine;

public enum ComparisonSource
{ 
	Number,
	Reference,
	Item
}
