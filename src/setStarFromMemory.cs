using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

/// <summary>
/// Shows the selected level's earned stars. Earned stars fade to full alpha and get their
/// playButtonAnim enabled when star1 has one; unearned stars fade to 0.2 alpha.
/// </summary>
public class setStarFromMemory : MonoBehaviour {

	public GameObject star1,star2,star3;
	int level;
	void OnEnable ()
	{
		// Reads LevelDesign.selected on each enable, so it must be set before this object is
		// activated.
		level = LevelDesign.selected.number;
		Resresh ();
	}

	public void Resresh()
	{
		// Full alpha first, so stars faded for an earlier level show again when earned here.
		star1.GetComponent<Image>().CrossFadeAlpha(1f, 0.1f, true);
		star2.GetComponent<Image>().CrossFadeAlpha(1f, 0.1f, true);
		star3.GetComponent<Image>().CrossFadeAlpha(1f, 0.1f, true);
		switch (HowManyStars ()) 
		{
		case 0 :
			{
				star1.GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
				star2.GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
				star3.GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
			}
			break;
		case 1 :
			{
				star2.GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
				star3.GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
				if (star1.GetComponent<playButtonAnim>() != null) 
				{
					star1.GetComponent<playButtonAnim>().enabled = true;
				}
			}
			break;
		case 2 :
			{
				star3.GetComponent<Image>().CrossFadeAlpha(0.2f, 0.1f, true);
					
				// Only star1 is checked for playButtonAnim. star2 and star3 are assumed to carry
				// one whenever star1 does.
				if (star1.GetComponent<playButtonAnim>() != null) 
				{
					star1.GetComponent<playButtonAnim>().enabled = true;
					star2.GetComponent<playButtonAnim>().enabled = true;
				}
			}
			break;
		case 3 :
			{
				if (star1.GetComponent<playButtonAnim>() != null) 
				{
					star1.GetComponent<playButtonAnim>().enabled = true;
					star2.GetComponent<playButtonAnim>().enabled = true;
					star3.GetComponent<playButtonAnim>().enabled = true;
				}
			}
			break;
		}
	}

	public int HowManyStars()
	{
		return HowManyStars (level);
	}
	
	/// <summary>
	/// Counts thresholds the saved score strictly exceeds. Example: thresholds 100/200/300 and
	/// score 200 gives 1 star. Returns 0 for an unknown level.
	/// </summary>
	public static int HowManyStars(int level)
	{
		LevelDesign design = LevelAssistant.main.GetDesign (level);
		if (design == null)
			return 0;
		
		int stars = 0;
		
		int score = CurrentUser.main.GetScore (level);
		
		if (score > design.firstStarScore)
			stars ++;
		
		if (score > design.secondStarScore) 
			stars ++;
		if (score > design.thirdStarScore) 
			stars ++;
		
		return stars;
	}
}
