using System.IO;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The program's preferences: PreferencesManager writes Preferences.xml in the application data
	/// folder and a new manager reads it back. The class has no other folder, so the test keeps a
	/// copy of any file there and puts it back afterwards.
	/// </summary>
	public class PreferencesTests
	{
		[Fact]
		public void AChangedPreferenceIsSavedAndLoadedBackByANewManager()
		{
			string file = Path.Combine(AssemblyInfo.GetApplicationDataPath(), "Preferences.xml");
			byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				var saving = new PreferencesManager();
				saving.SetDefaultPreferences();
				saving.Preferences.CommunicationMode = CommunicationMode.ArtNet;
				saving.Preferences.ShowConnectionSettingsWindow = ShowConnectionSettings.NeverOnStartUp;
				saving.Preferences.AutomaticScan = true;
				saving.Preferences.LastCustomMbFile = "banks.xml";
				saving.Preferences.ProxyPort = 8080;
				saving.SavePreferences();

				var loading = new PreferencesManager();
				Assert.False(loading.Preferences.AutomaticScan);
				loading.LoadPreferences();

				Assert.Equal(CommunicationMode.ArtNet, loading.Preferences.CommunicationMode);
				Assert.Equal(CommLayerInterface.CommType.ArtNet, loading.Preferences.SelectedProtocol);
				Assert.Equal(ShowConnectionSettings.NeverOnStartUp, loading.Preferences.ShowConnectionSettingsWindow);
				Assert.True(loading.Preferences.AutomaticScan);
				Assert.Equal("banks.xml", loading.Preferences.LastCustomMbFile);
				Assert.Equal((ushort?)8080, loading.Preferences.ProxyPort);
				Assert.True(loading.Preferences.WriteAndVerify);
			}
			finally
			{
				if (before != null)
				{
					File.WriteAllBytes(file, before);
				}
				else
				{
					File.Delete(file);
				}
			}
		}
	}
}
