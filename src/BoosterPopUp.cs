/*
 * Fills the booster purchase pop-up for the booster picked in SessionInfo and sells three of it
 * for coins.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class BoosterPopUp : MonoBehaviour {
	
	public Sprite[] boosters;
	public GameObject boosterIcon;
	public Text Desc;
	public int BoosterCost;
	
	/// <summary>
	/// The boosters array must hold the tornado, glove and firework sprites at indexes 0, 1 and 2;
	/// any other item leaves icon and text unchanged.
	/// </summary>
	void OnEnable(){
		
		switch (SessionInfo.current.selectedBoosterItemID) {
		case ItemID.tornado:
			boosterIcon.GetComponent<Image>().sprite = boosters[0];
			Desc.text =  "Shuffle the board";
			break;
		case ItemID.glove:
			boosterIcon.GetComponent<Image>().sprite = boosters[1];
			Desc.text = "Removes One Pastry From Board";
			break;
		case ItemID.firework:
			boosterIcon.GetComponent<Image>().sprite = boosters[2];
			Desc.text = "Removes All pastries of one color";
			break;
		default:
			break;
		}	
		
	}
	
	public void buyBooster(){
		// A negative cost is refused; e.g. with 100 coins and cost 30, the user ends with 70 coins
		// and three more boosters.
		if(BoosterCost >= 0 && CurrentUser.main[ItemID.coin] >= BoosterCost)
		{
			CurrentUser.main[ItemID.coin] -= BoosterCost;
			CurrentUser.main[SessionInfo.current.selectedBoosterItemID] +=3;			
			UIAssistant.main.ShowPage("Field");
			ItemCounter.refresh();
		}
		else
		{
		}
	}
}
