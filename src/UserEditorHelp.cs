/*
 * Runs a step-by-step guided tutorial for the level editor, enabled by the PlayerPrefs string
 * "HelpDone". Start publishes the static Instance and unlocks Next and Back when help is already
 * done. HandleHelp clears the pointer and strip, rereads the flag, and then either advances the
 * tutorial one step through ShowHelp or unlocks the editor controls. ShowHelp treats helpCount as
 * a step index: each call increments it, locks every control except the one the step needs, moves
 * the pointer beside that control and sets the prompt text. OnEnable resets helpCount to -1 so the
 * next ShowHelp call starts at step 0, and UserGridTile calls HandleHelp when a tile tap completes
 * step 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class UserEditorHelp : MonoBehaviour
{
  [SerializeField]
  private GameObject pointer;
  [SerializeField]
  private GameObject helpStrip;
  [SerializeField]
  private Text helpText;
  [SerializeField]
  public bool needHelp = true;

  /// <summary>
  /// Assigned in Start, so it stays null until this component has started; UserGridTile reaches the
  /// tutorial through it.
  /// </summary>
  public static UserEditorHelp Instance;

  /// <summary>
  /// Index of the tutorial step shown last, with -1 meaning none yet; it is public so tile taps can
  /// check which step is active.
  /// </summary>
  public int helpCount = 0;

  void Start()
  {
    Instance = this;
    // A missing key defaults to "false", so a first run shows the help; any stored value other
    // than exactly "false" counts as done.
    string help = PlayerPrefs.GetString("HelpDone", "false");
    if (help == "false")
    {
      needHelp = true;
    }
    else
    {
      needHelp = false;
    }
    if (!needHelp)
    {
      // Only Next and Back are unlocked here; the sliders and target buttons are unlocked later,
      // by HandleHelp.
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = true;
    }
  }
  public void HandleHelp()
  {
    // ShowPointer(false) also moves the pointer back to the zero position, so nothing from the
    // previous step stays on screen.
    ShowPointer(false);
    helpStrip.SetActive(false);
    helpText.text = string.Empty;

    // The flag is reread on every call, so once another component stores a value other than
    // "false", the next call unlocks the editor instead of showing another step.
    string mHelp = PlayerPrefs.GetString("HelpDone", "false");
    if (mHelp == "false")
    {
      needHelp = true;
    }
    else
    {
      needHelp = false;
    }

    if (needHelp)
    {
      ShowHelp();
      // Back stays locked for the whole tutorial; each step in ShowHelp also locks it again.
      UserLevelUIHandler.Instance.backButton.interactable = false;

    }
    else
    {
      UserLevelUIHandler.Instance.backButton.interactable = true;
      UserLevelEditor.Instance.rowsCountSlider.GetComponent<Slider>().interactable = true;
      UserLevelEditor.Instance.columnsCountSlider.GetComponent<Slider>().interactable = true;
      // Only the buttons under selectTargetPanel are re-enabled here, and each one gets both
      // interactable and raycastTarget back.
      var buttonArr = UserLevelUIHandler.Instance.selectTargetPanel.GetComponentsInChildren<ULevelButton>();
      foreach (ULevelButton button in buttonArr)
      {
        button.GetComponent<Button>().interactable = true;
        button.GetComponent<Image>().raycastTarget = true;
      }

    }
  }

  private void OnEnable()
  {
    // Each time the object is enabled the sequence restarts, so the first ShowHelp call after that
    // shows step 0.
    helpCount = -1;
  }


  void ShowHelp()
  {
    // Steps 3, 5, 7, 9 and 11 all point at Next. After step 11 no branch matches, so further calls
    // only raise helpCount and leave the screen unchanged.
    helpCount++;
    if (helpCount == 0)
    {
      UserLevelEditor.Instance.rowsCountSlider.GetComponent<Slider>().interactable = true;
      UserLevelEditor.Instance.columnsCountSlider.GetComponent<Slider>().interactable = false;
      // The pointer is placed relative to the slider's parent, 50 units right and 35 down; only
      // the rows slider is usable in this step.
      ShowPointer(true, UserLevelEditor.Instance.rowsCountSlider.gameObject.transform.parent.localPosition + new Vector3(50, -35, 0));
      helpText.text = "Enter number of rows";
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 1)
    {
      UserLevelEditor.Instance.rowsCountSlider.GetComponent<Slider>().interactable = false;
      UserLevelEditor.Instance.columnsCountSlider.GetComponent<Slider>().interactable = true;
      ShowPointer(true, UserLevelEditor.Instance.columnsCountSlider.gameObject.transform.parent.localPosition + new Vector3(50, -35, 0));
      helpText.text = "Enter number of columns";
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 2)
    {
      UserLevelEditor.Instance.rowsCountSlider.GetComponent<Slider>().interactable = false;
      UserLevelEditor.Instance.columnsCountSlider.GetComponent<Slider>().interactable = false;
      // The target is the tile at child index childCount / 2 + 2. With 25 tiles that is 14 / wait:
      // 25 / 2 + 2 = 14, so index 14. The panel needs at least 5 children for this index to exist.
      // Adding the panel's own local position moves the tile position up into the panel parent's
      // space.
      var targetPos = UserLevelEditor.Instance.parentPanel.transform.GetChild((UserLevelEditor.Instance.parentPanel.transform.childCount / 2 + 2)).localPosition + UserLevelEditor.Instance.parentPanel.transform.localPosition;
      ShowPointer(true, targetPos + new Vector3(25, -35, 0));
      helpText.text = "Tap on any tile to remove it";
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 3)
    {
      var center = UserLevelUIHandler.Instance.nextButton.transform.localPosition;
      ShowPointer(true, center + new Vector3(25, -35, 0));
      helpText.text = "Click Next";
      // ShowPointer has just turned the strip on; hiding it again leaves only the pointer over
      // Next, which is the one control unlocked in this step.
      helpStrip.SetActive(false);
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 4)
    {
      helpText.text = "Choose number of pastries on board";
      // Every element-count button is enabled before the pointer is placed on the first one, so
      // the panel needs at least one ULevelButton.
      var buttonArr = UserLevelUIHandler.Instance.ElementsCountPanel.GetComponentsInChildren<ULevelButton>();
      foreach (var button in buttonArr)
      {
        button.GetComponent<Button>().interactable = true;
        button.GetComponent<Image>().raycastTarget = true;
      }
      ShowPointer(true, buttonArr[0].transform.localPosition + new Vector3(50, -50, 0));
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;


    }
    else if (helpCount == 5)
    {
      var center = UserLevelUIHandler.Instance.nextButton.transform.localPosition;
      ShowPointer(true, center + new Vector3(25, -35, 0));
      helpText.text = "Click Next";
      helpStrip.SetActive(false);
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 6)
    {
      var buttonArr = UserLevelUIHandler.Instance.selectTargetPanel.GetComponentsInChildren<ULevelButton>();
      foreach (var button in buttonArr)
      {
        button.GetComponent<Button>().interactable = false;
        button.GetComponent<Image>().raycastTarget = false;
      }
      ShowPointer(true, buttonArr[0].transform.localPosition + new Vector3(50, -50, 0));
      helpText.text = "Select a target type";

      // The target buttons are fetched and locked again, and then only the first one is enabled,
      // so that is the single choice the user can make in this step.
      buttonArr = UserLevelUIHandler.Instance.selectTargetPanel.GetComponentsInChildren<ULevelButton>();
      foreach (var button in buttonArr)
      {
        button.GetComponent<Button>().interactable = false;
        button.GetComponent<Image>().raycastTarget = false;
      }
      buttonArr[0].GetComponent<Button>().interactable = true;
      buttonArr[0].GetComponent<Image>().raycastTarget = true;
      buttonArr[0].SelectOrDeselect(false);
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;

    }
    else if (helpCount == 7)
    {
      var center = UserLevelUIHandler.Instance.nextButton.transform.localPosition;
      ShowPointer(true, center + new Vector3(25, -35, 0));
      helpText.text = "Click Next";
      helpStrip.SetActive(false);
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 8)
    {
      // Every Button under the color panel is locked first. Then the ones that sit on ULevelButton
      // objects, and the first Button, are unlocked again, so only pastry buttons take taps.
      var buttonArr = UserLevelUIHandler.Instance.ColorElementsPanel.GetComponentsInChildren<Button>();
      foreach (var button in buttonArr)
      {
        button.interactable = false;
        button.GetComponent<Image>().raycastTarget = false;
      }
      ShowPointer(true, buttonArr[0].transform.localPosition + new Vector3(35, -35, 0));

      var ULbuttonArr = UserLevelUIHandler.Instance.ColorElementsPanel.GetComponentsInChildren<ULevelButton>();
      foreach (var button in ULbuttonArr)
      {
        button.GetComponent<Button>().interactable = true;
        button.GetComponent<Image>().raycastTarget = true;
      }
      buttonArr[0].GetComponent<Button>().interactable = true;
      buttonArr[0].GetComponent<Image>().raycastTarget = true;
      helpText.text = "Tap on pastries to increase the target count";
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 9)
    {
      var center = UserLevelUIHandler.Instance.nextButton.transform.localPosition;
      ShowPointer(true, center + new Vector3(25, -35, 0));
      helpText.text = "Click Next";
      helpStrip.SetActive(false);
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 10)
    {
      UserLevelEditor.Instance.targetMovesOrTimeSlider.GetComponent<Slider>().interactable = true;
      // Unlike the row and column steps, the offset here is measured from the slider's own local
      // position and points 85 units to the left.
      ShowPointer(true, UserLevelEditor.Instance.targetMovesOrTimeSlider.gameObject.transform.localPosition + new Vector3(-85, -35, 0));
      helpText.text = "Enter moves for the level";
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
    else if (helpCount == 11)
    {
      var center = UserLevelUIHandler.Instance.nextButton.transform.localPosition;
      ShowPointer(true, center + new Vector3(25, -35, 0));
      helpText.text = "Click Next";
      helpStrip.SetActive(false);
      UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
      UserLevelUIHandler.Instance.backButton.GetComponent<Button>().interactable = false;
    }
  }

  /// <summary>
  /// The strip always follows the pointer's visibility, and the default position is the zero
  /// vector; a step that wants the pointer without the strip hides the strip afterwards.
  /// </summary>
  void ShowPointer(bool visible, Vector3 pos = new Vector3())
  {
    pointer.SetActive(visible);
    pointer.GetComponent<RectTransform>().localPosition = pos;
    helpStrip.SetActive(visible);
  }


}
