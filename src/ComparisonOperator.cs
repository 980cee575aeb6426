/*
 * Five relational operators: less, greater, equal, and their inclusive forms.
 */
using UnityEngine;

public enum ComparisonOperator 
{
	Less,
	Greater,
	Equal,
	EqualLess,
	EqualGreater
}
