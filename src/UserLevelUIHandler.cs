/*
 * Shows the level editor's page that matches UserLevelEditor.Instance.mode and, in target editing
 * or normal mode, its targetType. Pages are GameObjects in the pages array, addressed by the
 * static indices below, so the array needs at least eight entries for every index to be valid.
 * RefreshModePage first hides every page, except in grid editing, where open pages are left as
 * they are.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class UserLevelUIHandler : MonoBehaviour
{
    [SerializeField] GameObject[] pages;
    public static UserLevelUIHandler Instance;

    // Active or hide pages
    public static int elementsPage = 1;
    public static int selectBoardPage = 2;
    public static int selectTargetsPage = 3;
    public static int selectTotalElementsPage = 4;
    public static int movesOrTimePage = 5;
    public static int scoreTargetPage = 6;
    public static int treasureTargetPage = 7;

    public GameObject boardButtonsPanel;
    public GameObject ElementsCountPanel;
    public GameObject selectTargetPanel;
    public GameObject movesOrTimePanel;
    public GameObject ColorElementsPanel;
    public GameObject blockersElementsPanel;

    [SerializeField] public UnityEngine.UI.Button nextButton;
    [SerializeField] public UnityEngine.UI.Button backButton;
    /// <summary>
    /// Not initialized here, so it is 0 unless set elsewhere; ShowTargetToEditPop opens this index
    /// for blocker targets.
    /// </summary>
    public static int blockerPage;

    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        // Relies on UserLevelEditor.Instance already being set when Start runs.
        RefreshModePage();
    }

    public void RefreshModePage()
    {
        if (UserLevelEditor.Instance.mode != EditMode.gridEditing)
            CloseAllPages();

        if (UserLevelEditor.Instance.mode == EditMode.selectBoard)
        {
            ShowPage(selectBoardPage);
        }
        else if (UserLevelEditor.Instance.mode == EditMode.gridEditing)
        {

        }
        else if (UserLevelEditor.Instance.mode == EditMode.totalElementsCount)
        {
            ShowPage(selectTotalElementsPage);
        }
        else if (UserLevelEditor.Instance.mode == EditMode.selectTargetBoard)
        {
            ShowPage(selectTargetsPage);
        }
        else if (UserLevelEditor.Instance.mode == EditMode.targetsEditing)
        {
            ShowTargetToEditPop();
        }
        else if (UserLevelEditor.Instance.mode == EditMode.normalMode)
        {
            // Normal mode opens the treasure page only for treasure targets; other targets, like
            // play mode, leave every page hidden.
            if (UserLevelEditor.Instance.targetType == TargetType.treasureTarget)
                ShowPage(treasureTargetPage);
        }
        else if (UserLevelEditor.Instance.mode == EditMode.movesOrTimeMode)
        {
            ShowPage(movesOrTimePage);
        }
        else if (UserLevelEditor.Instance.mode == EditMode.playMode)
        {

        }
    }

    void ShowPage(int pageToShow)
    {
        // Only activates; pages already open stay open, which is why RefreshModePage closes them
        // first.
        pages[pageToShow].SetActive(true);
    }

    /// <summary>
    /// Target types other than blockers, collect and score open no page.
    /// </summary>
    void ShowTargetToEditPop() {
        if (UserLevelEditor.Instance.targetType == TargetType.blockersTarget)
            pages[blockerPage].SetActive(true);
        else if (UserLevelEditor.Instance.targetType == TargetType.collectTarget)
            pages[elementsPage].SetActive(true);
        else if (UserLevelEditor.Instance.targetType == TargetType.scoreTarget)
            pages[scoreTargetPage].SetActive(true);
    }

    public void CloseAllPages()
    {
        foreach (GameObject page in pages)
        {
            page.SetActive(false);
        }
    }
}
