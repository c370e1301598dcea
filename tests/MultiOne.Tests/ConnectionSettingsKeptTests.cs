using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace MultiOne.Tests
{
	[CollectionDefinition(nameof(ConnectionSettingsKeptTests), DisableParallelization = true)]
	public class ConnectionSettingsKeptCollection
	{
	}

	/// <summary>
	/// A new user's first start, with a settings folder of its own: the connection settings window
	/// opens, ArtNet is chosen there and kept, and the next start goes straight to the main window
	/// in ArtNet. It runs alone, so no other program on the display takes its keys.
	/// </summary>
	[Collection(nameof(ConnectionSettingsKeptTests))]
	public class ConnectionSettingsKeptTests
	{
		private static string Run(string arguments)
		{
			var info = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (var process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output.Trim();
			}
		}

		private static string WaitForWindow(string name, int seconds)
		{
			for (int i = 0; i < seconds; i++)
			{
				string found = Run("search --name \"^" + name + "$\"");
				if (found.Length > 0)
				{
					return found.Split('\n')[0];
				}
				Thread.Sleep(1000);
			}
			return null;
		}

		private static Process Start(string exe, string home)
		{
			var info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) };
			info.EnvironmentVariables["MONO_VISUAL_STYLES"] = "gtkplus";
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["HOME"] = home;
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
			// A DALI master without a bus offers no port, so the first start opens the settings window.
			info.EnvironmentVariables["DALIBUSTER2_BUS"] = Path.Combine(home, "no-bus.json");
			Process program = Process.Start(info);
			// One or two mode selectors come first; Enter takes each one's choice.
			for (int i = 0; i < 2; i++)
			{
				string mode = WaitForWindow("Mode", i == 0 ? 90 : 8);
				if (mode == null)
				{
					break;
				}
				Run("windowfocus " + mode);
				Run("key Return");
				Thread.Sleep(3000);
			}
			return program;
		}

		[Fact]
		public void ArtNetChosenInTheConnectionSettingsIsKeptForTheNextStart()
		{
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
			string exe = Path.Combine(root, "MultiOne", "bin", "Debug", "MultiOne.exe");
			string home = Path.Combine(Path.GetTempPath(), "MultiOneSettingsKept" + Guid.NewGuid().ToString("N"));
			string preferences = Path.Combine(home, ".config", "MultiOne", "Preferences.xml");
			string crashLog = Path.Combine(home, ".config", "MultiOne", "CrashDump.log");
			Directory.CreateDirectory(home);
			Process program = Start(exe, home);
			try
			{
				string settings = WaitForWindow("Connection settings", 60);
				Assert.True(settings != null, "the connection settings window did not open on the first start");
				Thread.Sleep(2000);
				// The protocol buttons stand in a row at the window's top (DALI, NFC, ZigBee, ArtNet);
				// OK is at its bottom right.
				Run("mousemove --window " + settings + " 214 36 click 1");
				Thread.Sleep(2000);
				Run("mousemove --window " + settings + " 471 296 click 1");
				Assert.True(WaitForWindow("Network", 60) != null, "the main window did not open");
				Assert.Contains("<CommunicationMode>ArtNet</CommunicationMode>", File.ReadAllText(preferences));
				program.Kill();
				program.WaitForExit();

				program = Start(exe, home);
				Assert.True(WaitForWindow("Network", 90) != null, "the main window did not open on the next start");
				Assert.Null(WaitForWindow("Connection settings", 3));
				Assert.Contains("<CommunicationMode>ArtNet</CommunicationMode>", File.ReadAllText(preferences));
				Assert.DoesNotContain("FATAL", File.Exists(crashLog) ? File.ReadAllText(crashLog) : string.Empty);
			}
			finally
			{
				if (!program.HasExited)
				{
					program.Kill();
					program.WaitForExit();
				}
				Directory.Delete(home, true);
			}
		}
	}
}
