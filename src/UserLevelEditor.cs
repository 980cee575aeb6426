/*
 * Runs a step-by-step level-building wizard as a singleton Unity UI component, with the current
 * step kept in the mode field. NextMode and BackMode move between steps, then InitOptions,
 * UserLevelUIHandler.RefreshModePage and SelectFirstType set up the panels for the new step.
 * Update raycasts every left mouse press by hand and forwards it to grid tiles or choice buttons.
 * Slider and button handlers rebuild the tile grid under parentPanel and record choices in fields.
 * At the last step CreateLevel passes those fields to UserLevelCreator, selects the new design and
 * starts a play session.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;
using UnityEngine.EventSystems;

public class UserLevelEditor : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; ValidateTargetChosen and CreateLevel also read parentPanel through it.
	/// </summary>
	public static UserLevelEditor Instance;

	/// <summary>
	/// The current wizard step, read by InitOptions, NextMode, BackMode,
	/// HandleChoiseButtonSelections and SelectFirstType. It starts as gridEditing, but
	/// ResetEditorValues sets it to selectBoard.
	/// </summary>
	public EditMode mode = EditMode.gridEditing;

	[SerializeField] Image mapImage;
	public CanvasGroup menuGroup;
	public GameObject userLevelPop;
	[SerializeField] public Sprite[] blockerSprites;
	public GameObject IngredientHolder;
	public GameObject pageHelpBoard;
	public Text pageHelpDesc;

	[SerializeField] private Dropdown modeList;
	[SerializeField] private Dropdown boardSelection;
	int selectedBoard;
	/// <summary>
	/// rowsCountSlider writes columnsCount and columnsCountSlider writes rowsCount, and CreateGrid
	/// takes columnsCount as its column argument, so keep the pairing as it is when changing either
	/// side.
	/// </summary>
	int rowsCount;
	int columnsCount;
	/// <summary>
	/// Indexed [row index, column index] exactly as CreateGrid fills it, so it must be allocated as
	/// [rowsCount, columnsCount] before each CreateGrid call.
	/// </summary>
	[SerializeField] GameObject[,] gridArray = new GameObject[0,0];
	[SerializeField] public GameObject sampleTile;
	[SerializeField] public GameObject parentPanel;
	[SerializeField] public Button[] blockers;
	[SerializeField] public Button simpleTile;
	public GameObject BlockersParent;

	/// <summary>
	/// Six shared slots; CreateLevel keeps only the entries above zero as colour targets, e.g.
	/// {3,0,5,0,0,0} becomes the list {3,5} with count 2.
	/// </summary>
	public static int[] ElementsCount = new int[6];
	/// <summary>
	/// Set to 4, 5 or 6 by SelectTotalElementsInBoard and passed to AddColorCount when the level is
	/// built.
	/// </summary>
	int targetElementsCount = 4;

	[SerializeField] InputField targetTreasureTxt;
	[SerializeField] InputField treasureFrequencyTxt;

	[SerializeField] public Slider targetScoreSlider;
	[SerializeField] public Slider targetMovesOrTimeSlider;
	[SerializeField] Text targetScoreTxt2;
	[SerializeField] Text targetMovesOrTimeTxt2;

	[SerializeField] public Slider rowsCountSlider;
	[SerializeField] public Slider columnsCountSlider;

	[SerializeField] Text rowsCountTxt;
	[SerializeField] Text columnsCountTxt;

	public TargetType targetType;
	private LevelBasedOn LevelBase;

	public int SelectedMovesOrTime = 10;
	[Range(0.0f, 1000.0f)] [SerializeField] private float val = 5f;

	[SerializeField] public GameObject editButton;

	public int targetScore = 100;
	public int targetTreasure = 10;
	public int treasureFrequncy = 2;

	public static int[] blockerSelectedCounts = new int[5];
	/// <summary>
	/// Shared counters that CreateLevel zeroes and then reads after each tile's CheckBlockersType
	/// runs; only indexes 0 to 2 produce blocker targets.
	/// </summary>
	public static int[] blockersUsed = new int[5];

	/// <summary>
	/// Index of the chosen piece: 0 to 3 for blocker buttons, 4 for the plain tile
	/// (SelectSimpleTile), and treasureExitSkin while treasure exits are being placed.
	/// </summary>
	public int selectedBlocker = 4;

	public int totalTreasureExits = 2;
	public int treasureExitSkin = 5;
	/// <summary>
	/// Maps the boardSelection dropdown index to a square size in ClearBoard, e.g. index 0 gives 4
	/// by 4 and index 5 gives 9 by 9.
	/// </summary>
	int[] boardValues = {4,5,6,7,8,9};

	private void Awake()
	{
		// Set in Awake so the singleton already exists when Start methods and UI callbacks run.
		Instance = this;
	}

	void Start () {

		InitOptions();
		pageHelpBoard.SetActive(false);
	}

	void ResetEditor()
	{
		// Values are reset first so that InitOptions sees selectBoard and rebuilds the default
		// board.
		ResetEditorValues();
		ClearBoard();
		InitOptions();
		UserLevelUIHandler.Instance.RefreshModePage();
		parentPanel.SetActive(true);
	}

	private void OnDisable()
	{
		// Makes the level map clickable again whenever the editor object is turned off.
		EnableLevelSelection(true);
	}

	public void EnableLevelSelection(bool action)
	{
		mapImage.raycastTarget = action;
		if (menuGroup != null)
		{
			menuGroup.blocksRaycasts = action;
		}
	}

	void ResetEditorValues()
	{

		mode = EditMode.selectBoard;
		selectedBoard = 0;
		totalTreasureExits = 3;
		targetType = TargetType.collectTarget;
		LevelBase = LevelBasedOn.moves;
	}

	void InitOptions()
	{
		// Blocker buttons are disabled and hidden for every step; only the blocker-target
		// normalMode step shows them again below.
		MakeBlockersUnAvailable(true);

		if (mode == EditMode.selectBoard)
		{
			// Rebuilds the default 4 by 4 grid whenever the wizard is at its first step.
			SelectBoardType(0);
			SelectFirstType();
			Button[] modesButtons = UserLevelUIHandler.Instance.ColorElementsPanel.GetComponentsInChildren<Button>();
			foreach (Button mosesbutton in modesButtons)
			{
				mosesbutton.interactable = true;
				// Colour buttons stay interactable but ignore raycasts here; ValidateTargetChosen
				// turns raycasting back on for non-treasure targets.
				mosesbutton.GetComponent<Image>().raycastTarget = false;
				mosesbutton.GetComponent<Button>().interactable = true;
			}
		}
		else if (mode == EditMode.normalMode)
		{
			if (targetType == TargetType.blockersTarget)
			{
				MakeBlockersAvailable();
			}
			else if (targetType == TargetType.collectTarget)
			{
			}
		}
	}
	
	void Update () {

		// UI clicks are resolved by hand rather than through button callbacks, using the last
		// entry of the RaycastAll results.
		if(Input.GetMouseButtonDown(0))
		{
			PointerEventData ped = new PointerEventData(EventSystem.current);
			ped.position = Input.mousePosition;
			List<RaycastResult> results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(ped, results);
			if (results.Count > 0)
			{
				if (results[results.Count - 1].gameObject.GetComponent<UserGridTile>())
				{
					results[results.Count - 1].gameObject.GetComponent<UserGridTile>().OnPressed();
				}
				
				if (results[results.Count - 1].gameObject.GetComponent<ULevelButton>())
				{
					// Every button in the current step's panel is deselected first, so only one
					// choice stays selected.
					HandleChoiseButtonSelections();
					if (results[results.Count - 1].gameObject.GetComponent<Button>())
					{
						// A hit with a non-interactable Button is not selected, though the panel
						// was already cleared; a ULevelButton with no Button is always selected.
						if (results[results.Count - 1].gameObject.GetComponent<Button>().interactable)
						{
							results[results.Count - 1].gameObject.GetComponent<ULevelButton>().SelectOrDeselect(true);
						}
					}else
					{
						results[results.Count - 1].gameObject.GetComponent<ULevelButton>().SelectOrDeselect(true);
					}
					
				}
			}
		}
	}


	void HandleChoiseButtonSelections()
	{
		// Only these four steps clear their panel; in other steps buttons keep their selection
		// state.
		if (mode == EditMode.selectBoard)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.boardButtonsPanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
			}
		}
		else if (mode == EditMode.totalElementsCount)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.ElementsCountPanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
			}
		}
		else if (mode == EditMode.selectTargetBoard)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.selectTargetPanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
			}
		}
		else if (mode == EditMode.movesOrTimeMode)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.movesOrTimePanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
			}
		}
	}

	void SelectFirstType()
	{
		if (mode == EditMode.selectBoard)
		{

		}
		else if (mode == EditMode.gridEditing)
		{

		}
		else if (mode == EditMode.totalElementsCount)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.ElementsCountPanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
				mosesbutton.GetComponent<Button>().interactable = true;
			}
		}
		else if (mode == EditMode.selectTargetBoard)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.selectTargetPanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
				mosesbutton.GetComponent<Button>().interactable = true;
			}
		}
		else if (mode == EditMode.targetsEditing)
		{

		}
		else if (mode == EditMode.normalMode)
		{

		}
		else if (mode == EditMode.movesOrTimeMode)
		{
			ULevelButton[] modesButtons = UserLevelUIHandler.Instance.movesOrTimePanel.GetComponentsInChildren<ULevelButton>();
			foreach (ULevelButton mosesbutton in modesButtons)
			{
				mosesbutton.SelectOrDeselect(false);
				mosesbutton.GetComponent<Button>().interactable = true;
			}
			// Preselects the first moves-or-time option; this throws if the panel holds no
			// ULevelButton.
			modesButtons[0].SelectOrDeselect(true);
		}
	}

	public void ModeChanged()
	{

		// Dropdown value 0 chooses grid editing and 1 chooses target editing; any other value
		// keeps the current mode and only refreshes the options.
		if (modeList.value == 0)
		{
			mode = EditMode.gridEditing;
		}
		else if (modeList.value == 1)
		{
			mode = EditMode.targetsEditing;
		}
		else if (modeList.value == 2)
		{

		}
		InitOptions();
	 }

	public void NextMode()
	{
		// The board is shown first, and each branch that should not show it hides it again.
		pageHelpBoard.SetActive(false);
		parentPanel.SetActive(true);
		if (mode == EditMode.selectBoard)
		{
			mode = EditMode.totalElementsCount;
			parentPanel.SetActive(false);
			// Next stays disabled on this step until SelectTotalElementsInBoard enables it.
			UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
		}
		else if (mode == EditMode.gridEditing)
		{
			mode = EditMode.totalElementsCount;
			parentPanel.SetActive(false);
		}
		else if (mode == EditMode.totalElementsCount)
		{
			mode = EditMode.selectTargetBoard;
			parentPanel.SetActive(false);
			// Next stays disabled until SelectTargetType enables it.
			UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = false;
		}
		else if (mode == EditMode.selectTargetBoard)
		{
			// ValidateTargetChosen may change mode: treasure goes to normalMode and other
			// non-blocker targets go to targetsEditing; blocker targets move on in the next line.
			ValidateTargetChosen();
			if (targetType == TargetType.blockersTarget)
			{
				mode = EditMode.normalMode;
			}
		}
		else if (mode == EditMode.targetsEditing)
		{
			if (targetType == TargetType.blockersTarget)
			{
				mode = EditMode.normalMode;
			}
			else if (targetType == TargetType.collectTarget)
			{
				parentPanel.SetActive(false);
				mode = EditMode.movesOrTimeMode;
			}
			else if (targetType == TargetType.scoreTarget)
			{
				parentPanel.SetActive(false);
				mode = EditMode.movesOrTimeMode;
			}
			else if (targetType == TargetType.treasureTarget)
			{
				mode = EditMode.normalMode;
			}
		}
		else if (mode == EditMode.normalMode)
		{
			parentPanel.SetActive(false);
			mode = EditMode.movesOrTimeMode;
		}
		else if (mode == EditMode.movesOrTimeMode)
		{

			// The last step: the level is built and played, and the help sequence is marked
			// finished under the "HelpDone" key.
			mode = EditMode.playMode;
			parentPanel.SetActive(false);
			CreateLevel();
			MonoBehaviourAssistant<LevelAssistant>.main.currentMode = GameMode.UserEditor;
			UserEditorHelp.Instance.needHelp = false;
			PlayerPrefs.SetString("HelpDone", "true");
		}
		// The setup calls run after every transition so that the panels match the new mode.
		InitOptions();
		UserLevelUIHandler.Instance.RefreshModePage();
		SelectFirstType();
		UserEditorHelp.Instance.HandleHelp();
	}

	public void BackMode()
	{
		pageHelpBoard.SetActive(false);
		parentPanel.SetActive(true);
		// Going back re-enables Next, because the earlier step already has a choice.
		UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
		if (mode == EditMode.selectBoard)
		{
			parentPanel.SetActive(false);
			// Back from the first step leaves the editor entirely.
			HideLevelEditor();
		}
		else if (mode == EditMode.gridEditing)
		{
			mode = EditMode.selectBoard;
			parentPanel.SetActive(false);
		}
		else if (mode == EditMode.totalElementsCount)
		{
			mode = EditMode.selectBoard;
			UserLevelUIHandler.Instance.CloseAllPages();
		}
		else if (mode == EditMode.selectTargetBoard)
		{
			mode = EditMode.totalElementsCount;
			parentPanel.SetActive(false);
		}
		else if (mode == EditMode.targetsEditing)
		{
			mode = EditMode.selectTargetBoard;
			parentPanel.SetActive(false);
		}
		else if (mode == EditMode.normalMode)
		{
			mode = EditMode.selectTargetBoard;
			parentPanel.SetActive(false);
		}
		else if (mode == EditMode.movesOrTimeMode)
		{
			// Mirrors the forward routing by target type in NextMode.
			if (targetType == TargetType.blockersTarget)
			{
				mode = EditMode.normalMode;
			}
			else if (targetType == TargetType.collectTarget)
			{
				parentPanel.SetActive(false);
				mode = EditMode.targetsEditing;
			}
			else if (targetType == TargetType.scoreTarget)
			{
				parentPanel.SetActive(false);
				mode = EditMode.targetsEditing;
			}
			else if (targetType == TargetType.treasureTarget)
			{
				mode = EditMode.normalMode;
			}
		}
		InitOptions();
		UserLevelUIHandler.Instance.RefreshModePage();
	}

	public void EditFromGame()
	{
		// Ends the running session, toggles the editor canvas open (resetting it) and removes the
		// user level design.
		MonoBehaviourAssistant<SessionAssistant>.main.Quit("LevelList");
		ShowUserLevelEditor();
		UserLevelCreator.Instance.RemoveUserLeveDesign();
	}

	void ValidateTargetChosen()
	{
		if (targetType == TargetType.treasureTarget)
		{
			mode = EditMode.normalMode;
			// Both branches destroy every UIParticleSystem object under each tile before the board
			// is reused for the next step.
			for (int i = 0; i < Instance.parentPanel.transform.childCount; i++)
			{
				UIParticleSystem[] tilescomponent = Instance.parentPanel.transform.GetChild(i).GetComponentsInChildren<UIParticleSystem>();
				foreach (var component in tilescomponent)
				{
					Destroy(component.gameObject);
				}
			}
			// Assigned before the tiles are reskinned.
			selectedBlocker = treasureExitSkin;
			for (int i = 0; i < Instance.parentPanel.transform.childCount; i++)
			{
				// Tiles are created with the column index innermost, so child k has column k %
				// columnsCount; this marks the first tile of each row, e.g. with 5 columns and 20
				// tiles, children 0, 5, 10 and 15 become exits.
				if (i % columnsCount == 0)
				{
					Instance.parentPanel.transform.GetChild(i).GetComponent<UserGridTile>().ChangeSkinToExit();
				}
			}
			pageHelpBoard.SetActive(true);
			// The help board is placed at a different height for the treasure page (150) than for
			// the blocker page (245).
			pageHelpBoard.transform.localPosition = new Vector3(0, 150, 0);
			pageHelpDesc.text = "Enter total chef targets! Frequency is the number of chefs appearing on board at a time.";
		}
		else
		{
			for (int i = 0; i < Instance.parentPanel.transform.childCount; i++)
			{
				UIParticleSystem[] tilescomponent = Instance.parentPanel.transform.GetChild(i).GetComponentsInChildren<UIParticleSystem>();
				foreach (var component in tilescomponent)
				{
					Destroy(component.gameObject);
				}
			}
			if (targetType == TargetType.blockersTarget)
			{
				parentPanel.SetActive(true);
				pageHelpBoard.SetActive(true);
				pageHelpBoard.transform.localPosition = new Vector3(0, 245, 0);
				pageHelpDesc.text = "Tap to select the block. Then place it any where on the board";
			}
			else
			{
				// Collect, score and other targets skip the board and go to target editing.
				mode = EditMode.targetsEditing;
				parentPanel.SetActive(false);
			}

			Button[] targetsButtons = UserLevelUIHandler.Instance.ColorElementsPanel.GetComponentsInChildren<Button>();
			foreach (Button targetbutton in targetsButtons)
			{
				targetbutton.interactable = true;
				targetbutton.GetComponent<Image>().raycastTarget = true;
			}
		}
		
	}

	public void SelectBoardType(int index)
	{
		ClearBoard();
		selectedBoard = index;
		// Every board type starts at 4 by 4 whatever the index; the sliders then resize it.
		rowsCount = 4;
		columnsCount = 4;
		// Each slider shows its crossed counter, matching the handlers that write them.
		rowsCountSlider.GetComponent<Slider>().value = columnsCount;
		columnsCountSlider.GetComponent<Slider>().value = rowsCount;
		rowsCountTxt.text = columnsCount.ToString();
		columnsCountTxt.text = rowsCount.ToString();
		gridArray = new GameObject[rowsCount, columnsCount];
		CreateGrid(columnsCount, rowsCount);
	}

	public void ClearBoard()
	{
		// Destroy takes effect at the end of the frame, so the old tiles are still children when a
		// caller rebuilds the grid right after this.
		Image[] parentObjects = parentPanel.GetComponentsInChildren<Image>();
		foreach (Image parentObject in parentObjects)
		{
			Destroy(parentObject.gameObject);
		}
		
		// Callers that know the real size allocate gridArray again after this.
		gridArray = new GameObject[boardValues[boardSelection.value], boardValues[boardSelection.value]];
	}
	
	void CreateGrid(int column, int row)
	{
		float plateRealWidth = Screen.width * 0.09f;
		float plateWidth = Screen.width * 0.05f;

		// A 9-row board is scaled down to 90 percent.
		if (row == 9)
		{
			parentPanel.transform.localScale = Vector3.one * 0.9f;
		}
		else
		{
			parentPanel.transform.localScale = Vector3.one * 1f;
		}
		
		if(rowsCount== 9 && columnsCount == 9){
			// Offsets centre the grid by size. For 4 by 4, x = 360 - 108 - 8 = 244 and y = 600 -
			// 144 - 8 = 448. The 9 by 9 board moves another 30 down.
			parentPanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(360 - (36 * (row - 1)) - 8, 600 - (column * 36) - 8 -30, 0);
		} else{
			parentPanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(360 - (36 * (row - 1)) - 8, 600 - (column * 36) - 8, 0);
		}

		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < column; j++)
			{
				// Each tile is 72 by 72 and placed at (72 * row index, 72 * column index), so the
				// row index drives x. Its name reads "column,row".
				GameObject holder = Instantiate(sampleTile, parentPanel.transform);
				holder.GetComponent<RectTransform>().sizeDelta = new Vector2(36 * 2, 36 * 2);
				float plateHeight = 720 / row;
				holder.GetComponent<RectTransform>().anchoredPosition = new Vector3(holder.GetComponent<RectTransform>().sizeDelta.x * i, holder.GetComponent<RectTransform>().sizeDelta.x * j, 0);
				gridArray[i, j] = holder;
				holder.name = j + "," + i;
			}
		}

	}

	/// <summary>
	/// Buttons are always disabled; passing true also hides them. The blockers parent is hidden
	/// either way.
	/// </summary>
	public void MakeBlockersUnAvailable(bool needDeActive)
	{
		foreach (Button blocker in blockers)
		{
			blocker.interactable = false;
			if (needDeActive)
			{
				blocker.gameObject.SetActive(false);
			}
		}
		BlockersParent.SetActive(false);
	}

	public void MakeBlockersAvailable()
	{
		foreach (Button blocker in blockers)
		{
			blocker.gameObject.SetActive(true);
			blocker.interactable = true;
		}
		BlockersParent.SetActive(true);
	}

	/// <summary>
	/// Other blockers are deselected. The chosen one shows as selected only if interactable, but
	/// selectedBlocker is set either way. An index outside blockers throws.
	/// </summary>
	public void SelectBlocker(int blockerIndex)
	{
		foreach (Button blocker in blockers)
		{
			if (blocker != blockers[blockerIndex])
			{
				blocker.GetComponent<ULevelButton>().SelectOrDeselect(false);
			}
		}
		if (blockers[blockerIndex].interactable)
		{
			blockers[blockerIndex].GetComponent<ULevelButton>().SelectOrDeselect(true);
		}
		selectedBlocker = blockerIndex;
	}

	public void SelectSimpleTile()
	{
		foreach (Button blocker in blockers)
		{
			blocker.GetComponent<ULevelButton>().SelectOrDeselect(false);
		}
		simpleTile.GetComponent<ULevelButton>().SelectOrDeselect(true);
		selectedBlocker = 4;
	}

	/// <summary>
	/// Types 0 to 4 map to collect, score, treasure, blockers and find-bear. Any other value keeps
	/// the previous target but still enables Next.
	/// </summary>
	public void SelectTargetType(int type)
	{
		if (type == 0)
		{
			targetType = TargetType.collectTarget;
		}
		else if (type == 1)
		{
			targetType = TargetType.scoreTarget;
		}
		else if (type == 2)
		{
			targetType = TargetType.treasureTarget;
		}
		else if (type == 3)
		{
			targetType = TargetType.blockersTarget;
		}
		else if (type == 4)
		{
			targetType = TargetType.findBearTarget;
		}
		UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
		// The help sequence advances only when it is waiting at step 6.
		if (UserEditorHelp.Instance.needHelp&& UserEditorHelp.Instance.helpCount == 6)
		{
			UserEditorHelp.Instance.HandleHelp();
		}
	}

	/// <summary>
	/// Choices 0, 1 and 2 give 4, 5 and 6 colours; other values keep the previous count.
	/// </summary>
	public void SelectTotalElementsInBoard(int choice)
	{
		if (choice == 0)
		{
			targetElementsCount = 4;
		} else if (choice == 1)
		{
			targetElementsCount = 5;
		} else if (choice == 2)
		{
			targetElementsCount = 6;
		}
		UserLevelUIHandler.Instance.nextButton.GetComponent<Button>().interactable = true;
		if (UserEditorHelp.Instance.needHelp && UserEditorHelp.Instance.helpCount == 4)
		{
			UserEditorHelp.Instance.HandleHelp();
		}
	}

	public void SelectLevelBasedOn(int choice)
	{
		if (choice == 0)
		{
			// Choice 0 means moves; every other value means time.
			LevelBase = LevelBasedOn.moves;
		}
		else
		{
			LevelBase = LevelBasedOn.time;
		}
	}
	
	public void EnteredMovesOrTime()
	{
		// Compared before storing, so help at step 10 advances only when the slider value actually
		// changes.
		if (UserEditorHelp.Instance.needHelp && UserEditorHelp.Instance.helpCount == 10 &&( SelectedMovesOrTime != Mathf.RoundToInt(targetMovesOrTimeSlider.value)))
		{
			UserEditorHelp.Instance.HandleHelp();
		}
		SelectedMovesOrTime = Mathf.RoundToInt(targetMovesOrTimeSlider.value);
		targetMovesOrTimeTxt2.text = SelectedMovesOrTime.ToString();
	}

	public void EnteredRowsCount()
	{
		// During help step 0 a real change locks this slider and unlocks the other one, guiding
		// the user to the next slider.
		if (UserEditorHelp.Instance.needHelp && UserEditorHelp.Instance.helpCount == 0 && (columnsCount != Mathf.RoundToInt(rowsCountSlider.value)))
		{
			rowsCountSlider.GetComponent<Slider>().interactable = false;
			columnsCountSlider.GetComponent<Slider>().interactable = true;
			UserEditorHelp.Instance.HandleHelp();
		}
		// The slider value is rounded, the grid is cleared and then rebuilt at the new size.
		columnsCount = Mathf.RoundToInt(rowsCountSlider.value);
		rowsCountTxt.text = columnsCount.ToString();
		ClearBoard();
		gridArray = new GameObject[rowsCount, columnsCount];
		CreateGrid(columnsCount, rowsCount);
	}
	
	public void EnteredColumnsCount()
	{
		if (UserEditorHelp.Instance.needHelp && UserEditorHelp.Instance.helpCount == 1 && (rowsCount != Mathf.RoundToInt(columnsCountSlider.value)))
		{
			// During help step 1 both sliders are locked after a real change.
			rowsCountSlider.GetComponent<Slider>().interactable = false;
			columnsCountSlider.GetComponent<Slider>().interactable = false;
			UserEditorHelp.Instance.HandleHelp();
		}
		rowsCount = Mathf.RoundToInt(columnsCountSlider.value);
		columnsCountTxt.text = rowsCount.ToString();
		ClearBoard();
		gridArray = new GameObject[rowsCount, columnsCount];
		CreateGrid(columnsCount, rowsCount);
	}

	public void EnteredTargetScore()
	{
		targetScore = Mathf.RoundToInt(targetScoreSlider.value);
		targetScoreTxt2.text = targetScore.ToString();
	}

	public void EnterTargetTreasure()
	{
		// Empty or non-numeric text from the input field gives 0.
		int.TryParse(targetTreasureTxt.text, out targetTreasure);
	}
	
	public void EnterTreasureFrequency()
	{
		// TryParse writes the field even when parsing fails.
		int.TryParse(treasureFrequencyTxt.text, out treasureFrequncy);
	}

	void CreateLevel()
	{
		// The design is created first; the later Add calls add the goal, moves, colour count and
		// grid size.
		UserLevelCreator.Instance.CreateALevelDesign();

		if (targetType == TargetType.scoreTarget)
		{
			UserLevelCreator.Instance.AddScoreGoalData(targetScore);
		}
		else if (targetType == TargetType.collectTarget)
		{
			List<int> multiColors = new List<int>();
			for (int i = 0; i < ElementsCount.Length; i++)
			{
				if (ElementsCount[i] > 0)
				{
					multiColors.Add(ElementsCount[i]);
				}
			}
			UserLevelCreator.Instance.AddColorTargetsData(multiColors.Count, multiColors);
		}
		else if (targetType == TargetType.blockersTarget)
		{
			for (int i = 0; i < blockersUsed.Length; i++)
			{
				blockersUsed[i] = 0;
			}
			

			// Each tile's CheckBlockersType runs between zeroing and reading blockersUsed.
			for (int i = 0; i < Instance.parentPanel.transform.childCount; i++)
			{
				Instance.parentPanel.transform.GetChild(i).GetComponent<UserGridTile>().CheckBlockersType();
			}
			
			for (int i = 0; i < blockersUsed.Length; i++)
			{
				if (blockersUsed[i] > 0)
				{
					if (i == 0)
                    {
						// Blocker indexes 0, 1 and 2 map to fixed argument pairs (2,2), (6,2) and
						// (5,2); indexes 3 and 4 add nothing.
						UserLevelCreator.Instance.AddBlockerTargetsData(2, 2);
					}
					if (i == 1)
					{
						UserLevelCreator.Instance.AddBlockerTargetsData(6, 2);
					}
					if (i == 2)
					{
						UserLevelCreator.Instance.AddBlockerTargetsData(5, i);
					}
				}
			}

		}
		else if (targetType == TargetType.treasureTarget)
		{
			UserLevelCreator.Instance.AddTreasureData(targetTreasure, treasureFrequncy);
		}
		UserLevelCreator.Instance.AddLevelMoves(SelectedMovesOrTime);

		UserLevelCreator.Instance.AddColorCount(targetElementsCount);
		UserLevelCreator.Instance.AddFromUserLevelGrid(rowsCount, columnsCount);
		

		EnableLevelSelection(true);
		// Selects the design at index UserDesigns.Count, taken after the new design has been
		// added.
		LevelAssistant.SelectDesign(MonoBehaviourAssistant<LevelAssistant>.main.UserDesigns.Count);
		// The editor is visible here, so this toggle hides it and resets the editor before play
		// starts.
		ShowUserLevelEditor();
		MonoBehaviourAssistant<SessionAssistant>.main.StartSession();
		userLevelPop.SetActive(true);
	}

	public void ShowUserLevelEditor()
	{
		// Toggles visibility; map selection and the edit button are always set to the opposite of
		// the canvas state.
		GetComponent<Canvas>().enabled = !GetComponent<Canvas>().enabled;
		EnableLevelSelection(!GetComponent<Canvas>().enabled);
		editButton.SetActive(!GetComponent<Canvas>().enabled);
		// Reset runs on both open and close. On close, currentMode is left unchanged; NextMode
		// sets it to UserEditor after CreateLevel.
		ResetEditor();
		if (GetComponent<Canvas>().enabled)
		{
			MonoBehaviourAssistant<LevelAssistant>.main.currentMode = GameMode.UserEditor;
			UserEditorHelp.Instance.HandleHelp();
			UserEditorHelp.Instance.gameObject.SetActive(true);
		} else
        {
			UserEditorHelp.Instance.gameObject.SetActive(false);
        }
	}

	public void HideLevelEditor()
	{
		// The same toggle as ShowUserLevelEditor, but without a reset. Closing returns the game to
		// Normal mode.
		GetComponent<Canvas>().enabled = !GetComponent<Canvas>().enabled;
		EnableLevelSelection(!GetComponent<Canvas>().enabled);
		editButton.SetActive(!GetComponent<Canvas>().enabled);
		if (GetComponent<Canvas>().enabled)
		{
			MonoBehaviourAssistant<LevelAssistant>.main.currentMode = GameMode.UserEditor;
			UserEditorHelp.Instance.HandleHelp();
			UserEditorHelp.Instance.gameObject.SetActive(true);
		} else
        {
			MonoBehaviourAssistant<LevelAssistant>.main.currentMode = GameMode.Normal;
			UserEditorHelp.Instance.gameObject.SetActive(false);
		}
	}

}
