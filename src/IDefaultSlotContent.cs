/*
 * Asks whether content may go in a new slot for a design and slot settings.
 */
using UnityEngine;

public interface IDefaultSlotContent 
{
	bool CanBeSetInNewSlot(LevelDesign design, SlotSettings slot);
}
