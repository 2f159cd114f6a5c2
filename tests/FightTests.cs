/*
 * Drives the fight scene of the host program through command scripts and checks what its printed
 * screens show: enemy health, combo, rage timer, blocks, meter-driven uppercuts and super combos,
 * knockouts, loot, game over and pause. The helpers build command strings (TapEach, Keys) and read
 * numbers off a screen (Hp, PlayerHp, Rage). Primes and Host.TenthsUntil work as a pair: one
 * polling run counts the tenth-second waits until a moment such as the enemy priming, and a new
 * run with the same seed and Wait(that count) lands on that same moment. Every Run is a separate
 * process, so tests share only a prefs file they pass to several runs themselves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static Host;

public class FightTests
{
	/// <summary>From the menu into the fight, past Ready-Go: the first wave of red spots comes 3 s later.</summary>
	const string Play = "click Menu GoToPlay;wait 2.1";
	/// <summary>Debug key W in the menu marks the five shop items bought: attack 12, critical 35%, super build 5.</summary>
	const string PlayWithItems = "key W;" + Play;

	/// <summary>
	/// Unlike Host.TapAll, each tap is followed by a 0.02 s wait and a show, so there is one screen
	/// per tap. For example, TapEach("Attack", 2) gives "tap Attack0;wait 0.02;show;tap
	/// Attack1;wait 0.02;show", and the index of a screen tells which tap came just before it.
	/// </summary>
	static string TapEach(string name, int count)
	{
		return string.Join(";", Enumerable.Range(0, count).Select(i => "tap " + name + i + ";wait 0.02;show"));
	}

	/// <summary>
	/// Presses one key count times in a row with no wait in between. For example, Keys("Space", 3)
	/// gives "key Space;key Space;key Space".
	/// </summary>
	static string Keys(string key, int count)
	{
		return string.Join(";", Enumerable.Repeat("key " + key, count));
	}

	/// <summary>
	/// TxtBarHp reads "current/max", for example "14/20", and only the part before the slash is
	/// parsed.
	/// </summary>
	static int Hp(string[] screen)
	{
		return int.Parse(Text(screen, "TxtBarHp").Split('/')[0]);
	}

	static int PlayerHp(string[] screen)
	{
		return int.Parse(Text(screen, "TxtPlayerHpCurr"));
	}

	/// <summary>
	/// The timer is printed as whole seconds and hundredths in two texts: "12" and "45" give 12 +
	/// 45/100f = 12.45f.
	/// </summary>
	static float Rage(string[] screen)
	{
		return int.Parse(Text(screen, "TxtWarningSec")) + int.Parse(Text(screen, "TxtWarningMilSec")) / 100f;
	}

	/// <summary>Fits the screen where the enemy starts priming for the nth time (its mouth turns to the prime set).</summary>
	static System.Func<string[], bool> Primes(int nth)
	{
		// The closure keeps state between calls, so one Primes result must see a single sequence
		// of screens in order, as one TenthsUntil call gives it.
		bool was = false;
		return screen =>
		{
			bool priming = Line(screen, "EnemySprChangerMouth").Contains("Prime");
			// Only a rising edge (not priming, then priming) counts down. With Primes(3), the
			// priming stretches take nth to 2, then 1, then 0, and the closure is true on the
			// screens of the third stretch.
			if (priming && !was)
				nth--;
			was = priming;
			return priming && nth == 0;
		};
	}

	/// <summary>
	/// Maps a spot name to one of four quadrants. "Attack13" gives 13/8 = 1, then 1*2 = 2, and
	/// (13%4)/2 = 0, so quadrant 2. "Attack6" gives 0*2 + (6%4)/2 = 1. Indices 0 to 15 give
	/// quadrants 0 to 3, and the block tests take even quadrants as the left side.
	/// </summary>
	static int Quadrant(string attack)
	{
		int i = int.Parse(attack.Substring("Attack".Length));
		return (i / 8) * 2 + (i % 4) / 2;
	}

	[Fact]
	public void RoundStartsWithLevelOneAndSpotsAfterTheInterval()
	{
		// Screens print at 1 s (Ready-Go), 2.1 s (Play), 4.9 s and 5.4 s. The first wave, 3 s
		// after Play, falls between the last two screens.
		List<string[]> s = Screens(Run("click Menu GoToPlay;wait 1;show;wait 1.1;show;wait 2.8;show;wait 0.5;show"));
		Assert.Equal("== main", s[0][0]);
		Assert.Equal("ReadyGo", Text(s[0], "TxtGameState"));
		Assert.Equal("1", Text(s[0], "TxtEnemyLvl"));
		Assert.Equal("20/20", Text(s[0], "TxtBarHp"));
		Assert.Equal(20f, Rage(s[0]));
		Assert.Equal("Play", Text(s[1], "TxtGameState"));
		Assert.Empty(Named(s[2], "Attack"));
		Assert.NotEmpty(Named(s[3], "Attack"));
	}

	[Fact]
	public void TappingSpotsHitsCountsAndPunchesAndUntappedOnesFade()
	{
		string prefs = NewPrefs();
		// At 6.2 s the first wave is up. All 16 possible spot names are tapped, and a name that
		// does not show only prints an error. Going to the menu at the end writes the prefs file
		// that is read for punches.
		List<string[]> s = Screens(Run(Play + ";wait 4.1;show;" + TapAll("Attack", 16) + ";wait 0.2;show;wait 2.8;show;wait 1.75;show;click Game ToMenu;wait 1", prefs));
		int shown = Named(s[0], "Attack").Count;
		Assert.True(shown >= 2);
		Assert.Empty(Named(s[1], "Attack"));
		// Each tap takes 1 health at level one with no items, so 3 spots shown give "17/20".
		Assert.Equal(20 - shown + "/20", Text(s[1], "TxtBarHp"));
		Assert.Equal(shown.ToString(), Text(s[1], "TxtCombo"));
		// The first meter segment fills by hits/25, and the "0.##" format drops trailing zeros: 3
		// hits give "0.12" and 5 hits give "0.2". Split(' ', 2) strips the object name off the
		// line.
		Assert.Equal("[fill " + (shown / 25f).ToString("0.##") + "]", Line(s[1], "Segment0").Split(' ', 2)[1]);
		Assert.NotEmpty(Named(s[1], "HandSpark(Clone)"));
		// The next wave, left alone, fades out.
		Assert.NotEmpty(Named(s[2], "Attack"));
		Assert.Empty(Named(s[3], "Attack"));
		Assert.Contains("punches=" + shown, File.ReadAllText(prefs));
	}

	[Fact]
	public void EighthHitFlinchesWithInjuryFaceLootAndTimeBonus()
	{
		// Two waves give 6 hits, the third is tapped one spot at a time.
		List<string[]> s = Screens(Run(Play + ";wait 4.1;" + TapAll("Attack", 16) + ";wait 3;" + TapAll("Attack", 16) + ";wait 3;show;"
			+ TapEach("Attack", 16) + ";wait 0.1;show;wait 1.2;show"));
		// Two waves of 3 hits each take 20 down to 14.
		Assert.Equal(14, Hp(s[0]));
		string[] seventh = s.First(x => Hp(x) == 13);
		Assert.Equal("88%", Text(seventh, "TxtBarFlinch"));
		Assert.Empty(Named(seventh, "Injury"));
		// The second-last screen comes 0.1 s after the last one-at-a-time tap, so it is the flinch
		// itself, before the 1.2 s wait.
		string[] flinched = s[s.Count - 2];
		Assert.Single(Named(flinched, "Injury"));
		Assert.Contains("mouthFlinch1", Line(flinched, "EnemySprChangerMouth"));
		Assert.NotEmpty(Named(flinched, "TimeBonus(Clone)"));
		// The time bonus reaches the rage timer a second later: 5 s more, less the time that passed.
		Assert.Empty(Named(s.Last(), "TimeBonus(Clone)"));
		// Over the 1.2 s wait the timer also runs down, so a 5 s bonus shows as about 3.8 s more.
		// 3.5 is the lower bound.
		Assert.InRange(Rage(s.Last()) - Rage(flinched), 3.5f, 5f);
		Assert.Contains("1]", Line(s.Last(), "EnemySprChangerMouth"));
	}

	[Fact]
	public void BlockInTimeStopsTheHitEarlyOrLateLetsItLand()
	{
		// The first priming screen comes that many tenths after Play. Waiting 0.5 s more before
		// blocking is in time, blocking at once is early, and waiting 1.05 s with no block is
		// late. A hit that lands costs the player 5.
		int primed = TenthsUntil(Play, Primes(1));
		string atPriming = Play + ";" + Wait(primed);

		List<string[]> good = Screens(Run(atPriming + ";wait 0.5;" + TapAll("Block", 4) + ";wait 0.6;show"));
		Assert.Equal(100, PlayerHp(good[0]));
		Assert.NotEmpty(Named(good[0], "BlockSpark(Clone)"));

		List<string[]> early = Screens(Run(atPriming + ";" + TapAll("Block", 4) + ";show;wait 0.6;show"));
		Assert.NotEmpty(Named(early[0], "Early(Clone)"));
		Assert.Equal(95, PlayerHp(early[1]));

		List<string[]> late = Screens(Run(atPriming + ";wait 1.05;show;wait 0.6;show"));
		Assert.NotEmpty(Named(late[0], "Late(Clone)"));
		Assert.Equal(100, PlayerHp(late[0]));
		Assert.Equal(95, PlayerHp(late[1]));
		Assert.Empty(Named(late[1], "BlockSpark(Clone)"));
	}

	[Fact]
	public void RageRunningOutLandsFourPunchesThenRefills()
	{
		// When rage hits zero, four punches land in the next 2.1 s for at least 4 × 5 health, and
		// the timer refills to about 20.
		int outOfRage = TenthsUntil(Play, x => Rage(x) == 0f);
		List<string[]> s = Screens(Run(Play + ";" + Wait(outOfRage) + ";show;wait 2.1;show"));
		Assert.True(PlayerHp(s[0]) - PlayerHp(s[1]) >= 20);
		Assert.InRange(Rage(s[1]), 19.5f, 20f);
	}

	[Fact]
	public void SwipeUppercutsWhenTheMeterAllowsAndIsReady()
	{
		// Debug key Space builds the meter by 2 a frame; before the first wave it hits nothing.
		List<string[]> s = Screens(Run(Play + ";" + Keys("Space", 13) + ";show;swipe;wait 0.1;show;" + Keys("Space", 25) + ";swipe;swipe;show;wait 0.6;swipe;show"));
		Assert.Equal("SWIPE UP!", Text(s[0], "TxtSuper"));
		Assert.Contains("[fill 1]", Line(s[0], "Segment0"));
		Assert.Equal(15, Hp(s[1]));
		Assert.Single(Named(s[1], "Injury"));
		Assert.Contains("[fill 0.04]", Line(s[1], "Segment0"));
		Assert.Equal("", Text(s[1], "TxtSuper"));
		// The second swipe comes before Uppercut is ready again.
		Assert.Equal(10, Hp(s[2]));
		Assert.Equal(5, Hp(s[3]));
	}

	[Fact]
	public void FullMeterStartsASuperComboThatDrainsAndClears()
	{
		// 50 presses fill the meter. While the combo runs the fourth segment is draining ("[fill
		// 0."), and spots keep coming.
		List<string[]> s = Screens(Run(Play + ";" + Keys("Space", 50) + ";show;wait 1;show;wait 9;show"));
		Assert.Equal("SUPER COMBO!", Text(s[0], "TxtSuper"));
		Assert.True(Named(s[1], "Attack").Count >= 6);
		Assert.Contains("[fill 0.", Line(s[1], "Segment3"));
		Assert.True(Named(s[2], "Attack").Count >= 12);
		// A separate polling run finds when TxtSuper empties, and the same commands plus
		// Wait(over) replay that moment to check the drained meter.
		int over = TenthsUntil(Play + ";" + Keys("Space", 50), x => Text(x, "TxtSuper") == "");
		string[] end = Screens(Run(Play + ";" + Keys("Space", 50) + ";" + Wait(over) + ";show")).Last();
		Assert.Contains("[fill 0]", Line(end, "Segment0"));
		Assert.True(Named(end, "Attack").Count <= 3);
	}

	[Fact]
	public void KnockoutCountsSlidesTheMapAndBringsLevelTwo()
	{
		// With items, attack is 12, so two spots clear level one's 20 health in the first wave.
		// Level two starts at 28 and goes through Ready-Go again.
		List<string[]> s = Screens(Run(PlayWithItems + ";wait 4.1;" + TapAll("Attack", 16) + ";wait 1.1;show;wait 2;show;wait 1.6;show"));
		Assert.Equal("0/20", Text(s[0], "TxtBarHp"));
		Assert.Equal("1", Text(s[0], "TxtKo"));
		Assert.NotNull(Line(s[0], "StageMap"));
		Assert.Null(Line(s[1], "StageMap"));
		Assert.Equal("2", Text(s[1], "TxtEnemyLvl"));
		Assert.Equal("28/28", Text(s[1], "TxtBarHp"));
		Assert.Equal("ReadyGo", Text(s[1], "TxtGameState"));
		Assert.Equal("Play", Text(s[2], "TxtGameState"));

		// Paused and resumed while the enemy lies dead, the knockout still counts once.
		List<string[]> paused = Screens(Run(PlayWithItems + ";wait 4.1;" + TapAll("Attack", 16)
			+ ";click Game PauseGame;click UiPanelPaused Hide;click ResumeCountDown BeginCountdown;wait 3.2;show;wait 3;show"));
		Assert.Equal("1", Text(paused[0], "TxtKo"));
		Assert.Equal("1", Text(paused[1], "TxtKo"));
		Assert.Equal("2", Text(paused[1], "TxtEnemyLvl"));
	}

	[Fact]
	public void LootBouncesAddsItsValueAndVanishes()
	{
		List<string[]> s = Screens(Run(PlayWithItems + ";wait 4.1;" + TapAll("Attack", 16) + ";wait 0.1;show;wait 4;show"));
		string[] coins = { "Bronze(Clone)", "Silver(Clone)", "Gold(Clone)" };
		// Coins are worth 1, 5 and 10: two bronze and one gold would give 12.
		int value = Named(s[0], "Bronze(Clone)").Count + 5 * Named(s[0], "Silver(Clone)").Count + 10 * Named(s[0], "Gold(Clone)").Count;
		Assert.True(value > 0);
		Assert.Equal(value.ToString(), Text(s[0], "TxtLoot"));
		Assert.All(coins, c => Assert.Empty(Named(s[1], c)));
	}

	[Fact]
	public void GameOverShowsLevelAndLootRecordsTheRoundOnceAndShowsTheAd()
	{
		string prefs = NewPrefs();
		// With no input for 90 s the round ends. Going to the menu then writes the prefs file with
		// the play time and money.
		string output = Run(Play + ";wait 90;show;click Game ToMenu;wait 1", prefs);
		string[] s = Screen(output);
		Assert.Equal("GameOver", Text(s, "TxtGameState"));
		Assert.Equal("0", Text(s, "TxtLevelReached"));
		Assert.Equal("0", Text(s, "TxtLootCollected"));
		Assert.Contains("HandleInterstitialOpened event received", output);
		Assert.Contains("HandleInterstitialClosed event received", output);
		string saved = File.ReadAllText(prefs);
		// The value of the "overallPlayTime=" line in the saved prefs.
		int playTime = int.Parse(saved.Split('\n').First(l => l.StartsWith("overallPlayTime=")).Split('=')[1]);
		Assert.InRange(playTime, 30, 92);
		Assert.Contains("money=500", saved);

		string stats = Run("click Menu GoToStats;wait 1;show", prefs);
		Assert.Equal(playTime.ToString(), Text(Screen(stats), "PlayTime"));

		// The next game over in the same session shows a new ad.
		string twice = Run(Play + ";wait 90;click Game ToMenu;wait 1;" + Play + ";wait 90");
		// Splitting on the marker gives one more piece than there are occurrences, so 2 means two
		// ads opened.
		Assert.Equal(2, twice.Split("HandleInterstitialOpened").Length - 1);
	}

	[Fact]
	public void PauseStopsTimeAndCountdownResumesOrMenuSaves()
	{
		string prefs = NewPrefs();
		// Screens: paused; 2 s later (the timer has not moved); countdown at 3; 1.2 s on at 2; 2 s
		// on, playing again with less rage; then the menu after pausing and leaving.
		List<string[]> s = Screens(Run(Play + ";click Game PauseGame;show;wait 2;show;click ResumeCountDown BeginCountdown;show;wait 1.2;show;wait 2;show;"
			+ "click Game PauseGame;click Game ToMenu;wait 1;show", prefs));
		Assert.NotNull(Line(s[0], "PnlPaused"));
		Assert.Equal(Rage(s[0]), Rage(s[1]));
		Assert.Equal("3", Text(s[2], "TxtCountDown"));
		Assert.Equal("2", Text(s[3], "TxtCountDown"));
		Assert.Equal("Play", Text(s[4], "TxtGameState"));
		Assert.True(Rage(s[4]) < Rage(s[1]));
		Assert.Equal("== menu", s[5][0]);
		Assert.Contains("overallPlayTime=", File.ReadAllText(prefs));
	}

	[Fact]
	public void CriticalSpotDealsDoubleDamage()
	{
		string wave = PlayWithItems + ";wait 4.1";
		string[] s = Screen(Run(wave + ";show"));
		// The same seed and commands give the same wave in each run, so a spot found here is
		// tapped in fresh runs below.
		string normal = Named(s, "Attack").First(a => Line(s, a).Contains("[sprite attack]"));
		string critical = Named(s, "Attack").First(a => Line(s, a).Contains("[sprite critical]"));
		Assert.Equal("8/20", Text(Screen(Run(wave + ";tap " + normal + ";show")), "TxtBarHp"));
		// At attack 12 a normal spot takes 20 to 8. A critical spot deals 24, and the bar shows 0.
		Assert.Equal("0/20", Text(Screen(Run(wave + ";tap " + critical + ";show")), "TxtBarHp"));
	}

	[Fact]
	public void KillingUppercutKillsRatherThanFlinches()
	{
		// Items make the meter build by 6 a key; one spot (12) and one uppercut (5) leave 3, the next uppercut kills.
		string wave = PlayWithItems + ";" + Keys("Space", 9) + ";swipe;wait 1;";
		string[] s = Screen(Run(wave + "wait 3.1;show"));
		string normal = Named(s, "Attack").First(a => Line(s, a).Contains("[sprite attack]"));
		List<string[]> after = Screens(Run(wave + "wait 3.1;tap " + normal + ";wait 0.5;show;swipe;wait 1.1;show"));
		Assert.Equal("3/20", Text(after[0], "TxtBarHp"));
		Assert.Single(Named(after[0], "Injury"));
		Assert.Equal("0/20", Text(after[1], "TxtBarHp"));
		Assert.Equal("1", Text(after[1], "TxtKo"));
		Assert.Single(Named(after[1], "Injury"));
	}

	[Fact]
	public void BlockButtonQuadrantStaysFreeAndBlockClearsItsSide()
	{
		// The third priming comes with red spots up; early taps one at a time show which block button came up.
		string atPriming = Play + ";" + Wait(TenthsUntil(Play, Primes(3)));
		List<string[]> taps = Screens(Run(atPriming + ";" + TapEach("Block", 4)));
		int block = taps.FindIndex(x => Named(x, "Early(Clone)").Any());
		Assert.InRange(block, 0, 3);
		List<string[]> s = Screens(Run(atPriming + ";" + string.Join(";", Enumerable.Repeat("wait 0.1;show", 10))));
		// For the next second no spot shows in that button's quadrant.
		Assert.All(s, x => Assert.DoesNotContain(block, Named(x, "Attack").Select(Quadrant)));
		Assert.NotEmpty(Named(s[0], "Attack"));

		// A good block clears the spots on its side only.
		List<string[]> blocked = Screens(Run(atPriming + ";wait 0.5;show;tap Block" + block + ";show"));
		// A good block must remove the spots on its own side, both left and right being told by
		// even quadrant, and leave the other side's spots in the same order.
		bool left = block % 2 == 0;
		Assert.Contains(Named(blocked[0], "Attack"), a => (Quadrant(a) % 2 == 0) == left);
		Assert.DoesNotContain(Named(blocked[1], "Attack"), a => (Quadrant(a) % 2 == 0) == left);
		Assert.Equal(Named(blocked[0], "Attack").Where(a => (Quadrant(a) % 2 == 0) != left), Named(blocked[1], "Attack"));
	}

	[Fact]
	public void FlinchCancelsTheAttackQueuedByALateBlockOrThePunchsRecovery()
	{
		// The same 13 presses as in the swipe test make an uppercut ready.
		string meter = Play + ";" + Keys("Space", 13);
		// The swipe just after a Late marker flinches the enemy, and the hit the late block let
		// through never lands: the player stays at 100.
		List<string[]> s = Screens(Run(meter + ";" + Wait(TenthsUntil(meter, Primes(1))) + ";wait 1.05;swipe;show;wait 0.6;show"));
		Assert.NotEmpty(Named(s[0], "Late(Clone)"));
		Assert.Single(Named(s[1], "Injury"));
		Assert.Equal(100, PlayerHp(s[1]));

		// A flinch right after a punch lands outlasts the punch's half-second recovery.
		string landed = meter + ";" + Wait(TenthsUntil(meter, x => PlayerHp(x) < 100));
		Assert.Contains("[anim Flinch]", Line(Run(landed + ";swipe;wait 0.55;show"), "Enemy"));
	}

	[Fact]
	public void TimeBonusAddsFiveSecondsCappedAtTheSuperChargeTime()
	{
		// Debug key D drops a time bonus; it flies for a second.
		List<string[]> s = Screens(Run("click Menu GoToPlay;wait 0.6;key D;wait 1.2;show;wait 10;show;key D;wait 1.1;show"));
		Assert.Equal(20f, Rage(s[0]));
		Assert.InRange(Rage(s[2]) - Rage(s[1]), 3.8f, 5f);
	}

	[Fact]
	public void TitleMusicStopsWhenTheFightLoads()
	{
		Assert.Null(Line(Run("click Menu GoToPlay;wait 1;show"), "TitleBgm"));
	}
}
