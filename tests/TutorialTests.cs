/*
 * Drives the game through Host's Run with semicolon-separated scripts of clicks, keys, taps,
 * swipes and waits, then parses the screen dumps printed at each show. Played is built lazily and
 * shared by three tests, so its long blind playthrough runs at most once per test process. Step
 * and Host's Named, Text and Line helpers read named elements out of those dumps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Host;

public class TutorialTests
{
	const string Tutorial = "click Menu GoToTutorial;wait 2.1";

	/// <summary>A tutorial played blind to its end: every spot tapped and a swipe each 0.2 s, a screen each 2 s.</summary>
	static readonly Lazy<string> Played = new Lazy<string>(() => Run(Tutorial + ";" + string.Join(";", Enumerable.Range(0, 450).Select(k =>
		TapAll("Attack", 16) + (k % 5 == 0 ? ";show" : "") + ";swipe;wait 0.2")) + ";wait 60;show"));

	/// <summary>
	/// Parses the number after "Step" in the one element Named returns; Single fails the test if it
	/// finds none or several.
	/// </summary>
	static int Step(string[] screen)
	{
		return int.Parse(Named(screen, "Step").Single().Substring("Step".Length));
	}

	[Fact]
	public void TutorialFightShowsTheFirstStepDropsNothingAndBuildsByOne()
	{
		// The shop items (debug key W) count for nothing here: each hit deals 1 and builds the meter by 1.
		List<string[]> s = Screens(Run("key W;" + Tutorial + ";show;" + string.Join(";", Enumerable.Range(0, 3).Select(w =>
			(w == 0 ? "wait 4.1;" : "wait 2.8;") + TapAll("Attack", 16) + ";wait 0.2;show"))));
		Assert.Equal("== tutorial", s[0][0]);
		Assert.Equal(0, Step(s[0]));
		Assert.Equal("100", Text(s[0], "TxtPlayerHpMax"));
		foreach (string[] x in s.Skip(1))
		{
			// Each hit takes 1 from the bar, so "17/20" means 3 hits and the expected fill is 3 /
			// 25 = 0.12.
			int hits = 20 - int.Parse(Text(x, "TxtBarHp").Split('/')[0]);
			Assert.Contains("[fill " + (hits / 25f).ToString("0.##") + "]", Line(x, "Segment0"));
			Assert.DoesNotContain(x, l => l.Contains("(Clone) [sprite bronze]") || l.Contains("TimeBonus(Clone)"));
		}
		Assert.NotEmpty(Named(s.Last(), "Injury"));
		Assert.Equal("0", Text(s.Last(), "TxtLoot"));
	}

	[Fact]
	public void StepsMoveOnAtEachKnockoutAndOnceAtTheFirstFullSegment()
	{
		List<string[]> s = Screens(Played.Value);
		bool stepAhead = false;
		// Knockout screens and screens from step 4 on are skipped, since neither follows the
		// knockouts-plus-one rule.
		foreach (string[] x in s.Where(x => Text(x, "TxtGameState") != "EnemyDead" && Step(x) < 4))
		{
			// The step is the knockouts so far, one more once a segment was full, and that only once.
			int ahead = Step(x) - int.Parse(Text(x, "TxtKo"));
			// Once a screen is one step ahead, later screens may not drop back, because the lower
			// bound rises to 1.
			Assert.InRange(ahead, stepAhead ? 1 : 0, 1);
			stepAhead = ahead == 1;
			if (Line(x, "Segment0").Contains("[fill 1]"))
				Assert.True(stepAhead);
		}
		Assert.True(stepAhead);
		Assert.Equal(4, Step(s.Last()));
	}

	[Fact]
	public void FromLevelThreeTheMeterFillsItselfIntoASuperCombo()
	{
		List<string[]> s = Screens(Played.Value);
		Assert.DoesNotContain(s.Where(x => int.Parse(Text(x, "TxtEnemyLvl")) < 3), x => Text(x, "TxtSuper") == "SUPER COMBO!");
		Assert.Contains(s, x => Text(x, "TxtEnemyLvl") == "3" && Text(x, "TxtSuper") == "SUPER COMBO!");
	}

	[Fact]
	public void HandsKeepTheirDefaultSkinWhateverIsEquipped()
	{
		string prefs = NewPrefs();
		Run("click Menu GoToStore;wait 1;key W;click Shop Select 2;click Shop Action", prefs);
		// The equip must reach the shared prefs file before the tutorial run reads it.
		Assert.Contains("equippedId=2", System.IO.File.ReadAllText(prefs));
		string[] s = Screen(Run(Tutorial + ";show", prefs));
		Assert.Contains("[sprite handR]", Line(s, "PlayerHandSkinR"));
		Assert.Contains("[sprite handL]", Line(s, "PlayerHandSkinL"));
		Assert.Equal("100", Text(s, "TxtPlayerHpMax"));
	}

	[Fact]
	public void GameOverInTheTutorialShowsNoAd()
	{
		Assert.Equal("GameOver", Text(Screen(Played.Value), "TxtGameState"));
		// This searches the raw run output, not a parsed screen.
		Assert.DoesNotContain("HandleInterstitialOpened", Played.Value);
	}
}
