/*
 * Checks the Loading and Menu flow: the loading text cycle and hand-off to the Menu page, the
 * menu's camera reset, intro scaling and sounds, where Play leads for each saved level, Escape
 * routing for each page, the level list header, the character's WillyCount animator values and the
 * play button's delayed animation. Scenes load through Play.Game or Host.Load, and time moves by
 * Host.Run, Host.Frame or wait commands, so each assertion is placed at a chosen moment of the
 * scripted animations.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Yurowm.GameCore;

public class MenuTests
{
	[Fact]
	public void LoadingCyclesItsTextThenOpensTheGameOnTheMenu()
	{
		Host.Load("Loading");
		Host.Frame();
		// The text is sampled once and then every 0.2 s; it gains one dot per step up to three and
		// wraps back to plain Loading on the fifth sample.
		var seen = new System.Collections.Generic.List<string> { Play.Text("LoadingText") };
		for (int i = 0; i < 4; i++)
		{
			Host.Run(0.2f);
			seen.Add(Play.Text("LoadingText"));
		}
		Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading" }, seen);
		// At 0.8 s no Menu object exists yet; 1.2 s more brings the total to 2.0 s, by which Menu
		// is the current page and is shown.
		Assert.DoesNotContain(Host.Objects(), o => o.name == "Menu");
		Host.Run(1.2f);
		Assert.Equal("Menu", Play.Page);
		Assert.True(Play.Shown("Menu"));
	}

	[Fact]
	public void MenuResetsTheCameraScalesInItsTitleButtonAndDogAndStartsItsSounds()
	{
		Play.Game();
		GameObject camera = Play.Find("Main Camera");
		// Opening the menu puts the camera at (0, 0, -10) with an orthographic size of 4.6.
		Assert.Equal(new Vector3(0, 0, -10).ToString(), camera.transform.localPosition.ToString());
		Assert.Equal(4.6f, camera.GetComponent<Camera>().orthographicSize);
		Host.Run(0.4f);
		// At 0.4 s the title is partway scaled while Play is still at zero; by 0.7 s Play has
		// begun growing and the dog has not.
		Assert.InRange(Play.Find("Title").transform.localScale.x, 0.1f, 2f);
		Assert.Equal(0, Play.Find("Play").transform.localScale.x);
		Host.Run(0.3f);
		Assert.True(Play.Find("Play").transform.localScale.x > 0);
		Assert.Equal(0, Play.Find("DogImg").transform.localScale.x);
		// The dog's scale is sampled over 40 frames; a peak between 1.01 and 1.5 shows it
		// overshoots 1, and a second later all three objects sit at exactly one.
		float peak = 0;
		for (int i = 0; i < 40; i++, Host.Frame()) peak = System.Math.Max(peak, Play.Find("DogImg").transform.localScale.x);
		Assert.InRange(peak, 1.01f, 1.5f);
		Host.Run(1f);
		foreach (string name in new[] { "Title", "Play", "DogImg" })
			Assert.Equal(Vector3.one.ToString(), Play.Find(name).transform.localScale.ToString());
		// The first AudioSource on Assistants loops the Menu clip, and the second has played
		// Pre-Menu exactly once.
		AudioSource[] sources = Play.Find("Assistants").GetComponents<AudioSource>();
		Assert.Equal("Menu", sources[0].clip.name);
		Assert.True(sources[0].isPlaying && sources[0].loop);
		Assert.Equal("Pre-Menu", sources[1].played.Single().name);
	}

	[Fact]
	public void MenuMusicIsNotRestartedWhenTheMenuOpensAgain()
	{
		Play.Game((("level", 2)));
		// Going to the level list and back with Escape opens the menu a second time: the looping
		// source still has one play, while the second source now has two.
		Play.Do("press Play", "key Escape");
		Assert.Equal("Menu", Play.Page);
		AudioSource[] sources = Play.Find("Assistants").GetComponents<AudioSource>();
		Assert.Single(sources[0].played);
		Assert.Equal(2, sources[1].played.Count);
	}

	[Fact]
	public void PlayOnLevelOneStartsTheFirstLevelWithARandomSeed()
	{
		Play.Game();
		Play.Do("press Play");
		Assert.Equal("Field", Play.Page);
		Assert.Equal(1, LevelDesign.selected.number);
		// Level 1 is started directly, skipping the list: the first design is selected, a session
		// exists and the Menu object is hidden.
		Assert.Same(LevelAssistant.main.designs[0], LevelDesign.selected);
		Assert.NotNull(SessionInfo.current);
		Assert.InRange(Project.randomSeed, 9, 998);
		Assert.False(Play.Any("Menu").activeSelf);
	}

	[Fact]
	public void PlayPastLevelOneOpensTheLevelListUnderAFrozenLoadingPanelForTwoSeconds()
	{
		Play.Game(("level", 3));
		Play.Do("press Play");
		Assert.Equal("LevelList", Play.Page);
		Assert.Null(LevelDesign.selected);
		// The Loading panel is hidden first, so its later visibility comes from ShowPage; it stays
		// up through 1.9 s and is gone at 2.0 s, leaving the list shown.
		UIAssistant.main.SetPanelVisible("Loading", false);
		UIAssistant.main.ShowPage("LevelList");
		Host.Run(1.9f);
		Assert.True(Play.Shown("Loading"));
		Host.Run(0.1f);
		Assert.False(Play.Shown("Loading"));
		Assert.True(Play.Shown("LevelList"));
	}

	[Fact]
	public void EscapeOnTheMenuOpensQuitPopUpAndHidesTheCharacterLater()
	{
		Play.Game();
		GameObject character = menuPageHandler.Instance.Character;
		// The quit popup is current by 0.26 s, but the character is hidden only by 0.3 s; closing
		// the popup returns to Menu with the character still hidden until 0.2 s later, when it and
		// the particles are back.
		Play.Do("key Escape", "wait 0.26");
		Assert.Equal("QuitPopUp", Play.Page);
		Assert.True(character.activeSelf);
		Play.Do("wait 0.04");
		Assert.False(character.activeSelf);
		Play.Do("key Escape");
		Assert.Equal("Menu", Play.Page);
		Assert.False(character.activeSelf);
		Play.Do("wait 0.2");
		Assert.True(character.activeSelf && menuPageHandler.Instance.Particles.activeSelf);
	}

	[Fact]
	public void EscapeRoutesEachPageByName()
	{
		Play.Game(("level", 2));
		Play.Do("press Play", "wait 2", "key Escape");
		Assert.Equal("Menu", Play.Page);

		LevelDesign.selected = LevelAssistant.main.designs[0];
		SessionAssistant.main.StartSession();
		Play.Do("key Escape");
		Assert.Equal("Pause", Play.Page);
		Play.Do("key Escape");
		Assert.Equal("Field", Play.Page);

		// Each result and editor page leaves to LevelList on Escape, ending the session and
		// setting the mode from UserEditor back to Normal.
		foreach (string page in new[] { "YouWin", "YouLose", "LevelEditorWinPage", "LevelEditorLosePopUp" })
		{
			SessionAssistant.main.StartSession();
			LevelAssistant.main.currentMode = GameMode.UserEditor;
			UIAssistant.main.ShowPage(page);
			Play.Do("key Escape");
			Assert.Equal("LevelList", Play.Page);
			Assert.Null(SessionInfo.current);
			Assert.Equal(GameMode.Normal, LevelAssistant.main.currentMode);
		}

		SessionAssistant.main.StartSession();
		// OutOfMoves escapes to YouLose instead, which also ends the session, while Escape on
		// Loading leaves the page as it is.
		UIAssistant.main.ShowPage("OutOfMoves");
		Play.Do("key Escape");
		Assert.Equal("YouLose", Play.Page);
		Assert.Null(SessionInfo.current);

		UIAssistant.main.ShowPage("Loading");
		Play.Do("key Escape");
		Assert.Equal("Loading", Play.Page);
	}

	[Fact]
	public void LevelListHeaderShowsLivesAndCoinsAndDimsHeartsAboveTheLives()
	{
		Play.Game(("level", 2), ("item_life", 3), ("item_coin", 120));
		Play.Do("press Play");
		Assert.Equal("3", Play.Text("Lives"));
		Assert.Equal("120", Play.Text("Coins"));
		// With three lives, hearts 1 to 3 are fully opaque and hearts 4 and 5 are dimmed.
		for (int i = 1; i <= 5; i++)
			Assert.Equal(i <= 3 ? 1f : 0.25882354f, Play.Find("Heart" + i).GetComponent<UnityEngine.UI.Image>().color.a);
	}

	[Fact]
	public void CharacterAnimationsSetWillyCount()
	{
		Play.Game();
		var menuAnimator = menuPageHandler.Instance.Character.GetComponent<Animator>();
		var menuCharacter = menuPageHandler.Instance.Character.GetComponent<WillyCharAnimMenu>();
		// IdleStart sets -1; repeated IdelEnd calls alternate 1 and 2, starting at 1, and
		// HappyJumpEnd resets the value to 0.
		menuCharacter.IdleStart();
		Assert.Equal(-1, menuAnimator.GetInteger("WillyCount"));
		var idles = Enumerable.Range(0, 4).Select(i => { menuCharacter.IdelEnd(); return menuAnimator.GetInteger("WillyCount"); });
		Assert.Equal(new[] { 1, 2, 1, 2 }, idles.ToArray());
		menuCharacter.HappyJumpEnd();
		Assert.Equal(0, menuAnimator.GetInteger("WillyCount"));

		Play.Do("press Play");
		var animator = Play.Find("Character").GetComponent<Animator>();
		WillycharAnim willy = WillycharAnim.obj;
		Assert.Same(animator.gameObject, willy.gameObject);
		// Sixty RandomAnim calls must produce exactly 1, 2 and 8, and forty HintClip calls exactly
		// 4 and 8, so these checks rely on enough draws to reach each outcome.
		var random = Enumerable.Range(0, 60).Select(i => { willy.RandomAnim(); return animator.GetInteger("WillyCount"); }).Distinct().OrderBy(n => n);
		Assert.Equal(new[] { 1, 2, 8 }, random.ToArray());
		var hints = Enumerable.Range(0, 40).Select(i => { willy.HintClip(); return animator.GetInteger("WillyCount"); }).Distinct().OrderBy(n => n);
		Assert.Equal(new[] { 4, 8 }, hints.ToArray());
		// The fixed clips set HelloClip 8, MoonWalk 7 and JumpAndClap 6, and ClapEnded resets the
		// value to 0.
		willy.HelloClip();
		Assert.Equal(8, animator.GetInteger("WillyCount"));
		willy.MoonWalk();
		Assert.Equal(7, animator.GetInteger("WillyCount"));
		willy.JumpAndClap();
		Assert.Equal(6, animator.GetInteger("WillyCount"));
		willy.ClapEnded();
		Assert.Equal(0, animator.GetInteger("WillyCount"));
	}

	[Fact]
	public void PlayButtonAnimationPlaysAfterItsDelayUnlessDisabledFirst()
	{
		Play.Game();
		var animation = Play.Find("Play").GetComponent<Animation>();
		// The play button's animation starts between 1.4 s and 1.6 s after the menu opens.
		Host.Run(1.4f);
		Assert.False(animation.isPlaying);
		Host.Run(0.2f);
		Assert.True(animation.isPlaying);

		// Escape opens the quit popup and a second Escape returns to Menu; leaving again 1 s
		// later, before the 1.4 s delay, means the animation is not playing even 2 s after the
		// return.
		Play.Do("wait 2", "key Escape", "wait 1", "key Escape");
		Assert.Equal("Menu", Play.Page);
		Play.Do("wait 1", "key Escape", "wait 1");
		Assert.False(animation.isPlaying);
	}
}
