/*
 * Drives the Game scene through Play to check the level-side screens: the stars on the pause and
 * win pages, star counts from saved scores, the star effect's lifetime, booster purchases and what
 * follows a finished level. Each test starts with Play.Game, which clears PlayerPrefs and the
 * static selection and session, then seeds only the saved keys it needs, such as score_1 or
 * item_coin. Steps run as Play.Do command strings whose waits advance scene time, so each
 * assertion depends on the moment the test has waited to.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yurowm.GameCore;

public class LevelTests
{
	/// <summary>
	/// Reads the rendered alpha of the first active object with this name; if no such object is
	/// active, LINQ First throws instead of returning a value.
	/// </summary>
	static float Alpha(string name) => Play.Find(name).GetComponent<Image>().canvasRenderer.GetAlpha();

	[Fact]
	public void PauseFadesUnearnedStarsAndAnimatesEarnedOnes()
	{
		Play.Game(("score_1", 250));
		Play.Do("press Play");
		// The pause page is first opened and closed with level 2 selected, then opened again with
		// level 1, so the asserted stars come from level 1's saved 250 and not from level 2, which
		// has no score.
		LevelDesign.selected = LevelAssistant.main.GetDesign(2);
		Play.Do("key Escape", "wait 0.5", "key Escape");
		LevelDesign.selected = LevelAssistant.main.GetDesign(1);
		Play.Do("key Escape", "wait 0.5");
		Assert.Equal("Pause", Play.Page);
		Assert.Equal(1f, Alpha("Star1"));
		Assert.Equal(1f, Alpha("Star2"));
		// The unearned third star is compared to three decimal places against a dimmed alpha of
		// 0.2, while the earned stars stay fully opaque.
		Assert.Equal(0.2f, Alpha("Star3"), 3);
		Assert.True(Play.Find("Star1").GetComponent<playButtonAnim>().enabled);
		Assert.True(Play.Find("Star2").GetComponent<Animation>().isPlaying);
		Assert.False(Play.Find("Star3").GetComponent<playButtonAnim>().enabled);
	}

	[Fact]
	public void StarsNeedAScoreStrictlyAboveEachThreshold()
	{
		Play.Game(("score_1", 200), ("score_2", 601));
		// A saved 200 on level 1 gives one star and 601 on level 2 gives three; level 3 has no
		// saved score and gets none.
		Assert.Equal(1, setStarFromMemory.HowManyStars(1));
		Assert.Equal(3, setStarFromMemory.HowManyStars(2));
		Assert.Equal(0, setStarFromMemory.HowManyStars(3));
		// LevelCompleteHandler has its own HowManyStars, checked here against levels 4 and 1.
		Assert.Equal(0, LevelCompleteHandler.HowManyStars(4));
		Assert.Equal(1, LevelCompleteHandler.HowManyStars(1));
	}

	[Fact]
	public void LevelCompleteRevealsEarnedStarsInStepsAndCancelsThemWhenClosed()
	{
		Play.Game(("score_1", 250));
		Play.Do("press Play");
		LevelCompleteHandler complete = Play.Any("YouWin").GetComponent<LevelCompleteHandler>();
		// The camera is moved away first, so the check after ShowPage shows that opening YouWin
		// puts it back at (0, 0, -10).
		Play.Find("Main Camera").transform.localPosition = new Vector3(3, 2, -5);
		UIAssistant.main.ShowPage("YouWin");
		Assert.Equal(new Vector3(0, 0, -10).ToString(), Play.Find("Main Camera").transform.localPosition.ToString());
		// With 250 on level 1, star3 is already shown dimmed at 0.4 s, star1 appears by 0.5 s and
		// star2 by 1.0 s, tracing the stepped reveal.
		Play.Do("wait 0.4");
		Assert.False(complete.star1.activeSelf);
		Assert.True(complete.star3.activeSelf);
		Assert.Equal(0.2f, complete.star3.GetComponent<Image>().canvasRenderer.GetAlpha(), 3);
		Play.Do("wait 0.1");
		Assert.True(complete.star1.activeSelf);
		Assert.False(complete.star2.activeSelf);
		Play.Do("wait 0.5");
		Assert.True(complete.star2.activeSelf);

		// The page is closed and opened again, and Escape comes at 0.7 s, before star2's 1.0 s
		// reveal; star2 is still off a second later, so leaving the page cancels the pending step.
		Play.Do("key Escape");
		UIAssistant.main.ShowPage("YouWin");
		Play.Do("wait 0.7", "key Escape", "wait 1");
		Assert.Equal("LevelList", Play.Page);
		Assert.True(complete.star1.activeSelf);
		Assert.False(complete.star2.activeSelf);
	}

	[Fact]
	public void StarEffectLeavesItsStarAndSwitchesOffWhenItsParticlesAreDone()
	{
		Play.Game(("score_1", 650));
		Play.Do("press Play");
		LevelCompleteHandler complete = Play.Any("YouWin").GetComponent<LevelCompleteHandler>();
		UIAssistant.main.ShowPage("YouWin");
		// After 1.5 s no star has any children, so each spawned effect sits outside its star; Last
		// picks the last active Effect in the object list.
		Play.Do("wait 1.5");
		foreach (GameObject star in new[] { complete.star1, complete.star2, complete.star3 })
			Assert.Equal(0, star.transform.childCount);
		GameObject effect = System.Linq.Enumerable.Last(Host.Objects(), o => o.activeInHierarchy && o.name == "Effect");
		Assert.Null(effect.transform.parent);
		// The chosen effect is still active at 2.2 s and off at 3.1 s, and by then no active
		// Effect is left.
		Play.Do("wait 0.7");
		Assert.True(effect.activeSelf);
		Play.Do("wait 0.9");
		Assert.False(effect.activeSelf);
		Assert.False(Play.Shown("Effect"));
	}

	[Fact]
	public void BuyingABoosterTakesItsCostAndAddsThree()
	{
		Play.Game(("item_coin", 100));
		Play.Do("press Play");
		SessionInfo.current.selectedBoosterItemID = ItemID.glove;
		UIAssistant.main.ShowPage("BoosterPopUp");
		Assert.Equal("glove", Play.Find("Icon").GetComponent<Image>().sprite.name);
		Assert.Equal("Removes One Pastry From Board", Play.Text("Desc"));
		// With 100 coins, buying a glove leaves 70 coins and three gloves, so the glove costs 30
		// here; the field counters show both new values once the popup returns to Field.
		Play.Do("press Buy");
		Assert.Equal("Field", Play.Page);
		Assert.Equal(70, CurrentUser.main[ItemID.coin]);
		Assert.Equal(3, CurrentUser.main[ItemID.glove]);
		Assert.Equal("3", Play.Text("gloveCount"));
		Assert.Equal("70", Play.Text("coinCount"));
	}

	[Fact]
	public void BuyingABoosterChangesNothingWithTooFewCoinsOrANegativeCost()
	{
		Play.Game(("item_coin", 29));
		Play.Do("press Play");
		SessionInfo.current.selectedBoosterItemID = ItemID.tornado;
		UIAssistant.main.ShowPage("BoosterPopUp");
		Assert.Equal("tornado", Play.Find("Icon").GetComponent<Image>().sprite.name);
		// With 29 coins the tornado purchase is refused: the popup stays current and neither
		// balance changes.
		Play.Do("press Buy");
		Assert.Equal("BoosterPopUp", Play.Page);
		Assert.Equal(29, CurrentUser.main[ItemID.coin]);
		Assert.Equal(0, CurrentUser.main[ItemID.tornado]);

		// A negative cost is set directly on the popup so the Buy press checks that such a cost is
		// refused too.
		Play.Find("BoosterPopUp").GetComponent<BoosterPopUp>().BoosterCost = -5;
		Play.Do("press Buy");
		Assert.Equal("BoosterPopUp", Play.Page);
		Assert.Equal(29, CurrentUser.main[ItemID.coin]);
		Assert.Equal(0, CurrentUser.main[ItemID.tornado]);
	}

	[Fact]
	public void AfterALevelTheNextOneStartsOnTheSessionOrTheListWhenThereIsNone()
	{
		Play.Game(("level", 2));
		Play.Do("press Play");
		LevelDesign.selected = LevelAssistant.main.GetDesign(1);
		// checkLCPopUps starts with level 1 selected and a 1 second delay; the list is still
		// current right away, and 1.02 s later level 2 is running in a new session.
		AllPopUpsHandler.instance.StartCoroutine(AllPopUpsHandler.instance.checkLCPopUps(1f, 1));
		Assert.Equal("LevelList", Play.Page);
		Play.Do("wait 1.02");
		Assert.Equal("Field", Play.Page);
		Assert.Equal(2, LevelDesign.selected.number);
		Assert.NotNull(SessionInfo.current);

		// After quitting, level 3 is selected, which is past the saved level 2; after the same
		// wait the list remains, the selection stays 3 and no session starts.
		SessionAssistant.main.Quit("LevelList");
		LevelDesign.selected = LevelAssistant.main.GetDesign(3);
		AllPopUpsHandler.instance.StartCoroutine(AllPopUpsHandler.instance.checkLCPopUps(1f, 3));
		Play.Do("wait 1.02");
		Assert.Equal("LevelList", Play.Page);
		Assert.Equal(3, LevelDesign.selected.number);
		Assert.Null(SessionInfo.current);
	}
}
