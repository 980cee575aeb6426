/*
 * Reads the Escape key once per frame and picks a back action from the name of the current UI
 * page. The menu opens the quit pop-up and the quit pop-up returns to the menu. Gameplay pauses,
 * result pages quit to the level list, and unlisted pages go back one page.
 */
using UnityEngine;
using Yurowm.GameCore;

public class BackButtonHandler : MonoBehaviour {

	//Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			string pageName = UIAssistant.main.GetCurrentPage().name;

			if(pageName == "Menu")
			{
				// The character is hidden or shown by a method name string after a short delay, so
				// renaming those methods breaks this silently.
				menuPageHandler.Instance.Invoke("hideCharacter", 0.3f);
				UIAssistant.main.ShowPage("QuitPopUp");
			}
			else if(pageName == "Loading")
			{
			}
			else if(pageName == "QuitPopUp")
			{
				menuPageHandler.Instance.Invoke("showCharacter", 0.2f);
				UIAssistant.main.ShowPreviousPage();
			}
			else if(pageName == "LevelList")
			{
				UIAssistant.main.ShowPage("Menu");
			}
			else if (pageName == "Field")
			{
				UIAssistant.main.ShowPage("Pause");
			}
			else if(pageName == "YouWin" || pageName == "YouLose" || pageName == "LevelEditorWinPage" || pageName == "LevelEditorLosePopUp")
			{
				SessionAssistant.main.Quit("LevelList");
			}
			else if(pageName == "OutOfMoves")
			{
				SessionAssistant.main.CloseOutOfMoves();
			}
			else
			{
				UIAssistant.main.ShowPreviousPage();
			}
		}
	}
	
}
