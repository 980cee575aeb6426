/*
 * Implementers enumerate the localization keys they need.
 */
using UnityEngine;
using System.Collections;

public interface ILocalized 
{
	IEnumerator RequriedLocalizationKeys ();
}
