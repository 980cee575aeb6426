/*
 * Counts element picks in the level editor, showing each running total on its button.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class ChooseElementsPage : MonoBehaviour
{
	[SerializeField]
	private Button[] elements;
	void Start ()
	{
	}

	void HideMe ()
	{
		gameObject.SetActive (false);
	}
	
	public void SelectElement (int val)
	{
			UserLevelEditor.ElementsCount [val]++;
            elements[val].GetComponentInChildren<Text>().text = UserLevelEditor.ElementsCount [val] + string.Empty;
		// A pick moves the editor help on only while help is active and at step 8.
		if(UserEditorHelp.Instance.needHelp && UserEditorHelp.Instance.helpCount == 8)
		UserEditorHelp.Instance.HandleHelp();
	}

	public void Next ()
	{
		HideMe ();
	}
	
	void Update ()
	{
		
	}
}
