/*
 * Waits, then tries to open end-of-level pop-ups for a level, preferring the rate pop-up over the
 * share pop-up. checkPopUps only tries the pop-ups. checkLCPopUps also starts the next level when
 * neither pop-up opens. OnEnable runs checkPopUps after one second only while SessionAssistant's
 * IsLcCloseClick flag is set, and Start clears that flag.
 */
using UnityEngine;
using System.Collections;
using Yurowm.GameCore;

public class AllPopUpsHandler : MonoBehaviour {
	public static AllPopUpsHandler instance;
	int LevelNumber;
	// Use this for initialization
	void Awake () {
		instance = this;		
	}
	void Start () {
		SessionAssistant.main.IsLcCloseClick = false;
	}
	
	void OnEnable () {
		if(LevelDesign.selected != null && SessionAssistant.main.IsLcCloseClick)
		{
			StartCoroutine(checkPopUps(1.0f, LevelDesign.selected.number));
		}
	}
	
	
	public IEnumerator checkPopUps(float waitTime, int lvlNumber)
	{
		yield return new WaitForSeconds(waitTime);
		LevelNumber = lvlNumber;
		if (OpenRatePopUp())
		{ 
		}
		else if (OpenSharePopUp())
		{
		}
	}
	public IEnumerator checkLCPopUps(float waitTime, int lvlNumber)
	{
		yield return new WaitForSeconds(waitTime);
		LevelNumber = lvlNumber;
		if (OpenRatePopUp())
		{
			
		}
		else
		{
			if (OpenSharePopUp())
			{
				yield break;
			}
			// Starts the level after the selected one, e.g. 7 then 8, as a coroutine on
			// SessionAssistant, so it keeps running even if this object is disabled.
			SessionAssistant.main.StartCoroutine(SessionAssistant.main.PlayLevelRoutine(LevelDesign.selected.number + 1));

		}
	}
	
	
	bool OpenRatePopUp ()
	{
		return false;
	}
	
	
	bool OpenSharePopUp ()
	{
		return false;
	}
	
	void OnDisable () {
	}
}
