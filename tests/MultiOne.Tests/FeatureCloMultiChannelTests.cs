using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using DeviceLayerInterface;
using FeatureCloMultiChannel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The multi-channel CLO part through its plug-in against the DALI stand-in: its V2 script keeps the
	/// enabled flag at location 0x22 of bank 0xC102 (bank 193, DTR2 2).
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureCloMultiChannelTests
	{
		private const string Gear = "{ \"shortAddress\": 21, \"randomAddress\": \"0x21C102\", \"memoryBanks\": { \"193.2\": \"22 00 FF 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 01\" } }";

		[Fact]
		public void EnabledFlagIsReadFromTheBankIntoTheModelAndAChangeIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = new FeatureCloMultiChannel.FeatureCloMultiChannel();
				var model = (CloMultiChannelViewModel)plugin.GetViewModel(1, null, null);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model, null);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(21);
				handler.TempModel = (CloMultiChannelViewModelData)model.Clone();
				var done = new AutoResetEvent(false);
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.CloMultiChannel.SetScriptSetDevice, CommunicationManager.Instance);

				handler.ReadEnabled();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.True(handler.TempModel.FeatureEnabled);

				model.FeatureEnabled = false;
				handler.WriteEnabled();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0x00 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(21), 0xC102, 0x22, 1));
			}
		}

		[Fact]
		public void AValuesReadAddsTheActiveChannelCountOnce()
		{
			// Six channels of 16 scenes (time, dim level) after the active channel count 3 at location 5; the bank ends at 0xC5.
			string gear = "{ \"shortAddress\": 21, \"randomAddress\": \"0x21C102\", \"memoryBanks\": { \"193.2\": \"C5 00 FF 00 00 03"
				+ string.Concat(Enumerable.Repeat(" 00 64", 6 * 16)) + "\" } }";
			using (new DaliFeatureBus.Scope(gear))
			{
				IFeaturePlugin plugin = new FeatureCloMultiChannel.FeatureCloMultiChannel();
				var model = (CloMultiChannelViewModel)plugin.GetViewModel(1, null, null);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model, null);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(21);
				handler.TempModel = (CloMultiChannelViewModelData)model.Clone();
				var done = new AutoResetEvent(false);
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.CloMultiChannel.SetScriptSetDevice, CommunicationManager.Instance);

				handler.ReadConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(3, handler.Script.GetData(FeatureSet.CloMultiChannel.NumberOfActiveChannels).Rows[0][FeatureSet.CloMultiChannel.NumberOfActiveChannels]);
				Assert.Equal(1, handler.Script.GetData(FeatureSet.CloMultiChannel.NumberOfActiveChannels).Rows.Count);
				var read = (CloMultiChannelViewModelData)handler.TempModel;
				Assert.Equal(3, read.NumberOfActiveChannels.Value);
				Assert.Equal(16, read.ChannelSixSchedule.Parameters.Count);
			}
		}

		[Fact]
		public void EditingASceneOfOneChannelLeavesTheOtherChannelsAsTheyWere()
		{
			IFeaturePlugin plugin = new FeatureCloMultiChannel.FeatureCloMultiChannel();
			var model = (CloMultiChannelViewModel)plugin.GetViewModel(1, null, null);
			plugin.InitializeViewModel(new DeviceProperties { BurninHoursClipInterval = 500, MaxPowerLevel = 80 }, model);
			int dimLevel = model.ChannelOneSchedule.Parameters[0].DimLevel.Value;

			model.ChannelTwoSchedule.Parameters[0].DimLevel.Value = dimLevel - 10;

			Assert.Equal(dimLevel - 10, model.ChannelTwoSchedule.Parameters[0].DimLevel.Value);
			Assert.Equal(dimLevel, model.ChannelOneSchedule.Parameters[0].DimLevel.Value);
			Assert.Equal(dimLevel, model.ChannelSixSchedule.Parameters[0].DimLevel.Value);
		}

		[Fact]
		public void AFileWithoutTheActiveChannelCountIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCloMultiChannel.FeatureCloMultiChannel();
			var handler = (IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1, null, null), null);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);
			FeatureData file = handler.GetFeatureData(true);
			file.ItemData.Remove(FeatureSet.CloMultiChannel.NumberOfActiveChannels);

			Assert.Null(handler.SetFeatureData(file, true, true));
			Assert.Single(errors);
		}
	}
}
