/*
 * Drives the level editor through whole games to test it. Each test starts a game with Play.Game,
 * optionally passing key and value pairs such as helpDone. It then feeds presses, slider settings
 * and waits through Play.Do and checks the editor's mode, the page shown, which controls are
 * interactable and the LevelDesign the wizard builds. The helpers read state straight from scene
 * objects: On reads a Selectable's interactable flag, Ticked reads whether a level button's first
 * child Image is enabled, and Goals flattens the selected level's goals into one comparable
 * string.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yurowm.GameCore;

public class EditorTests
{
	/// <summary>
	/// These are the key and value that the finished tutorial leaves in PlayerPrefs, as
	/// TutorialLocksAndUnlocksEachStepUntilPlayMarksItDone checks. Tests that pass this pair start
	/// with Rows, Columns, Next and Back usable instead of stepping through the tutorial's locks.
	/// </summary>
	static readonly (string, object) helpDone = ("HelpDone", "true");
	static bool On(string name) => Play.Find(name).GetComponent<Selectable>().interactable;
	/// <summary>
	/// The tick mark is taken to be the Image on the button's first child; enabled means that
	/// option is the chosen one.
	/// </summary>
	static bool Ticked(string name) => Play.Find(name).GetComponent<ULevelButton>().transform.GetChild(0).GetComponent<Image>().enabled;
	/// <summary>
	/// The tiles are the children of this panel, so childCount is rows times columns, for example 6
	/// × 5 = 30.
	/// </summary>
	static Transform Grid => Play.Editor.parentPanel.transform;
	static bool EditorOpen => Play.Editor.GetComponent<Canvas>().enabled;

	/// <summary>
	/// Each goal becomes its component's name followed by " name=value" for each parameter, and
	/// goals are joined by "; ". For example, a treasure goal with target 7 and frequency 1 reads
	/// "TreasureGoal target=7 active=1".
	/// </summary>
	static string Goals() => string.Join("; ", LevelDesign.selected.goals.Select(g =>
		((Component)g.goal).name + string.Concat(g.parameters.Select(p => " " + p.name + "=" + p.Float))));

	[Fact]
	public void CreateOpensTheEditorOnTheBoardStepWithAFourByFourGridAndTheFirstTutorialStep()
	{
		Play.Game();
		Play.Do("press Create");
		Assert.True(EditorOpen);
		Assert.Equal(EditMode.selectBoard, Play.Editor.mode);
		Assert.Equal(GameMode.UserEditor, LevelAssistant.main.currentMode);
		Assert.True(Play.Shown("BoardPage"));
		// The default board is 4 × 4 = 16 tiles.
		Assert.Equal(16, Grid.childCount);
		Assert.Equal("Enter number of rows", Play.Text("HelpText"));
		Assert.True(On("Rows"));
		// Without helpDone the tutorial leaves only Rows usable on the first step.
		Assert.False(On("Columns") || On("Next") || On("Back"));
		// The menu behind the editor stops taking clicks while the editor is open;
		// BackWalksTheStepsBack checks that it takes them again after the editor closes.
		Assert.False(Play.Editor.menuGroup.blocksRaycasts);
		Play.Do("press Play");
		Assert.Equal("Menu", Play.Page);
	}

	[Fact]
	public void TheLevelListEditButtonOpensTheEditorToo()
	{
		Play.Game(("level", 2), helpDone);
		Play.Do("press Play", "wait 2", "press Edit");
		Assert.True(EditorOpen);
		Assert.False(Play.Editor.editButton.activeSelf);
		Assert.Equal(16, Grid.childCount);
		Play.Do("press Back");
		Assert.False(EditorOpen);
		Assert.True(Play.Editor.editButton.activeSelf);
		Assert.Equal(GameMode.Normal, LevelAssistant.main.currentMode);
	}

	[Fact]
	public void BoardSlidersRebuildTheGridAndATileTapTakesATileOutOrPutsItBack()
	{
		Play.Game(helpDone);
		Play.Do("press Create", "set Rows 6", "set Columns 5");
		Assert.Equal(30, Grid.childCount);
		Assert.Equal("6", Play.Text("RowsText"));
		Assert.Equal("5", Play.Text("ColumnsText"));
		Assert.Equal("5,0", Grid.GetChild(5).name);
		var tile = Play.Find("2,1").GetComponent<UserGridTile>();
		Play.Do("press 2,1");
		Assert.False(tile.slotActive);
		// A tile that has been taken out is drawn at alpha 0.2.
		Assert.Equal(0.2f, tile.GetComponent<Image>().color.a);
		Play.Do("press 2,1");
		Assert.True(tile.slotActive);
		Play.Do("set Rows 9", "set Columns 9");
		Assert.Equal(81, Grid.childCount);
		// With a 9 × 9 board the grid panel is scaled down to 0.9.
		Assert.Equal(0.9f, Grid.localScale.x, 3);
		Play.Do("press 8,8");
		Assert.False(Play.Find("8,8").GetComponent<UserGridTile>().slotActive);
	}

	[Fact]
	public void WizardBuildsAScoreLevelAddsItToTheUserLevelsAndStartsIt()
	{
		Play.Game(helpDone);
		// Five rows by the default four columns give 20 tiles; removing 0,0 and 0,1 leaves the 18
		// slots checked below, and fieldSize reads (4, 5).
		Play.Do("press Create", "set Rows 5", "press 0,0", "press 0,1", "press Next");
		Assert.Equal(EditMode.totalElementsCount, Play.Editor.mode);
		Assert.False(On("Next"));
		// Only one pastry count stays ticked, so choosing Pastries6 clears Pastries4, and the
		// level ends with colorCount 6.
		Play.Do("press Pastries4", "press Pastries6");
		Assert.False(Ticked("Pastries4"));
		Assert.True(Ticked("Pastries6"));
		Play.Do("press Next", "press Score", "press Next");
		Assert.True(Play.Shown("ScorePage"));
		Play.Do("set TargetScore 300", "press Next");
		Assert.True(Play.Shown("MovesPage"));
		Assert.True(Ticked("Moves"));
		Play.Do("set MovesCount 25", "press Next");

		LevelDesign level = LevelDesign.selected;
		Assert.Same(LevelAssistant.main.UserDesigns.Single(), level);
		Assert.Equal(1, level.number);
		Assert.Same(SessionAssistant.main.rules[2], level.type);
		Assert.Equal("Bonus", level.bonus);
		Assert.Equal("ScoreGoal", Goals());
		// The third star equals the 300 target entered on the Score page.
		Assert.Equal((100, 150, 300), (level.firstStarScore, level.secondStarScore, level.thirdStarScore));
		Assert.Equal((25, 6), (level.movesCount, level.colorCount));
		Assert.Equal((4, 5), (level.fieldSize.x, level.fieldSize.y));
		Assert.Equal(18, level.slots.Count);
		// Slots on row y = 4 carry two content entries and all other slots carry one.
		Assert.All(level.slots, s => Assert.Equal(s.position.y == 4 ? 2 : 1, s.content.Count));
		Assert.Equal("Field", Play.Page);
		Assert.NotNull(SessionInfo.current);
		Assert.False(EditorOpen);
		Assert.True(Play.Shown("UserLevelPop"));
		Assert.Equal(GameMode.UserEditor, LevelAssistant.main.currentMode);
	}

	[Fact]
	public void TreasureTargetPutsExitsOnTheBottomRowAndTakesTargetAndFrequency()
	{
		Play.Game(helpDone);
		Play.Do("press Create", "press Next", "press Pastries5", "press Next", "press Treasure", "press Next");
		Assert.Equal(EditMode.normalMode, Play.Editor.mode);
		Assert.True(Play.Shown("TreasurePage"));
		Assert.StartsWith("Enter total chef targets", Play.Text("PageHelpText"));
		// On the default 4 × 4 board, children 0, 4, 8 and 12 carry the particle marker. That is
		// one per column, matching the four generators checked below, of which only the first has
		// a parameter.
		for (int i = 0; i < Grid.childCount; i++)
			Assert.Equal(i % 4 == 0, Grid.GetChild(i).GetComponentInChildren<UIParticleSystem>() != null);
		Play.Do("set TargetTreasure 7", "set TreasureFrequency 1", "press Next", "press Next");
		Assert.Equal("TreasureGoal target=7 active=1", Goals());
		var generators = LevelDesign.selected.slots.SelectMany(s => s.content).Where(c => c.name == "Generator").ToList();
		Assert.Equal(4, generators.Count);
		Assert.Equal(new[] { 1, 0, 0, 0 }, generators.Select(g => g.parameters.Count));
	}

	[Fact]
	public void BlockersTargetPlacesBlockersOnTilesAndMakesTheirGoals()
	{
		Play.Game(helpDone);
		Play.Do("press Create", "press Next", "press Pastries5", "press Next", "press BlockersTarget", "press Next");
		Assert.Equal(EditMode.normalMode, Play.Editor.mode);
		Assert.True(Play.Shown("Blockers") && On("Glass") && On("SimpleTile"));
		// Glass goes on 1,1 and Stone on 2,1 and 2,2. SimpleTile on 2,2 later clears one of the
		// stones, so the stone goal counts one.
		Play.Do("press Glass", "press 1,1", "press Stone", "press 2,1", "press 2,2");
		Assert.True(Ticked("Stone"));
		Assert.False(Ticked("Glass"));
		Assert.Equal("Glass", Play.Find("1,1").GetComponent<UserGridTile>().transform.GetChild(0).GetComponent<Image>().sprite.name);
		Play.Do("press SimpleTile", "press 2,2", "press Next", "press Next");
		Assert.Equal("GlassGoal; StoneGoal count=1", Goals());
		SlotSettings glass = LevelDesign.selected.slots.Single(s => s.position.x == 1 && s.position.y == 1);
		Assert.Equal("Glass layer=1", glass.content[0].name + " " + glass.content[0].parameters[0].name + "=" + glass.content[0].parameters[0].Float);
	}

	[Fact]
	public void BackWalksTheStepsBackAndLeavesTheEditorFromTheFirst()
	{
		Play.Game(helpDone);
		Play.Do("press Create", "press Next", "press Pastries4", "press Next", "press Collect", "press Next", "press Next");
		Assert.Equal(EditMode.movesOrTimeMode, Play.Editor.mode);
		// From the moves step, each Back goes one step earlier and Next stays usable. A fifth Back
		// from the board step closes the editor.
		var modes = new[] { EditMode.targetsEditing, EditMode.selectTargetBoard, EditMode.totalElementsCount, EditMode.selectBoard };
		var pages = new[] { "ElementsPage", "TargetsPage", "CountPage", "BoardPage" };
		for (int i = 0; i < modes.Length; i++)
		{
			Play.Do("press Back");
			Assert.Equal(modes[i], Play.Editor.mode);
			Assert.True(Play.Shown(pages[i]));
			Assert.True(On("Next"));
		}
		Play.Do("press Back");
		Assert.False(EditorOpen);
		Assert.Equal(GameMode.Normal, LevelAssistant.main.currentMode);
		Assert.True(Play.Editor.menuGroup.blocksRaycasts);
	}

	[Fact]
	public void TutorialLocksAndUnlocksEachStepUntilPlayMarksItDone()
	{
		Play.Game();
		Play.Do("press Create");
		// Play.Do reports a locked control in its returned text instead of acting on it.
		Assert.Contains("not interactable", Play.Do("set Columns 6"));
		Play.Do("set Rows 6");
		Assert.Equal("Enter number of columns", Play.Text("HelpText"));
		Assert.True(On("Columns") && !On("Rows"));
		Play.Do("set Columns 5");
		Assert.Equal("Tap on any tile to remove it", Play.Text("HelpText"));
		Assert.False(On("Columns") || On("Rows") || On("Next"));
		Play.Do("press 1,1");
		Assert.Equal("Click Next", Play.Text("HelpText"));
		Assert.True(On("Next"));
		Assert.False(On("Back"));
		Play.Do("press Next");
		Assert.Equal("Choose number of pastries on board", Play.Text("HelpText"));
		Play.Do("press Pastries5", "press Next");
		Assert.Equal("Select a target type", Play.Text("HelpText"));
		Assert.Equal(new[] { true, false, false, false, false },
			new[] { "Collect", "Score", "Treasure", "BlockersTarget", "FindBear" }.Select(On));
		Play.Do("press Collect", "press Next");
		Assert.True(Play.Shown("ElementsPage"));
		Assert.Equal("Tap on pastries to increase the target count", Play.Text("HelpText"));
		// Two taps on Red and one on Blue give counts 2 and 1, which appear as count_0=2 and
		// count_1=1 in the colour goal.
		Play.Do("press Red", "press Red", "press Blue");
		Assert.Equal(("2", "1"), (Play.Find("Red").GetComponentInChildren<Text>().text, Play.Find("Blue").GetComponentInChildren<Text>().text));
		Assert.Equal("Click Next", Play.Text("HelpText"));
		Play.Do("press Next");
		Assert.Equal("Enter moves for the level", Play.Text("HelpText"));
		Assert.False(On("Next"));
		Play.Do("set MovesCount 20");
		Assert.Equal("Click Next", Play.Text("HelpText"));
		Play.Do("press Next");
		Assert.Equal("true", PlayerPrefs.GetString("HelpDone"));
		Assert.Equal("ColorsGoal count=2 count_0=2 count_1=1", Goals());
		// A 6 × 5 board with tile 1,1 removed leaves 30 − 1 = 29 slots.
		Assert.Equal(29, LevelDesign.selected.slots.Count);

		// Once the tutorial is marked done, reopening the editor shows no help text and every
		// board control is unlocked.
		Play.Do("press Edit");
		Assert.True(EditorOpen);
		Assert.Equal("", Play.Text("HelpText"));
		Assert.True(On("Rows") && On("Columns") && On("Back"));
		Play.Do("press Back");
		Assert.False(EditorOpen);
	}

	[Fact]
	public void EditFromGameQuitsToTheLevelListReopensTheEditorAndDropsTheLastUserLevel()
	{
		Play.Game(helpDone);
		// Builds a Score level from the default values and starts it; pressing Edit in the game
		// then returns to the level list, clears the session, reopens the editor on the board step
		// and removes that user level.
		Play.Do("press Create", "press Next", "press Pastries4", "press Next", "press Score", "press Next", "press Next", "press Next");
		Assert.Single(LevelAssistant.main.UserDesigns);
		Play.Do("press Edit");
		Assert.Equal("LevelList", Play.Page);
		Assert.Null(SessionInfo.current);
		Assert.True(EditorOpen);
		Assert.Empty(LevelAssistant.main.UserDesigns);
		Assert.Equal(GameMode.UserEditor, LevelAssistant.main.currentMode);
		Assert.Equal(EditMode.selectBoard, Play.Editor.mode);
		Assert.Equal(16, Grid.childCount);
		Assert.Equal("", Play.Text("HelpText"));
		Assert.True(On("Rows") && On("Columns"));
	}
}
