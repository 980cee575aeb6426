/*
 * Marks a level button as selected by toggling its tick image, which is hidden as soon as the
 * object wakes.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class ULevelButton : MonoBehaviour 
{

      [SerializeField]
	private Transform tick;

      [SerializeField]
      private Transform Text;
    void Awake()
	{
		SelectOrDeselect(false);
	}
	public void SelectOrDeselect (bool action)
	{
			tick.GetComponent<Image> ().enabled = action;
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
