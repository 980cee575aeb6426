/*
 * Two setup callbacks for a slot, one also receiving the slot's content info.
 */
using UnityEngine;

public interface INeedToBeSetup  
{
    void OnSetupByContentInfo(Slot slot, SlotContent info);

	void OnSetup (Slot slot);
}
