/*
 * Handles one editor grid cell and reacts to taps based on UserLevelEditor's current mode. In
 * board-selection mode a tap toggles whether the slot is on the board, which is stored both as
 * image alpha and in slotActive. In that mode a tap also advances the tutorial when it is at step
 * 2. In normal mode with a blockers target, a tap updates UserLevelEditor's static count arrays
 * and swaps the tile sprite for the selected blocker.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserGridTile : MonoBehaviour
{
	private int strength = 0;
	[SerializeField]
	private Image TileImg;
	public int mySkin = 4;
	public bool slotActive = true;
	void Start()
	{
	}
	public void OnPressed()
	{
		// On the board step a tap toggles whether the slot is part of the board.
		if (UserLevelEditor.Instance.mode == EditMode.selectBoard)
		{
			if (isActive())
				DeActive();
			else
				Active();
			// Only the tile-removal step, helpCount 2, moves forward on a tap; at every other step
			// a tap here leaves the tutorial alone.
			if (UserEditorHelp.Instance.needHelp && UserEditorHelp.Instance.helpCount == 2)
				UserEditorHelp.Instance.HandleHelp();
		}
		else if (UserLevelEditor.Instance.mode == EditMode.normalMode)
		{
			if (UserLevelEditor.Instance.targetType == TargetType.blockersTarget)
			{
				if (UserLevelEditor.Instance.selectedBlocker == 3)
				{
				}
				else if (UserLevelEditor.Instance.selectedBlocker != 4)
				{
					// mySkin still holds the tile's previous skin at this point, because
					// ChangeSkin runs afterwards; 4 is the starting skin and is not counted.
					UserLevelEditor.blockersUsed[UserLevelEditor.Instance.selectedBlocker]++;
					if (mySkin != 4)
						UserLevelEditor.blockerSelectedCounts[mySkin]++;
				}
				else
				{
					UserLevelEditor.blockerSelectedCounts[mySkin]++;
					RemoveStrength();
				}
				ChangeSkin();
			}
			else if (UserLevelEditor.Instance.targetType == TargetType.treasureTarget)
			{
			}
		}
	}

	private void IncreaseStrength()
	{
		strength++;
		// Keeps strength between 0 and 3, so once it reaches 3 further calls leave it at 3.
		strength = Mathf.Clamp(strength, 0, 3);
		GetComponentInChildren<Text>().text = strength.ToString();
	}

	private void RemoveStrength()
	{
		strength = 0;
		GetComponentInChildren<Text>().text = string.Empty;
	}

	private bool isActive()
	{
		Debug.Log(GetComponent<Image>().color.a);
		// The board state is read back from alpha: Active sets it to 1 and DeActive sets it to
		// 0.2, and 0.9 separates the two.
		if (GetComponent<Image>().color.a > 0.9f)
			return true;
		return false;
	}

	private void Active()
	{
		GetComponent<Image>().color = Color.white;
		slotActive = true;
	}

	void DeActive()
	{
		Color t_color = GetComponent<Image>().color;
		t_color.a = 0.2f;
		GetComponent<Image>().color = t_color;
		slotActive = false;
	}

	private void ChangeSkin()
	{
		mySkin = UserLevelEditor.Instance.selectedBlocker;
		TileImg.sprite = UserLevelEditor.Instance.blockers[UserLevelEditor.Instance.selectedBlocker].GetComponent<Image>().sprite;
	}

	public void ChangeSkinToExit()
	{
		mySkin = UserLevelEditor.Instance.selectedBlocker;
		// The IngredientHolder copy is parented to the tile image and then centered on it through
		// its local position.
		GameObject ingd = Instantiate(UserLevelEditor.Instance.IngredientHolder, Vector3.zero, Quaternion.identity, TileImg.transform);
		ingd.transform.localPosition = Vector3.zero;
	}

	public void CheckBlockersType()
	{
		// Only skins 0, 1 and 2 add to blockersUsed; skin 4 and any other value add nothing.
		switch (mySkin)
		{
			case 0:
				UserLevelEditor.blockersUsed[0]++;
				break;
			case 1:
				UserLevelEditor.blockersUsed[1]++;
				break;
			case 2:
				UserLevelEditor.blockersUsed[2]++;
				break;
		}
	}

	void Update()
	{

	}
}
