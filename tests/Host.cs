using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>Runs the host program as a user does: commands on standard input, the screen on standard output.</summary>
static class Host
{
	/// <summary>A PlayerPrefs file of the test's own, empty until a run writes it.</summary>
	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	/// <summary>Standard output of one run; the test fails when the stand-in prints an exception.</summary>
	public static string Run(string commands, string prefs = null, int seed = 1)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "example.dll"), "--prefs", prefs ?? NewPrefs(), "--seed", seed.ToString() })
			psi.ArgumentList.Add(arg);
		using Process p = Process.Start(psi);
		Task<string> output = p.StandardOutput.ReadToEndAsync();
		Task<string> error = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(commands.Replace(";", "\n"));
		p.StandardInput.Close();
		Assert.True(p.WaitForExit(120000), "the host did not end");
		Assert.DoesNotContain("Exception", error.Result);
		return output.Result;
	}

	/// <summary>Each screen that show printed, as its lines (with what the game printed after it).</summary>
	public static List<string[]> Screens(string output)
	{
		List<List<string>> screens = new List<List<string>>();
		foreach (string line in output.Split('\n').Select(l => l.TrimEnd()))
		{
			if (line.StartsWith("== "))
				screens.Add(new List<string>());
			if (screens.Count > 0)
				screens[screens.Count - 1].Add(line);
		}
		return screens.Select(l => l.ToArray()).ToList();
	}

	/// <summary>The last screen that show printed.</summary>
	public static string[] Screen(string output)
	{
		return Screens(output).Last();
	}

	/// <summary>The line of a screen for the GameObject of that name, or null when it does not show.</summary>
	public static string Line(string[] screen, string name)
	{
		return screen.Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + ":") || l.StartsWith(name + " ["));
	}

	public static string Line(string output, string name)
	{
		return Line(Screen(output), name);
	}

	/// <summary>The text on GameObject name.</summary>
	public static string Text(string[] screen, string name)
	{
		string line = Line(screen, name);
		return line == null ? null : line.Substring(line.IndexOf(':') + 1).Trim();
	}

	/// <summary>How many GameObjects of a screen have names that start with prefix.</summary>
	public static List<string> Named(string[] screen, string prefix)
	{
		return screen.Select(l => l.Trim().Split(' ', ':')[0]).Where(n => n.StartsWith(prefix)).ToList();
	}

	/// <summary>Taps name0..name(count-1); a tap on one that does not show only prints an error line.</summary>
	public static string TapAll(string name, int count)
	{
		return string.Join(";", Enumerable.Range(0, count).Select(i => "tap " + name + i));
	}

	public static string Wait(int tenths)
	{
		return string.Join(";", Enumerable.Repeat("wait 0.1", tenths));
	}

	/// <summary>
	/// Runs commands, then a screen every tenth of a second; the number of tenths until one fits. As runs
	/// with the same seed and commands are the same, the commands plus Wait(that number) reach that screen.
	/// </summary>
	public static int TenthsUntil(string commands, Func<string[], bool> fits, int max = 300, int seed = 1)
	{
		string polls = string.Join(";", Enumerable.Repeat("wait 0.1;show", max));
		List<string[]> screens = Screens(Run(commands + ";" + polls, null, seed));
		int i = screens.FindIndex(s => fits(s));
		Assert.True(i >= 0, "no screen fits");
		return i + 1;
	}
}
