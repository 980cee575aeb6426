/*
 * Star ranks from None through First, Second and Third.
 */
using UnityEngine;

public enum StarType { 
	None,
	First,
	Second,
	Third
}
