using System;
using System.IO;
using System.Reflection;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The choice MainForm.InitializeConnectionSettings makes at start for the DALI protocol, step by
	/// step through SettingsController and the shared CommunicationManager, with the DALI stand-in
	/// either without its bus file (no interface) or with it (one interface). SettingsController,
	/// SettingsViewModel and ApplicationState are internal to the program and its build writes no
	/// InternalsVisibleTo (GenerateAssemblyInfo is off), so they are reached by reflection.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class StartConnectionSettingsTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static object New(string type, params object[] arguments)
		{
			return Activator.CreateInstance(typeof(PreferencesManager).Assembly.GetType("MultiOne." + type), Members, null, arguments, null);
		}

		private static object Call(object target, string method, params object[] arguments)
		{
			return target.GetType().GetMethod(method, Members).Invoke(target, arguments);
		}

		private static object Get(object target, string property)
		{
			return target.GetType().GetProperty(property, Members).GetValue(target);
		}

		private static void Set(object target, string property, object value)
		{
			target.GetType().GetProperty(property, Members).SetValue(target, value);
		}

		private static ICommHandler DaliHandlerOnBus(string busFile)
		{
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			handler.Disconnect();
			return handler;
		}

		/// <summary>
		/// The start as MainForm runs it for DALI, with no connection settings file: the controller
		/// reads the handler settings and the manager resolves the connection to use.
		/// </summary>
		private static void Start(string busFile, ShowConnectionSettings showWindow, Action<object, object, object, Tuple<CommType, string, string>, int> check)
		{
			string settingsFile = Path.Combine(AssemblyInfo.GetApplicationDataPath(), "DaliSettings.xml");
			byte[] before = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
			File.Delete(settingsFile);
			try
			{
				DaliHandlerOnBus(busFile);
				ICommunicationManager manager = CommunicationManager.Instance;
				var preferences = new PreferencesManager();
				preferences.SetDefaultPreferences();
				preferences.Preferences.CommunicationMode = CommunicationMode.DALI;
				preferences.Preferences.ShowConnectionSettingsWindow = showWindow;
				object state = New("ApplicationState", preferences, ApplicationProfile.Expert);
				object viewModel = New("SettingsViewModel");
				object controller = New("SettingsController", preferences, manager, viewModel, state);

				Call(controller, "InitConnectionSettings");
				int interfacesConnected = manager.GetConnectedInterfaces().Count;
				string interfaceStored = (string)Call(controller, "GetInterfaceFromSettings", Get(viewModel, "CommunicationSettings"));
				string portStored = (string)Call(controller, "GetPortFromCommunicationSettings", Call(controller, "GetFileSettings"));
				var resolved = manager.GetConnectionSettings(new Tuple<CommType, string, string>(CommType.Dali, interfaceStored, portStored));
				check(controller, viewModel, state, resolved, interfacesConnected);
				Call(controller, "TerminateConnectionSettings");
			}
			finally
			{
				File.Delete(settingsFile);
				if (before != null)
				{
					File.WriteAllBytes(settingsFile, before);
				}
			}
		}

		private static string CopyOfBus()
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bus.json"), busFile);
			return busFile;
		}

		[Fact]
		public void WithoutAnInterfaceNothingIsResolvedAndNeverOnStartUpConnectsToNothingWithoutTheSettingsWindow()
		{
			Start(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".missing"), ShowConnectionSettings.NeverOnStartUp, (controller, viewModel, state, resolved, interfacesConnected) =>
			{
				Assert.Equal(new Tuple<CommType, string, string>(CommType.Dali, string.Empty, string.Empty), resolved);
				Assert.False((bool)Get(controller, "SettingsLoaded"));

				// DALI with no interface or port resolved and NeverOnStartUp: the handler picks its own.
				ICommHandler handler = CommunicationManager.Instance.GetCommunicationHandler(resolved.Item1);
				Set(viewModel, "CommunicationSettings", handler.ChangeInterfaceAndPortInSettings(string.Empty, string.Empty));
				Call(controller, "ConnectToProtocol");

				Assert.NotEqual(InterfaceConnectionStatus.Connected, handler.GetConnectionStatus().InterfaceConnectionStatus);
				Assert.Equal(string.Empty, Get(state, "SelectedInterface"));
				Assert.Equal(CommunicationMode.DALI, Get(viewModel, "SelectedMode"));
			});
		}

		[Fact]
		public void WithOneInterfaceItsInterfaceAndPortAreResolvedSavedAndConnectedWithoutTheSettingsWindow()
		{
			string preferencesFile = Path.Combine(AssemblyInfo.GetApplicationDataPath(), "Preferences.xml");
			byte[] preferencesBefore = File.Exists(preferencesFile) ? File.ReadAllBytes(preferencesFile) : null;
			try
			{
				Start(CopyOfBus(), ShowConnectionSettings.WhenMissingInterfaces, (controller, viewModel, state, resolved, interfacesConnected) =>
				{
					Assert.Equal(1, interfacesConnected);
					Assert.Equal(new Tuple<CommType, string, string>(CommType.Dali, "IOLab-DaliBuster2", "Connected"), resolved);
					Assert.Equal("DALI_BUSTER2", Get(state, "SelectedInterface"));

					// The else branch of MainForm: nothing was stored, so the resolved connection is
					// saved, then settings for it are made and the protocol connected.
					ICommHandler handler = CommunicationManager.Instance.GetCommunicationHandler(resolved.Item1);
					Assert.False(handler.FindSelectedPort(string.Empty, string.Empty));
					Set(state, "SelectedInterface", resolved.Item2);
					Call(controller, "SetSelectedProtocol", CommunicationMode.DALI);
					Call(controller, "SetPortToCommunicationSettings", resolved.Item3);
					Call(controller, "Save");
					Call(controller, "Refresh");
					Set(viewModel, "CommunicationSettings", handler.ChangeInterfaceAndPortInSettings(resolved.Item2, resolved.Item3));
					Call(controller, "ConnectToProtocol");

					bool interfaceFound = handler.GetConnectionStatus().InterfaceConnectionStatus == InterfaceConnectionStatus.Connected;
					Assert.True(interfaceFound);
					Assert.Equal("DALI_BUSTER2", Get(state, "SelectedInterface"));
					var saved = (CommunicationSetting)Call(controller, "GetFileSettings");
					Assert.Equal("DALI_BUSTER2", saved.Groups[0].Values[0].ChosenValue.Value);
					var reloaded = new PreferencesManager();
					reloaded.LoadPreferences();
					Assert.Equal(CommunicationMode.DALI, reloaded.Preferences.CommunicationMode);
					// With one interface and a connection made, WhenMissingInterfaces opens no window.
					Assert.False(interfacesConnected > 1 || interfacesConnected == 0 || !interfaceFound);
				});
			}
			finally
			{
				File.Delete(preferencesFile);
				if (preferencesBefore != null)
				{
					File.WriteAllBytes(preferencesFile, preferencesBefore);
				}
			}
		}
	}
}
