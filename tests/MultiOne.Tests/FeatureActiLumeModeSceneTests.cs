using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The ActiLume mode, scene and wireless mode plug-ins (part FeatureActiLume) as FeaturesHandler's ActiLume
	/// builders take them from FeaturePluginLoader, against the DALI stand-in: the scene script selects
	/// a group's preset with a command entry in bank 0x6402 (bank 100, DTR2 2) and keeps it at locations
	/// 4 (dim level in bits 1-7, daylight in bit 0) and 5 (override daylight) of bank 0x6410 (DTR2 0x10).
	/// The wireless mode script selects the mode with a command entry in bank 0x643D and keeps hold time (4),
	/// prolong time (7), power-up light status (9), background level (0x0A) and the calibrated setpoint
	/// (0x0E, two bytes) in bank 0x6440, the occupancy mode at location 4 of bank 0x6441.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureActiLumeModeSceneTests
	{
		private const string Gear = "{ \"shortAddress\": 23, \"randomAddress\": \"0x236410\", \"memoryBanks\": { "
			+ "\"100.16\": \"05 00 FF 00 15 01\", \"100.2\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 00\", "
			+ "\"100.64\": \"0F 00 FF 00 0C 00 00 09 00 01 0F 00 00 00 00 11\", \"100.65\": \"04 00 FF 00 02\", "
			+ "\"100.61\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 00\" } }";

		/// <summary>
		/// The handler of the loaded plug-in over a view model made with the builder's special parameter
		/// (the factory's own script data handler names each reading through the hidden FeatureSet names,
		/// whose stand-in lacks these), reading and writing driver 23 through the plug-in's script.
		/// </summary>
		private static FeatureDataHandlerBase Handler(IFeatures feature, object special, Semaphore done, Action<bool> report)
		{
			var model = FeaturesHandlerTests.LoadedPlugin(feature.FeatureId).GetViewModel(1, specialParametersObject: special);
			return FeatureActiLumeGarraNixWiredTests.Handler(feature, model, true, 23, done, report);
		}

		[Fact]
		public void SceneGroupsAreReadFromThePresetBankAndAChangedGroupIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var done = new Semaphore(0, 20);
				bool result = true;
				IDictionary<string, object> scene = new ExpandoObject();
				scene["ActiLumeSceneId"] = 3;
				scene["HasOwp"] = true;
				FeatureDataHandlerBase handler = Handler(FeatureSet.ActiLumeScene, scene, done, r => result &= r);

				handler.ReadConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				// The stand-in keeps one preset, so every group reads the same: dim level 10 with daylight, override.
				var read = ((ActiLumeSceneViewModelData)handler.TempModel).GroupData.Parameters.ToList();
				Assert.All(read, g => Assert.Equal(new object[] { 10, true, true }, new object[] { g.DimLevel.Value, g.EnableDaylight.Value, g.OverrideDaylight.Value }));

				handler.Model.Copy(handler.TempModel);
				var group5 = ((ActiLumeSceneViewModelData)handler.Model).GroupData.Parameters.ToList()[4];
				group5.DimLevel.Value = 20;
				group5.OverrideDaylight.Value = false;
				handler.WriteConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				// Group 5 is written last: its preset stays in the bank, and its store command (group 5, scene 3) in the command entry.
				Assert.Equal(new byte[] { 0x29, 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(23), 0x6410, 4, 2));
				Assert.Equal(new byte[] { 5, 3, 1, 0x74 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(23), 0x6402, 9, 4));
			}
		}

		[Fact]
		public void WirelessModeSettingsAreReadFromTheModeBanksAndAChangeIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var done = new Semaphore(0, 20);
				bool result = true;
				FeatureDataHandlerBase handler = Handler(FeatureSet.ActiLumeWirelessMode, 5, done, r => result &= r);

				handler.ReadConfiguration();
				for (int i = 0; i < 2; i++)
					Assert.True(done.WaitOne(10000));
				Assert.True(result);
				var read = (ActiLumeWirelessModeViewModelData)handler.TempModel;
				Assert.Equal(new[] { 12, 9, 1, 15, 17, 2 }, new[] { read.HoldTimer.Value, read.ProlongTimer.Value, read.LightStatus.Value,
					read.ProlongTimeBackgroundLevel.Value, read.CalibratedSetpoint.Value, read.GroupData.Parameters[0].OccupancyMode.Value });

				handler.Model.Copy(read);
				var model = (ActiLumeWirelessModeViewModelData)handler.Model;
				model.HoldTimer.Value = 20;
				model.GroupData.Parameters[0].OccupancyMode.Value = 1;
				handler.WriteConfiguration();
				for (int i = 0; i < 2; i++)
					Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 20, 0, 0, 9, 0, 1, 15 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(23), 0x6440, 4, 7));
				Assert.Equal(new byte[] { 1 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(23), 0x6441, 4, 1));
			}
		}
	}
}
