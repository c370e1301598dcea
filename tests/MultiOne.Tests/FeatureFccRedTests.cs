using System.Threading;
using CommLayer;
using FeatureFccRed;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureFccRedTests
	{
		// Bank 13, last location 0x0B, lock byte FF; from location 5: execution state, test id, a spare byte, interface, channel, light level.
		private const string Gear = "{ \"shortAddress\": 35, \"randomAddress\": \"0x35A0B0\", \"memoryBanks\": { \"13\": \"0B 00 FF 00 00 01 02 00 01 07 64 00\" } }";

		/// <summary>The script names bank 13 in the low byte; a device with sub-banks (Type2_Bit) gets it as bank 13, DTR2 0.</summary>
		private static DeviceNode Device() => new DeviceNode(ProtocolType.Dali) { Address = new DaliAddress(35), MemorybankType = MemorybankType.Type2_Bit, SupportsSubMemoryBanks = true };

		[Fact]
		public void BankBytesFillTheViewModelAndAChangeIsWrittenBackWithItsChecksum()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new FeatureFccRed.FeatureFccRed();
				var model = (FccRedViewModelData)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = Device();
				handler.WriteNode = Device();
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				var written = new ManualResetEventSlim();
				bool readOk = false, writeOk = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); readOk = e.Result; read.Set(); };
				handler.FeatureDataWritten += (s, e) => { writeOk = e.Result; written.Set(); };
				handler.Script = plugin.GetScript("FCC RED", CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				Assert.True(readOk);
				var fromBank = (FccRedViewModelData)handler.TempModel;
				Assert.Equal(new byte[] { 1, 2, 1, 7, 100 }, new[] { fromBank.FrtExecutionState.Value, fromBank.FrtTestId.Value, fromBank.WirelessInterface.Value, fromBank.Channel.Value, fromBank.LightLevel.Value });

				model.FrtExecutionState.Value = 1;
				model.FrtTestId.Value = 3;
				model.WirelessInterface.Value = 0;
				model.Channel.Value = 12;
				model.LightLevel.Value = 50;
				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(writeOk);
				// The six values (the spare byte as zero) and their checksum.
				Assert.Equal(new byte[] { 1, 3, 0, 0, 12, 50, 0xBE }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(35), 0x0D00, 5, 7));
			}
		}

		[Fact]
		public void TheDefaultInterfaceOfANewModelIsSupported()
		{
			var model = (FccRedViewModelData)new FeatureFccRed.FeatureFccRed().GetViewModel(1);

			model.Validate();

			Assert.NotEqual(ParameterStatus.Error, model.WirelessInterface.Status);
		}

		[Fact]
		public void ATestIdIsCheckedAgainstItsBitInTheEightBitMaskBytes()
		{
			var model = (FccRedViewModelData)new FeatureFccRed.FeatureFccRed().GetViewModel(1);
			// Only id 9 is supported: bit 1 of the second byte.
			model.SupportedTestMaskIds = new System.Collections.Generic.List<byte> { 0x00, 0x02 };
			model.FrtTestId.Value = 9;

			model.Validate();

			Assert.NotEqual(ParameterStatus.Error, model.FrtTestId.Status);
		}

		[Fact]
		public void OnTheFirstInterfaceOnlyChannels11To13AreAccepted()
		{
			var model = (FccRedViewModelData)new FeatureFccRed.FeatureFccRed().GetViewModel(1);
			model.WirelessInterface.Value = 0;

			model.Channel.Value = 12;
			model.Validate();
			Assert.NotEqual(ParameterStatus.Error, model.Channel.Status);

			model.Channel.Value = 5;
			model.Validate();
			Assert.Equal(ParameterStatus.Error, model.Channel.Status);
			Assert.False(model.IsValid);
		}
	}
}
