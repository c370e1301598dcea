using System;
using System.Collections.Generic;
using System.Threading;
using CommLayer;
using DeviceLayerInterface;
using FeatureClo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CLO and CLO HID plug-ins (part FeatureClo) as FeaturePluginLoader loads them. The CLO manual
	/// script keeps the enabled flag at location 4 of bank 0x6404 (bank 100, DTR2 4); the HID script's
	/// bank and offsets come only from a hidden table, so its data handler's file rule is tested instead.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCloTests
	{
		private const string Gear = "{ \"shortAddress\": 24, \"randomAddress\": \"0x246404\", \"memoryBanks\": { \"100.4\": \"15 00 FF 00 01 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00\" } }";

		[Fact]
		public void CloEnabledFlagIsReadFromTheBankIntoTheModelAndAChangeIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Clo.FeatureId);
				var model = (CLOViewModel)plugin.GetViewModel(1, null, null);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model, null);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(24);
				handler.TempModel = (CLOViewModelData)model.Clone();
				var done = new AutoResetEvent(false);
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
				handler.Script = plugin.GetScript(FeatureGenerics.Scripts.ScriptStrings.CLOManualScript, CommunicationManager.Instance);

				handler.ReadEnabled();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.True(handler.TempModel.FeatureEnabled);

				model.FeatureEnabled = false;
				handler.WriteEnabled();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(24), 0x6404, 4, 1));
			}
		}

		[Fact]
		public void CloDeviceClipIntervalBecomesTheScheduleStepAndZeroIsRefused()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Clo.FeatureId);
			var model = (CLOViewModel)plugin.GetViewModel(1, null, null);

			plugin.InitializeViewModel(new DeviceProperties { BurninHoursClipInterval = 500, MaxPowerLevel = 80 }, model);
			Assert.Equal(500, model.StepValue);
			Assert.Equal(80, model.MaxDimLevel);

			Assert.Throws<InvalidOperationException>(() => plugin.InitializeViewModel(new DeviceProperties { BurninHoursClipInterval = 0 }, model));
		}

		[Fact]
		public void CorrectingAScheduleWithTooManyScenesKeepsTheFirstSixteen()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Clo.FeatureId);
			var model = (CLOViewModel)plugin.GetViewModel(1, null, null);
			model.Schedule.Parameters.Clear();
			for (int i = 0; i <= model.MaxNumberOfScenes; i++)
			{
				var scene = new CLOScene(500, 100000, 100);
				scene.WorkingHours.Value = i * 500;
				scene.DimLevel.Value = 100;
				model.Schedule.Parameters.Add(scene);
			}

			model.ValidateAndCorrect();

			Assert.Equal(16, model.Schedule.Parameters.Count);
			Assert.Equal(15 * 500, model.Schedule.Parameters[15].WorkingHours.Value);
		}

		[Fact]
		public void CloScheduleTimeThatDoesNotFitItsByteIsRefusedAsOutOfRange()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Clo.FeatureId);
			var script = (CloScript)plugin.GetScript(FeatureGenerics.Scripts.ScriptStrings.CLOScript, CommunicationManager.Instance);
			var scenes = new List<CloScene> { new CloScene(0, 100), new CloScene(300, 80) };

			Assert.Throws<ArgumentException>(() => script.WriteValues(scenes, DaliFeatureBus.Driver(24)));
		}

		[Fact]
		public void CloHidFileEnabledFlagLoadsAndAFileWithoutItIsRefused()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.CloHid.FeatureId);
			var model = (CloHidViewModel)plugin.GetViewModel(1, null, null);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model, null);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);
			model.FeatureEnabled = true;
			model.Validate();
			FeatureData file = handler.GetFeatureData(true);
			Assert.True(((CloHidViewModelData)handler.SetFeatureData(file, true, true)).FeatureEnabled);
			Assert.Empty(errors);

			file.ItemData.Remove(FeatureSet.CloHid.Enabled);
			Assert.Null(handler.SetFeatureData(file, true, true));
			Assert.Single(errors);
		}
	}
}
