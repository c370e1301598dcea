using System;
using System.Collections.Generic;
using System.Threading;
using CommLayer;
using FeatureDynadimmer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Dynadimmer part: its schedule rule (ScheduleValidator, through the view model's data class) and its two
	/// plug-ins as FeaturePluginLoader loads them. The whole Dynadim model is never valid here: MidnightOffset takes its
	/// limits from the undecoded ChangeFlags table (84..85, value 0), so only the schedule is asserted; the Dynadim
	/// scripts' banks come from that table too, so its plug-in is tested by its data handler's file rule. The LED
	/// script's banks are 95, 96 and 97 (DALI bank 0 sub-banks here, which the stand-in keeps read-only), so its
	/// plug-in is read from the stand-in only.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDynadimmerTests
	{
		// Bank 0.95: scenes from location 3, six bytes each (hour, minute, level); 0.96: midnight line 300 at 26.
		private const string LedGear = "{ \"shortAddress\": 41, \"randomAddress\": \"0x41A0B0\", \"memoryBanks\": { "
			+ "\"0.95\": \"1F 00 FF 14 1E FF 00 00 00 17 00 00 00 00 00 05 0F 00 00 00 00 05 0F 00 00 00 00 00 00 00 00 00\", "
			+ "\"0.96\": \"1F 00 FF 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 01 2C 00 00 00 00\" } }";

		[Fact]
		public void TheLedPluginReadsTheMidnightLineAndTheScenesFromTheDriverIntoTheViewModel()
		{
			using (new DaliFeatureBus.Scope(LedGear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.DynadimLed.FeatureId);
				var model = (DynadimmerViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var received = new HashSet<string>();
				var both = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) =>
				{
					handler.HandleFeatureDataReceived(e.FeatureName);
					lock (received)
					{
						received.Add(e.FeatureName);
						if (received.Contains(FeatureSet.DynadimLed.MidnightLine) && received.Contains(FeatureSet.DynadimLed.Scenes))
							both.Set();
					}
				};
				handler.Script = plugin.GetScript(FeatureSet.DynadimLed.Script.DimControlScriptId, CommunicationManager.Instance);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(41);
				handler.TempModel = (FeatureViewModel)model.Clone();

				handler.ReadConfiguration();

				Assert.True(both.Wait(20000));
				var got = (DynadimmerViewModelData)handler.TempModel;
				Assert.Equal(300, got.MidnightOffset.Value);
				Assert.Equal(new TimeSpan(20, 30, 0), got.Schedule.Parameters[0].Time.Value.TimeOfDay);
				Assert.Equal(new TimeSpan(23, 0, 0), got.Schedule.Parameters[1].Time.Value.TimeOfDay);
				Assert.Equal(new TimeSpan(5, 15, 0), got.Schedule.Parameters[2].Time.Value.TimeOfDay);
			}
		}

		[Fact]
		public void TheLedPluginReadsTheScenesDutyCyclesAsPercentLevels()
		{
			// Scene levels 0xFF, 0x80 and 0x00: full, half and off.
			const string gear = "{ \"shortAddress\": 41, \"randomAddress\": \"0x41A0B0\", \"memoryBanks\": { "
				+ "\"0.95\": \"1F 00 FF 14 1E FF 00 00 00 17 00 80 00 00 00 05 0F 00 00 00 00 05 0F 00 00 00 00 00 00 00 00 00\" } }";
			using (new DaliFeatureBus.Scope(gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.DynadimLed.FeatureId);
				var model = (DynadimmerViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var read = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) =>
				{
					handler.HandleFeatureDataReceived(e.FeatureName);
					if (e.FeatureName == FeatureSet.DynadimLed.Scenes)
						read.Set();
				};
				handler.Script = plugin.GetScript(FeatureSet.DynadimLed.Script.DimControlScriptId, CommunicationManager.Instance);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(41);
				handler.TempModel = (FeatureViewModel)model.Clone();

				handler.ReadConfiguration();

				Assert.True(read.Wait(20000));
				var got = (DynadimmerViewModelData)handler.TempModel;
				Assert.Equal(100, got.Schedule.Parameters[0].DimLevel.Value);
				Assert.Equal(50, got.Schedule.Parameters[1].DimLevel.Value);
				Assert.Equal(0, got.Schedule.Parameters[2].DimLevel.Value);
			}
		}

		[Fact]
		public void TheDynadimPluginLoadsNoFileThatLacksTheScheduleItems()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dynadim.FeatureId);
			Assert.Equal("DynadimScenesFeature", plugin.GetScript(FeatureSet.Dynadim.Script.ScheduleScriptId, CommunicationManager.Instance).GetType().Name);
			var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
			var errors = new List<string>();
			handler.ErrorMessage += (s, e) => errors.Add(e.Message);

			Assert.Null(((IFileDataHandler)handler).SetFeatureData(new FeatureData(FeatureSet.Dynadim.FeatureId, null, 1), true, true));
			Assert.Single(errors);
		}

		[Fact]
		public void TheDynadimScheduleScriptWritesTheCallersScenesWithoutAddingItsPaddingToThem()
		{
			using (new DaliFeatureBus.Scope(LedGear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dynadim.FeatureId);
				var script = plugin.GetScript(FeatureSet.Dynadim.Script.ScheduleScriptId, CommunicationManager.Instance);
				var written = new ManualResetEventSlim();
				script.FeatureWritten += (s, e) => written.Set();
				var scenes = new List<DynadimScriptScene> { new DynadimScriptScene(0, 50, 20, 30) };

				// ApplyScenes is the script's (internal) Dynadim entry point for a scene list.
				script.GetType().GetMethod("ApplyScenes").Invoke(script, new object[] { scenes, DaliFeatureBus.Driver(41), 10 });

				Assert.True(written.Wait(20000));
				Assert.Single(scenes);
			}
		}

		private static DynadimScene Scene(int hour, int level)
		{
			var scene = new DynadimScene();
			// A time of day on the date the scene's own limits use.
			scene.Time.Value = scene.Time.Min.AddHours(hour);
			scene.DimLevel.Value = level;
			scene.FadeTime.Value = 0;
			return scene;
		}

		[Fact]
		public void AScheduleThatGoesBackInTimeIsInvalidAtTheEarlierScene()
		{
			var model = new DynadimmerViewModelData(FeatureSet.Dynadim.FeatureId, FeatureSet.Dynadim.ShortName);
			model.Schedule.Parameters.Add(Scene(15, 100));
			model.Schedule.Parameters.Add(Scene(18, 70));
			model.Validate();
			Assert.True(model.Schedule.IsValid);

			model.Schedule.Parameters.Add(Scene(17, 50));
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.Schedule.Parameters[2].Time.Status);
			Assert.False(string.IsNullOrEmpty(model.Schedule.Parameters[2].Time.StatusMessage));
			Assert.Equal(ParameterStatus.Valid, model.Schedule.Parameters[1].Time.Status);
			Assert.False(model.Schedule.IsValid);
		}

		[Fact]
		public void ScenesAddedByTheModelAreValidAndAStepBackInTimeIsNot()
		{
			var model = new DynadimmerViewModelData(FeatureSet.Dynadim.FeatureId, FeatureSet.Dynadim.ShortName);
			model.TimeBased.Value = true;
			model.NewSchedule();
			model.AddScene();
			model.AddScene();
			model.Validate();
			Assert.Equal(3, model.Schedule.Parameters.Count);
			Assert.True(model.Schedule.IsValid);

			model.AddScene();
			model.Schedule.Parameters[3].Time.Value = model.Schedule.Parameters[2].Time.Value.AddHours(-1);
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.Schedule.Parameters[3].Time.Status);
			Assert.False(model.Schedule.IsValid);
		}
	}
}
