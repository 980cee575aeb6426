/*
 * Shows the level-complete stars for the selected level. OnEnable resets the field camera, hides
 * all three stars and calls Resresh, which counts the stars earned from the saved score. Unearned
 * stars appear at once, faded to low alpha. Earned ones are revealed one by one through delayed
 * Invoke calls, and each also enables its first child as an effect. OnDisable cancels those
 * pending calls so no star appears after the page closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class LevelCompleteHandler : MonoBehaviour {
	
	public GameObject star1, star2, star3;
	int level;
	public GameObject fieldCameara;
	public GameObject particleCamera;
	
	void OnEnable () {
		fieldCameara.transform.localPosition = new Vector3 (0, 0, -10);
		fieldCameara.GetComponent<Camera> ().orthographicSize = 4.6f;
		level = LevelDesign.selected.number;
		star1.SetActive (false);
		star2.SetActive (false);
		star3.SetActive (false);
		
		Resresh ();
	}
	
	void OnDisable ()
	{
		CancelInvoke ("showStar1");
		CancelInvoke ("showStar2");
		CancelInvoke ("showStar3");
		
		CancelInvoke ("showStarEffect1");
		CancelInvoke ("showStarEffect2");
		CancelInvoke ("showStarEffect3");
	}
	
	public void Resresh ()
	{
		// Earned stars appear half a second apart, star1 first; e.g. with two stars, star1 shows
		// at 0.5 s and star2 at 1.0 s while star3 stays faded.
		switch (HowManyStars ()) {
		case 0:
			star1.SetActive (true);
			star2.SetActive (true);
			star3.SetActive (true);

			// Fades to 20% alpha over 0.1 s, ignoring the time scale.
			star1.GetComponent<Image> ().CrossFadeAlpha (0.2f, 0.1f, true);
			star2.GetComponent<Image> ().CrossFadeAlpha (0.2f, 0.1f, true);
			star3.GetComponent<Image> ().CrossFadeAlpha (0.2f, 0.1f, true);
				break;
		case 1:
			star2.SetActive (true);
			star3.SetActive (true);
			star2.GetComponent<Image> ().CrossFadeAlpha (0.2f, 0.1f, true);
			star3.GetComponent<Image> ().CrossFadeAlpha (0.2f, 0.1f, true);
			Invoke ("showStar1", 0.5f);
			break;
		case 2:
			star3.SetActive (true);
			star3.GetComponent<Image> ().CrossFadeAlpha (0.2f, 0.1f, true);
			Invoke ("showStar1", 0.5f);
			Invoke ("showStar2", 1.0f);
			break;
		case 3:
			Invoke ("showStar1", 0.5f);
			Invoke ("showStar2", 1.0f);
			Invoke ("showStar3", 1.5f);
			break;
		default:
			break;
		}
	}
	
	void showStar1 ()
	{
		star1.SetActive (true);
		showStarEffect1 ();
	}
	
	void showStar2 ()
	{
		star2.SetActive (true);
		showStarEffect2 ();
	}
	
	void showStar3 ()
	{
		star3.SetActive (true);
		showStarEffect3 ();
	}
	
	void showStarEffect1 ()
	{
		if (star1.transform.childCount > 0) {
			star1.transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	
	void showStarEffect2 ()
	{
		if (star2.transform.childCount > 0) {
			star2.transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	
	void showStarEffect3 ()
	{
		if (star3.transform.childCount > 0) {
			star3.transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	
	public int HowManyStars ()
	{
		return HowManyStars (level);
	}
	
	/// <summary>
	/// Each threshold must be strictly beaten: with thresholds 100, 200 and 300, a score of 250
	/// gives two stars and exactly 300 also gives two. An unknown level gives zero.
	/// </summary>
	public static int HowManyStars (int level)
	{
		LevelDesign design = LevelAssistant.main.GetDesign (level);
		if (design == null)
			return 0;
		int stars = 0;
		int score = CurrentUser.main.GetScore (level);
		if (score > design.firstStarScore)
			stars++;
		if (score > design.secondStarScore)
			stars++;
		if (score > design.thirdStarScore)
			stars++;
		return stars;
	}
}
