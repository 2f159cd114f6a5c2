/*
 * Runs the host program on the menu and the scenes next to it. The tests check start-up output and
 * the ad banner, quitting by the back key or by end of input (both save), mute toggles kept in the
 * prefs file and carried into the fight, the stats screen, and the title music object surviving
 * scene changes. A test that passes one prefs path to several runs relies on the file the earlier
 * run wrote.
 */
using System.Linq;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheMenuWithMoneyAndLoadsTheBanner()
	{
		string output = Host.Run("show");
		Assert.Contains("Player Data Initialize", output);
		Assert.Contains("HandleAdLoaded event received.", output);
		Assert.Equal("== menu", Host.Screen(output)[0]);
		Assert.Equal("TxtMoney: 500", Host.Line(output, "TxtMoney").Trim());
		Assert.Null(Host.Line(output, "PnlQuit"));
	}

	[Fact]
	public void BackKeyShowsQuitPanelAndQuitSaves()
	{
		string output = Host.Run("key Escape;show;click Menu Quit;show");
		Assert.NotNull(Host.Line(output, "PnlQuit"));
		Assert.Contains("Saving On Quit", output);
		// The run ended at Quit: the second show printed nothing.
		Assert.Single(output.Split('\n'), l => l.StartsWith("== "));
	}

	[Fact]
	public void EndOfInputQuitsAndSaves()
	{
		string prefs = Host.NewPrefs();
		// Empty input ends the run at once, and the prefs file then holds the starting money.
		Assert.Contains("Saving On Quit", Host.Run("", prefs));
		Assert.Contains("money=500", System.IO.File.ReadAllText(prefs));
	}

	[Fact]
	public void MuteChoicesToggleAndLastIntoTheNextRun()
	{
		string prefs = Host.NewPrefs();
		string output = Host.Run("click AudioSettings ToggleMuteMusic;click AudioSettings ToggleMuteSound;show", prefs);
		Assert.Contains("[sprite musicOff]", Host.Line(output, "BtnMusic"));
		Assert.Contains("[sprite soundOff]", Host.Line(output, "BtnSound"));

		// The fight applies the stored choices to its own music and sounds.
		output = Host.Run("click Menu GoToPlay;wait 1;show", prefs);
		Assert.Contains("[volume 0]", Host.Line(output, "AudioBgm"));
		Assert.Contains("[volume 0]", Host.Line(output, "AudioRed"));

		output = Host.Run("show;click AudioSettings ToggleMuteMusic;show", prefs);
		// The output up to the last header holds only the first screen, taken before the music
		// toggle.
		Assert.Contains("[sprite musicOff]", Host.Line(output.Substring(0, output.LastIndexOf("== ")), "BtnMusic"));
		Assert.Contains("[sprite musicOn]", Host.Line(output, "BtnMusic"));
		Assert.Contains("[sprite soundOff]", Host.Line(output, "BtnSound"));
	}

	[Fact]
	public void StatsShowLifetimeFiguresAndLeadBackToTheMenu()
	{
		string output = Host.Run("click Menu GoToStats;wait 1;show");
		Assert.Equal("== stats", Host.Screen(output)[0]);
		Assert.Equal("EnemiesDefeated: 0", Host.Line(output, "EnemiesDefeated").Trim());
		Assert.Equal("PlayTime: 0", Host.Line(output, "PlayTime").Trim());

		output = Host.Run("click Menu GoToStats;wait 1;click SceneTransistor FadeToScene menu;wait 1;show");
		Assert.Equal("== menu", Host.Screen(output)[0]);
	}

	[Fact]
	public void TitleMusicIsKeptAcrossMenuScenes()
	{
		string output = Host.Run("click Menu GoToStats;wait 1;show;click SceneTransistor FadeToScene menu;wait 1;show");
		// Title music is still up on the stats screen. After going back, the menu holds just one
		// TitleBgm, not a second copy.
		Assert.NotNull(Host.Line(Host.Screen(output.Substring(0, output.LastIndexOf("== "))), "TitleBgm"));
		Assert.Single(Host.Named(Host.Screen(output), "TitleBgm"));
	}
}
