using System;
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

	/// <summary>The lines of the last screen that show printed.</summary>
	public static string[] Screen(string output)
	{
		string last = output.Substring(output.LastIndexOf("== ", StringComparison.Ordinal));
		return last.Split('\n').Select(l => l.TrimEnd()).TakeWhile(l => l.Length > 0).ToArray();
	}

	/// <summary>The line of the last screen for the GameObject of that name, or null when it does not show.</summary>
	public static string Line(string output, string name)
	{
		return Screen(output).FirstOrDefault(l => l.Trim() == name || l.Trim().StartsWith(name + ":") || l.Trim().StartsWith(name + " ["));
	}
}
