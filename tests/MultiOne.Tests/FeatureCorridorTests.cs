using System.Threading;
using CommLayer;
using FeatureCorridor;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The corridor plug-in (part FeatureCorridor) as FeaturePluginLoader loads it, against the DALI
	/// stand-in: its "WriteValues" script keeps the settings at locations 4 to 10 of bank 0x6406 (bank 100,
	/// DTR2 6): normal level, background level, fade time, prolong time, activation time, fade delay time,
	/// enabled.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCorridorTests
	{
		private const string Gear = "{ \"shortAddress\": 26, \"randomAddress\": \"0x266406\", \"memoryBanks\": { \"100.6\": \"0A 00 FF 00 28 0A 03 0C 05 04 01\" } }";

		[Fact]
		public void SettingsAreReadFromTheBankIntoTheModelAndAChangedLevelIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.CorridorMode.FeatureId);
				var model = (CorridorViewModel)plugin.GetViewModel(1);
				model.HasFadeDelayTime = true;
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(26);
				handler.TempModel = (CorridorViewModelData)model.Clone();
				var done = new Semaphore(0, 20);
				bool result = true;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result &= e.Result; done.Release(); };
				handler.FeatureDataWritten += (s, e) => { result &= e.Result; done.Release(); };
				handler.Script = plugin.GetScript("WriteValues", CommunicationManager.Instance);

				handler.ReadEnabled();
				handler.ReadConfiguration();
				for (int i = 0; i < 7; i++)
					Assert.True(done.WaitOne(10000));
				Assert.True(result);
				var read = (CorridorViewModelData)handler.TempModel;
				Assert.True(read.FeatureEnabled);
				Assert.Equal(new[] { 40, 10, 3, 12, 5, 4 }, new[] { read.NormalLevel.Value, read.BackGroundLevel.Value, read.FadeTime.Value, read.ProlongTime.Value, read.ActivationTime.Value, read.FadeDelayTime.Value });

				model.Copy(read);
				model.NormalLevel.Value = 50;
				handler.WriteConfiguration();
				for (int i = 0; i < 6; i++)
					Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 50, 10, 3, 12, 5, 4, 1 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(26), 0x6406, 4, 7));
			}
		}

		[Fact]
		public void TheMaximumNormalLevelIsWritten()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.CorridorMode.FeatureId);
				var model = (CorridorViewModel)plugin.GetViewModel(1);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				handler.WriteNode = DaliFeatureBus.Driver(26);
				var done = new Semaphore(0, 20);
				bool result = true;
				handler.FeatureDataWritten += (s, e) => { result &= e.Result; done.Release(); };
				handler.Script = plugin.GetScript("WriteValues", CommunicationManager.Instance);

				model.NormalLevel.Value = FeatureSet.MaximumVolumeLevel;
				model.BackGroundLevel.Value = 10;
				model.FadeTime.Value = 3;
				model.ProlongTime.Value = 12;
				model.ActivationTime.Value = 5;
				handler.WriteConfiguration();
				for (int i = 0; i < 5; i++)
					Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { (byte)FeatureSet.MaximumVolumeLevel }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(26), 0x6406, 4, 1));
			}
		}
	}
}
