using System.Linq;
using System.Threading;
using CommLayer;
using FeatureDali102DC;
using FeatureGenerics.DataHandler;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDali102DCTests
	{
		// Bank 0xC108 (bank 193, DTR2 8): last location 0x3C, lock byte FF; channel one from location 4, channel two from 0x21.
		private const string Gear = "{ \"shortAddress\": 31, \"randomAddress\": \"0x31A0B0\", \"memoryBanks\": { \"193.8\": \"3C 00 FF 00 "
			+ "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 AA "
			+ "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00\" } }";

		[Fact]
		public void BothChannelsAreWrittenAsTheBankBytesTheDriverStores()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new FeatureDali102DC.FeatureDali102DC();
				var model = (Dali102DCViewModelData)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var written = new CountdownEvent(2);
				int failed = 0;
				handler.FeatureDataWritten += (s, e) => { if (!e.Result) failed++; written.Signal(); };
				handler.Script = plugin.GetScript(Utility.FeatureSet.Dali102DC.FeatureId, CommunicationManager.Instance);
				handler.WriteNode = DaliFeatureBus.Driver(31);
				model.MinLevel.Value = 0x20;
				model.GearGroups.Value = 0x8001;
				model.MaxLevel_2.Value = 0xD0;
				model.Scene15_2.Value = 0x42;

				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.Equal(0, failed);
				byte[] bank = DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(31), 0xC108, 0, 61);
				Assert.Equal(0xFF, bank[2]);
				Assert.Equal(0x20, bank[4 + 2]);
				Assert.Equal(new byte[] { 0x80, 0x01 }, new[] { bank[4 + 10], bank[4 + 11] });
				Assert.Equal(0xAA, bank[0x20]);
				Assert.Equal(0xD0, bank[0x21 + 3]);
				Assert.Equal(0x42, bank[0x21 + 27]);
			}
		}

		[Fact]
		public void TheDevicesMinimumDimLevelBecomesTheMinimumLevel()
		{
			var plugin = new FeatureDali102DC.FeatureDali102DC();
			var model = (Dali102DCViewModelData)plugin.GetViewModel(1);

			plugin.InitializeViewModel(new DeviceLayerInterface.DeviceProperties { MinimumDimLevel = 10 }, model);

			Assert.Equal(10, model.MinLevel.Value);
		}

		/// <summary>The model's own limits and defaults come from an undecoded table, so a saved file is not built here.</summary>
		[Fact]
		public void SettingsFileDataWithoutTheSecondChannelIsRefusedWithAnError()
		{
			var plugin = new FeatureDali102DC.FeatureDali102DC();
			var handler = (IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1));
			string error = null;
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => error = e.Message;
			var data = new FeatureData(Utility.FeatureSet.Dali102DC.FeatureId, null, 1);
			string channelOne = Utility.FeatureSet.Dali102DC.ChannelOneSettings;
			data.ItemData.Add(channelOne, new FeatureItemData { ItemName = channelOne, FeatureData = new System.Data.DataTable(channelOne) });

			Assert.Null(handler.SetFeatureData(data, true, true));
			Assert.Contains("Dali102DC", error);
		}

		/// <summary>Fade rates 1 to 15 are listed as the seconds a full fade takes, each step about 1.41 times the last.</summary>
		[Fact]
		public void EachFadeRateIsListedWithItsOwnFullFadeTime()
		{
			var rates = Dali102DCViewModelDefaults.FadeRateConfigurations;

			Assert.Equal(new[] { "0.7", "1.0", "1.4", "2.0", "2.8", "4.0", "5.7", "8.0", "11.3", "16.0", "22.6", "32.0", "45.3", "64.0", "90.5" },
				Enumerable.Range(1, 15).Select(rate => rates[rate]));
		}
	}
}
