/*
 * Shows the loading screen at start, then loads the Game scene two seconds later.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public GameObject loadingScreen;

	void Start () {
		showLoading ();
	}

	void showLoading(){
		loadingScreen.SetActive (true);
		Invoke ("openNextScene", 2.0f);
	}

	void openNextScene(){
		Application.LoadLevel ("Game");
	}


}
