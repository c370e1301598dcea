using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The program as a user starts it: MultiOne.exe under Mono on the test display, driven with
	/// xdotool. Past the mode selector it builds its main window and docked panels. It runs alone,
	/// like the other start test: no program takes its keys, and no test sets environment variables
	/// while it copies the environment (Mono does not guard that copy).
	/// </summary>
	[Collection(nameof(ConnectionSettingsKeptTests))]
	public class ProgramStartTests
	{
		private static string Run(string file, string arguments)
		{
			var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (var process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		private static bool WaitForWindow(string name, int seconds)
		{
			for (int i = 0; i < seconds; i++)
			{
				if (Run("xdotool", "search --name \"^" + name + "$\"").Trim().Length > 0)
				{
					return true;
				}
				Thread.Sleep(1000);
			}
			return false;
		}

		[Fact]
		public void TheProgramStartsPastTheModeSelectorIntoItsMainWindowWithItsPanels()
		{
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
			string exe = Path.Combine(root, "MultiOne", "bin", "Debug", "MultiOne.exe");
			// A settings folder of its own: a first start, whatever other tests left in the user's.
			string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			string crashLog = Path.Combine(home, ".config", "MultiOne", "CrashDump.log");
			var info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) };
			info.EnvironmentVariables["MONO_VISUAL_STYLES"] = "gtkplus";
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["HOME"] = home;
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
			// The DALI stand-in's own bus file beside the exe, not one another test pointed at.
			info.EnvironmentVariables.Remove("DALIBUSTER2_BUS");
			using (var program = Process.Start(info))
			{
				try
				{
					Assert.True(WaitForWindow("Mode", 90), "the mode selector did not open");
					Run("xdotool", "search --name \"^Mode$\" windowfocus key Return");
					Assert.True(WaitForWindow("Network", 90), "the main window's network panel was not built");
					Assert.True(WaitForWindow("Device properties", 10), "the device properties panel was not built");
					Assert.False(program.HasExited, "the program ended");
					Assert.DoesNotContain("FATAL", File.Exists(crashLog) ? File.ReadAllText(crashLog) : string.Empty);
				}
				finally
				{
					if (!program.HasExited)
					{
						program.Kill();
						program.WaitForExit();
					}
				}
			}
		}
	}
}
