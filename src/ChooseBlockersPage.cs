/*
 * Counts blocker picks in the level editor: each press adds one to the shared count at that index
 * and shows the new total on that button.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class ChooseBlockersPage : MonoBehaviour
{
	[SerializeField]
	private Button[] blockers;
	void Start ()
	{
	}

	void HideMe ()
	{
		gameObject.SetActive (false);
	}
	
	public void SelecBlocker (int val)
	{
			UserLevelEditor.blockerSelectedCounts [val]++;
			blockers [val].GetComponentInChildren <Text> ().text = UserLevelEditor.blockerSelectedCounts [val] + string.Empty;
	}

	public void Next ()
	{
		HideMe ();
	}
	
	void Update ()
	{
		
	}
}
