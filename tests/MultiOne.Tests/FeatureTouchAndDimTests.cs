using System.Threading;
using CommLayer;
using FeatureGenerics.ViewModel;
using FeatureTouchAndDim;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureTouchAndDimTests
	{
		// Bank 0x6411 (bank 100, DTR2 17): last location 0x06, lock byte FF; brown-out level at 4, ignore toggle limits at 5, enabled at 6.
		private const string Gear = "{ \"shortAddress\": 34, \"randomAddress\": \"0x34A0B0\", \"memoryBanks\": { \"100.17\": \"06 00 FF 00 03 01 01\" } }";

		// The plug-in's script ids are StringLookup entries, a table not decoded in this tree whose
		// stand-in returns each entry's number: 32505 selects TouchAndDimSetting.
		private const string TouchAndDimSettingScriptId = "32505";

		[Fact]
		public void BankBytesFillTheViewModelAndChangedLevelsAreWrittenAsTheBankBytesTheDriverStores()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.TouchAndDim.FeatureId);
				var model = (TouchAndDimViewModel)plugin.GetViewModel(2);
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(34);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new CountdownEvent(2);
				int failed = 0;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); if (!e.Result) failed++; read.Signal(); };
				var written = new CountdownEvent(2);
				handler.FeatureDataWritten += (s, e) => { if (!e.Result) failed++; written.Signal(); };
				handler.Script = plugin.GetScript(TouchAndDimSettingScriptId, CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				var fromBank = (TouchAndDimViewModelData)handler.TempModel;
				Assert.Equal(3, fromBank.BrownOutLevel.Value);
				Assert.True(fromBank.IgnoreToggleLimits.Value);

				model.UseLastKnownLevel.Value = false;
				model.BrownOutLevel.Value = 5;
				model.IgnoreToggleLimits.Value = false;
				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.Equal(0, failed);
				Assert.Equal(new byte[] { 0xFF, 0x00, 0x05, 0x00, 0x01 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(34), 0x6411, 2, 5));
			}
		}

		[Fact]
		public void APowerOnColourTemperatureOf7FromTheDeviceMarksLastKnownLevelAndKeepsTheEarlierValue()
		{
			// Bank 0: power-on colour temperature 0x0007 at 7-8, tunable white enabled at 9.
			const string gear = "{ \"shortAddress\": 35, \"randomAddress\": \"0x35A0B0\", \"memoryBanks\": { \"0\": \"0A 00 00 00 00 00 00 00 07 01 00\", \"100.17\": \"06 00 FF 00 06 01 01\" } }";
			using (new DaliFeatureBus.Scope(gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.TouchAndDim.FeatureId);
				var model = (TouchAndDimViewModel)plugin.GetViewModel(4);
				model.PowerOnCCT.Value = 3000;
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = DaliFeatureBus.Driver(35);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new CountdownEvent(4);
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Signal(); };
				handler.Script = plugin.GetScript("32493", CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				var fromBank = (TouchAndDimViewModelData)handler.TempModel;
				Assert.True(fromBank.UseLastKnownLevel.Value);
				Assert.Equal(3000, fromBank.PowerOnCCT.Value);
			}
		}

		[Fact]
		public void AVersion3ModelTakesTheEnabledStateFromTheDevice()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.TouchAndDim.FeatureId);
			var model = (TouchAndDimViewModel)plugin.GetViewModel(3);
			model.FeatureEnabled = true;

			plugin.InitializeViewModel(new DeviceLayerInterface.DeviceProperties { TouchDimEnabled = false }, model);

			Assert.False(model.FeatureEnabled);
		}
	}
}
