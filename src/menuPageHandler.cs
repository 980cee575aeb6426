/*
 * Drives the main menu page: each time it is enabled it resets the camera, replays spring scale-in
 * animations for the title, play button and dog image, and starts menu music and a one-shot sound.
 * The play handler either opens the level list behind a frozen loading panel for two seconds, or,
 * when the user's level is 1, starts level 1 directly and hides the menu. The static Instance
 * holds whichever object last ran Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class menuPageHandler : MonoBehaviour 
{ 
	public GameObject playButton; 
	public GameObject EditButton; 
	public GameObject LBBtn; 
	public GameObject AchBtn; 
	public GameObject RateBtn; 
	public GameObject MgBtn; 
	public GameObject DogImg; 
	public GameObject Character; 
	public GameObject Particles; 
	public static menuPageHandler Instance; 
	public GameObject camObj; 
	public GameObject Title; 
	public GameObject DownBox;

    void Awake()
    {
		Instance = this;
    }

	void Start () {
	
	}
	
	void Open()
	{

		// Stopping running tweens and resetting scale to one first means ScaleFrom always animates
		// from zero to full size, even when reopened mid-animation.
		iTween.Stop(Title); 
		Title.transform.localScale = Vector3.one; 
		iTween.ScaleFrom(Title,iTween.Hash( 
		                                   "x" ,0, 
		                                   "y" ,0, 
		                                   "time" ,0.5f, 
		                                   "delay" ,0, 
		                                   "easetype" ,iTween.EaseType.spring 
		                                   )); 

		iTween.Stop(playButton); 
		playButton.transform.localScale = Vector3.one; 
		// Delays stagger the entrance: the title at 0, the play button at 0.5 and the dog at 0.8
		// seconds.
		iTween.ScaleFrom(playButton,iTween.Hash( 
		                                        "x" , 0, 
		                                        "y" , 0, 
		                                        "time" , 0.5f, 
		                                        "delay" , 0.5f, 
		                                        "easetype" , iTween.EaseType.spring 
		                                        )); 

		iTween.Stop(DogImg); 
		DogImg.transform.localScale = Vector3.one; 
		iTween.ScaleFrom(DogImg,iTween.Hash( 
		                                    "x" , 0, 
		                                    "y" ,0, 
		                                    "time" , 0.5f, 
		                                    "delay" ,0.8f, 
		                                    "easetype" , iTween.EaseType.spring 
		                                    )); 

	} 

	void playAudioShot() 
	{ 
		AudioAssistant.Shot("Pre-Menu"); 
	} 

	void playBG() 
	{ 
		AudioAssistant.main.PlayMusic("Menu"); 
	} 

	void OnEnable()
	{ 
		// The camera goes back to z -10 with orthographic size 4.6 on every enable, whatever
		// another page left.
		camObj.transform.localPosition = new Vector3(0,0,-10); 
		camObj.GetComponent<Camera>().orthographicSize = 4.6f; 
		Open(); 
		playBG(); 
		playAudioShot(); 
	}

	
	public void hideCharacter()
	{
		Character.SetActive(false);
		Particles.SetActive(false);
	}
	
	public void showCharacter()
	{
		Character.SetActive(true);
		Particles.SetActive(true);
	} 

	public void playClick()
	{
		if(CurrentUser.main.level != 1)
		{
			UIAssistant.main.ShowPage("LevelList");
			UIAssistant.main.SetPanelVisible("Loading",true);
			UIAssistant.main.FreezPanel("Loading",true);

			// hideLoading undoes the freeze and the visibility after two seconds.
			Invoke("hideLoading", 2);            
		}else{
			// The session seed is an int from 9 to 998, since Random.Range with ints excludes the
			// maximum.
			Project.randomSeed = Random.Range(9,999);
			LevelDesign.selected = LevelAssistant.main.GetDesign(1);          
			SessionAssistant.main.StartSession();
			gameObject.SetActive(false);
		}
	}

	public void createClick() 
	{ 
		UserLevelEditor.Instance.ShowUserLevelEditor(); 
	} 


	void hideLoading()
	{
		UIAssistant.main.FreezPanel("Loading",false);
		UIAssistant.main.SetPanelVisible("Loading",false);
	}

	public void RateClick() 
	{ 
	} 

	public void MoreGamesClick() 
	{ 
	}
}
