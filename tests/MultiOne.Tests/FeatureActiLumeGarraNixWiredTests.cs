using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DevLayer;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.FileHandler;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The wireless ActiLume general, wired mode and wired scene plug-ins (part FeatureActiLume), built by
	/// FeaturesHandler's ActiLume builders through FeaturePluginLoader, against the DALI stand-in. The general settings
	/// are at locations 4 to 25 of bank 0x643F (bank 100, DTR2 63), burn-in at bit 2 of location 9 of bank
	/// 0x643C; a wired mode's values at locations 4 to 19 of bank 0x6440 and its channels' at 4 to 6 of
	/// bank 0x6441; commands go to bank 0x643D. The wired scene's bank is in no file and its location is
	/// an undecoded table entry, so its values go to and from a project file.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureActiLumeGarraNixWiredTests
	{
		private const string CommandEntry = "\"100.61\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 00\"";

		/// <summary>
		/// The infos one of FeaturesHandler's ActiLume builders (AbstractFeatureFactory.BuildFeaturesForActiLume*) builds
		/// for a device that reports the features given (with full functionality or not), each through the
		/// plug-in FeaturePluginLoader found: those of the feature asked for.
		/// </summary>
		internal static List<IFeatureInfo> ActiLumeInfos(string builder, IFeatures feature, bool fullFunctionality, params FeatureSettings[] deviceFeatures)
		{
			var device = new Device(new DeviceNode(ProtocolType.Dali), null, null, ApplicationProfile.Expert, true, null);
			device.Features.AddRange(deviceFeatures);
			var infos = new List<IFeatureInfo>();
			object privileges = Activator.CreateInstance(typeof(FeatureInfo).Assembly.GetType("PrivilegesNative", true), true);
			MethodInfo build = typeof(AbstractFeatureFactory).GetMethod(builder, BindingFlags.Instance | BindingFlags.NonPublic);
			object[] arguments = build.GetParameters().Length == 5
				? new object[] { infos, device.Features, device, privileges, fullFunctionality }
				: new object[] { infos, device.Features, privileges, fullFunctionality };
			build.Invoke(new ExpertFeatureFactory(), arguments.Take(build.GetParameters().Length).ToArray());
			return infos.Where(info => info.Feature.FeatureId == feature.FeatureId).ToList();
		}

		/// <summary>
		/// A handler of the loaded plug-in over the view model the builder made (without full functionality),
		/// with the plug-in's script (given the view model's full functionality flag, as FeaturesHandler's initializers
		/// give it) on driver 40; each read or write of a feature name releases <paramref name="done"/>.
		/// The factory's own handler is wrapped in FeaturesHandler's ScriptDataHandler, whose log names each feature
		/// item through FeatureSet's hidden readable-name table, which knows none of these items.
		/// </summary>
		private static FeatureDataHandlerBase Handler(string builder, IFeatures feature, Semaphore done, Action<bool> report, params FeatureSettings[] deviceFeatures)
		{
			FeatureGenerics.ViewModel.FeatureViewModel model = ActiLumeInfos(builder, feature, false, deviceFeatures).Single().ViewModel;
			return Handler(feature, model, model is FeatureViewModelWithFullFunctionality actiLume ? (object)actiLume.FullFunctionality : null, 40, done, report);
		}

		/// <summary>
		/// A handler of the feature's loaded plug-in over the view model, with the plug-in's script made with
		/// the script parameter, reading and writing the driver at the short address.
		/// </summary>
		internal static FeatureDataHandlerBase Handler(IFeatures feature, FeatureGenerics.ViewModel.FeatureViewModel model, object scriptParameter, byte shortAddress, Semaphore done, Action<bool> report)
		{
			FeatureGenerics.Interfaces.IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(feature.FeatureId);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); report(e.Result); done.Release(); };
			handler.FeatureDataWritten += (s, e) => { report(e.Result); done.Release(); };
			handler.Script = plugin.GetScript(null, CommLayer.CommunicationManager.Instance, scriptParameter);
			handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(shortAddress);
			handler.TempModel = (FeatureGenerics.ViewModel.FeatureViewModel)model.Clone();
			return handler;
		}

		private static void Wait(Semaphore done, int count)
		{
			for (int i = 0; i < count; i++)
				Assert.True(done.WaitOne(10000));
		}

		[Fact]
		public void GarraNixGeneralSettingsAreReadFromTheBanksAndAChangedModeIsWrittenBack()
		{
			// Region 1, mode 2, setpoint 300, IR channel 6, correction factor 30, occupancy override 1; burn-in on.
			const string gear = "{ \"shortAddress\": 40, \"randomAddress\": \"0x40643F\", \"memoryBanks\": { "
				+ "\"100.63\": \"19 00 FF 00 01 02 01 2C 00 06 00 00 00 00 00 00 00 00 00 00 00 00 00 00 1E 01\", "
				+ "\"100.60\": \"09 00 FF 00 00 00 00 00 00 04\", " + CommandEntry + " } }";
			using (new DaliFeatureBus.Scope(gear))
			{
				var done = new Semaphore(0, 10);
				bool result = true;
				FeatureDataHandlerBase handler = Handler("BuildFeaturesForActiLumeGarraNixroup", FeatureSet.ActiLumeGarraNixeneral, done, r => result &= r,
					new FeatureSettings(FeatureSet.ActiLumeGarraNixeneral.FeatureId, 1),
					new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 1), new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 2),
					new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 3));

				handler.ReadConfiguration();
				Wait(done, 2);
				Assert.True(result);
				var read = (ActiLumeGarraNixeneralViewModelData)handler.TempModel;
				Assert.Equal(new object[] { 1, 2, 300, 6, 30, 1, true },
					new object[] { read.Region.Value, read.Mode.Value, read.CalibratedSetpoint.Value, read.IrChannel.Value, read.SetpointCorrectionFactor.Value,
						read.OccupancyModeOverride.Value, read.BurnIn.Value });

				var model = (ActiLumeGarraNixeneralViewModelData)handler.Model;
				model.Copy(read);
				model.Mode.Value = 3;
				model.BurnIn.Value = false;
				handler.WriteConfiguration();
				Wait(done, 2);
				Assert.True(result);
				Assert.Equal(new byte[] { 0x01, 0x03, 0x01, 0x2C, 0x00, 0x06 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(40), 0x643F, 4, 6));
				Assert.Equal(new byte[] { 0x1E, 0x01 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(40), 0x643F, 24, 2));
				// The burn-in command (1) went last: off, then the hundred hours value 2.
				Assert.Equal(new byte[] { 0x00, 0x02, 0x01 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(40), 0x643D, 10, 3));
			}
		}

		[Fact]
		public void GarraNixGeneralFileWithTheValuesButNoBurnInTableIsRefused()
		{
			IFeatureInfo info = ActiLumeInfos("BuildFeaturesForActiLumeGarraNixroup", FeatureSet.ActiLumeGarraNixeneral, true,
				new FeatureSettings(FeatureSet.ActiLumeGarraNixeneral.FeatureId, 1)).Single();
			var errors = new List<string>();
			((FeatureDataHandlerBase)info.FileHandler).ErrorMessage += (s, e) => errors.Add(e.Message);
			// The values table as GetFeatureData writes it (mode 2, IR channel 6, correction factor 30, occupancy override 1),
			// built here: the undecoded table's correction factor limits (min 25, max 21) leave no model valid to save.
			var values = new System.Data.DataTable(FeatureSet.ActiLumeGarraNixeneral.Values);
			foreach (string column in new[] { FeatureSet.ActiLumeGarraNixeneral.Mode, FeatureSet.ActiLumeGarraNixeneral.IrChannel,
				FeatureSet.ActiLumeGarraNixeneral.SetpointCorrectionFactor, FeatureSet.ActiLumeGarraNixeneral.OccupancyModeOverride })
				values.Columns.Add(column, typeof(int));
			values.Rows.Add(2, 6, 30, 1);
			var file = new FeatureData(FeatureSet.ActiLumeGarraNixeneral.FeatureId, null, 1);
			file.ItemData.Add(values.TableName, new FeatureItemData { ItemName = values.TableName, FeatureData = values });

			Assert.Null(info.FileHandler.SetFeatureData(file, true, true));
			Assert.Single(errors);
		}

		[Fact]
		public void WiredModeSettingsAreReadFromTheBanksAndAChangedHoldTimeIsWrittenBack()
		{
			// Hold 5, smart 6, dwell 7, prolong 8, power-up 1, background 9, setpoint 12, cutoff 3; each channel
			// occupancy mode 2, daylight override and regulation, switch-on level 7.
			const string gear = "{ \"shortAddress\": 40, \"randomAddress\": \"0x406440\", \"memoryBanks\": { "
				+ "\"100.64\": \"13 00 FF 00 05 06 07 08 00 01 09 00 00 00 00 0C 00 00 00 03\", "
				+ "\"100.65\": \"06 00 FF 00 02 05 07\", " + CommandEntry + " } }";
			using (new DaliFeatureBus.Scope(gear))
			{
				var done = new Semaphore(0, 10);
				bool result = true;
				// Mode 9 has neither linking nor a fifth group. Without full functionality: with it, a read takes
				// the grace and retention values from the device defaults the plug-in's initializer sets, and
				// those defaults stop at undecoded table entries (linking rows of 4 for the 2 the view model holds).
				FeatureDataHandlerBase handler = Handler("BuildFeaturesForActiLumeWiredGroup", FeatureSet.ActiLumeWiredMode, done, r => result &= r,
					new FeatureSettings(FeatureSet.ActiLumeWiredMode.FeatureId, 1, 9));

				handler.ReadConfiguration();
				Wait(done, 2);
				Assert.True(result);
				var read = (ActiLumeWiredModeViewModelData)handler.TempModel;
				Assert.Equal(new object[] { 5, 6, 7, 8, 1, 9, 12, (byte)3 },
					new object[] { read.HoldTimer.Value, read.SmartTimer.Value, read.DwellTime.Value, read.ProlongTimer.Value, read.LightStatus.Value,
						read.BackgroundLevel.Value, read.CalibratedSetpoint.Value, read.DaylightRegulationCutoff.Value });
				Assert.All(read.GroupData.Parameters.Take(4), group => Assert.Equal(new object[] { 2, true, false, true, 7 },
					new object[] { group.OccupancyMode.Value, group.DaylightOverride.Value, group.DaylightSwitching.Value, group.DaylightRegulation.Value, group.SwitchOnLevel.Value }));

				var model = (ActiLumeWiredModeViewModelData)handler.Model;
				model.Copy(read);
				model.HoldTimer.Value = 11;
				handler.WriteConfiguration();
				Wait(done, 2);
				Assert.True(result);
				Assert.Equal(new byte[] { 0x0B, 0x06, 0x07, 0x08 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(40), 0x6440, 4, 4));
				Assert.Equal(new byte[] { 0x02, 0x05, 0x07 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(40), 0x6441, 4, 3));
			}
		}

		[Fact]
		public void WiredSceneReadWithoutFullFunctionalityTakesTheFiveChannelsTheDeviceGives()
		{
			// The scene script stages each channel's byte at location 8 of bank 0: 5 is dim level 2 with behaviour 5.
			const string gear = "{ \"shortAddress\": 40, \"randomAddress\": \"0x40643D\", \"memoryBanks\": { "
				+ "\"0\": \"1A 00 5E 07 ED FA FF 37 05 01 02 00 00 00 00 00 12 34 56 01 00 08 08 FF 00 01 00\", " + CommandEntry + " } }";
			using (new DaliFeatureBus.Scope(gear))
			{
				var done = new Semaphore(0, 10);
				bool result = true;
				FeatureDataHandlerBase handler = Handler("BuildFeaturesForActiLumeWiredGroup", FeatureSet.ActiLumeWiredScene, done, r => result &= r,
					new FeatureSettings(FeatureSet.ActiLumeWiredScene.FeatureId, 1, 2));

				handler.ReadConfiguration();
				Wait(done, 1);
				Assert.True(result);
				// The script's level lands in the model's DimBehavior and its behaviour in DimLevel, as its write takes them back.
				Assert.All(((ActiLumeWiredSceneViewModelData)handler.TempModel).GroupData.Parameters,
					group => Assert.Equal(new[] { 2, 5 }, new[] { group.DimBehavior.Value, group.DimLevel.Value }));
			}
		}

		[Fact]
		public void WiredSceneSavedToAProjectFileLoadsBackIntoANewModel()
		{
			IFeatureInfo info = ActiLumeInfos("BuildFeaturesForActiLumeWiredGroup", FeatureSet.ActiLumeWiredScene, true,
				new FeatureSettings(FeatureSet.ActiLumeWiredScene.FeatureId, 1, 2)).Single();
			var model = (ActiLumeWiredSceneViewModelData)info.ViewModel;
			Assert.Equal(2, model.Scene);
			model.GroupData.Parameters[3].DimBehavior.Value = 4;
			model.GroupData.Parameters[3].DimLevel.Value = 12;
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

			FeatureFileHandler.SaveFeatureFile(path, new SaveData { ToolVersion = "3.12", Features = { info.FileHandler.GetFeatureData(true) } });
			SaveData saved = FeatureFileHandler.OpenFeatureFile(path);
			File.Delete(path);
			model.GroupData.Parameters[3].DimLevel.Value = 3;

			var loaded = (ActiLumeWiredSceneViewModelData)info.FileHandler.SetFeatureData(saved.Features.Single(), true, true);
			Assert.Equal(4, loaded.GroupData.Parameters[3].DimBehavior.Value);
			Assert.Equal(12, loaded.GroupData.Parameters[3].DimLevel.Value);
			Assert.Equal(2, saved.Features.Single().FeatureIdExtension);
		}
	}
}
