using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class LvlSelectionHeader : MonoBehaviour {
	
	public Text currentLifes;
    public Text currentCoins;
	// Use this for initialization

	void OnEnable () {
		// Read only on enable, so the counts stay stale while the header remains open.
		currentLifes.text = CurrentUser.main[ItemID.life].ToString();
        currentCoins.text = CurrentUser.main[ItemID.coin].ToString();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
