/*
 * Item identifiers with fixed numbers grouped in ranges: 0-2, 10-14 and 100-102.
 */
using UnityEngine;

public enum ItemID
{
	coin = 0,
	life = 1,
	lifeslot = 2,

	extramoves = 10,
	paint = 11,
	surprise = 12,
	pearl = 13,
	spin = 14,
	glove = 100, 
	firework = 101,
	tornado = 102
}
