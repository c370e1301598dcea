using System.Threading;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureMultiConfigMode;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The MultiConfigMode part through its plug-in, on a driver of the DALI stand-in: the mode at
	/// 0x04 of bank 0xA1, the supported setups as bits at 0x15 and 0x16 of bank 0x4F.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureMultiConfigModeTests
	{
		[Fact]
		public void ModeAndSetupBitsAreReadIntoTheModelAndANewModeIsWrittenBackAndTheBankLockedAgain()
		{
			FeatureBriretecMinTests.ConnectToOwnBus(FeatureBriretecMinTests.Bank(0xA1, 0x04, (0x04, 0x03)) + ", " + FeatureBriretecMinTests.Bank(0x4F, 0x16, (0x15, 0x05), (0x16, 0x01)));
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			IFeaturePlugin plugin = new global::FeatureMultiConfigMode.FeatureMultiConfigMode();
			var model = (MultiConfigModeViewModelData)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var read = (MultiConfigModeViewModelData)model.Clone();
			handler.TempModel = read;
			var done = new Semaphore(0, 2);
			bool result = true;
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result &= e.Result; done.Release(); };
			handler.FeatureDataWritten += (s, e) => { result &= e.Result; done.Release(); };
			handler.Script = plugin.GetScript("MultiConfigModeV1", CommunicationManager.Instance);
			handler.ReadNode = handler.WriteNode = node;

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000) && done.WaitOne(10000));
			Assert.True(result);
			Assert.Equal(3, read.ConfigurationMode.Value);
			Assert.Equal(new byte[] { 1, 0, 1, 0, 0, 0, 0, 0, 1 }, new[] { read.OneOf207.Value, read.TwoOf207.Value, read.ThreeOf207.Value, read.FourOf207.Value,
				read.OneOf209TC.Value, read.TwoOf209TC.Value, read.OneOf209RGBWAF.Value, read.OneOf209RGBWAFPlusXY.Value, read.OneOf207PlusOneOf209TC.Value });

			model.ConfigurationMode.Value = 5;
			handler.WriteConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.True(result);
			Assert.Equal(new byte[] { 0xFF, 0xFF, 0x05 }, FeatureBriretecMinTests.ReadBank(node, 0xA100, 2, 3));
		}

		[Fact]
		public void AModeAboveEightIsInvalid()
		{
			var model = (MultiConfigModeViewModelData)new global::FeatureMultiConfigMode.FeatureMultiConfigMode().GetViewModel(1);
			model.ConfigurationMode.Value = 8;
			model.Validate();
			Assert.True(model.ConfigurationMode.IsValid);

			model.ConfigurationMode.Value = 9;
			model.Validate();
			Assert.False(model.IsValid);
		}
	}
}
