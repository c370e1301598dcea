using System.Threading;
using CommLayer;
using FeatureDali207DC;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDali207DCTests
	{
		// Bank 0xC109 (bank 193, DTR2 9): last location 0x07, lock byte FF; fast fade and curve of channel one at 4, of channel two at 6.
		private const string Gear = "{ \"shortAddress\": 32, \"randomAddress\": \"0x32A0B0\", \"memoryBanks\": { \"193.9\": \"07 00 FF 00 03 01 04 00\" } }";

		[Fact]
		public void BankBytesFillTheViewModelAndBothChannelsAreWrittenBackAsTheBytesTheDriverStores()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new FeatureDali207DC.FeatureDali207DC();
				var model = (Dali207DCViewModelData)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(32);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				bool readOk = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); readOk = e.Result; read.Set(); };

				var written = new CountdownEvent(2);
				int failed = 0;
				handler.FeatureDataWritten += (s, e) => { if (!e.Result) failed++; written.Signal(); };
				// The handler wires its events to the script when the script is set, so they are added first.
				handler.Script = plugin.GetScript(Utility.FeatureSet.Dali207DC.ConfigurationPower, CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				Assert.True(readOk);
				var fromBank = (Dali207DCViewModelData)handler.TempModel;
				Assert.Equal(new byte[] { 3, 1, 4, 0 }, new[] { fromBank.FastFadeTime.Value, fromBank.DimmingCurve.Value, fromBank.FastFadeTime2.Value, fromBank.DimmingCurve2.Value });

				model.FastFadeTime.Value = 2;
				model.DimmingCurve.Value = 0;
				model.FastFadeTime2.Value = 5;
				model.DimmingCurve2.Value = 1;

				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.Equal(0, failed);
				Assert.Equal(new byte[] { 0xFF, 0x00, 2, 0, 5, 1 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(32), 0xC109, 2, 6));
			}
		}

		[Fact]
		public void FadeTimeAboveNoFadeIsInvalidUnlessItIsTheNotImplementedMark()
		{
			var model = (Dali207DCViewModelData)new FeatureDali207DC.FeatureDali207DC().GetViewModel(1);
			model.FastFadeTime.Value = 5;
			model.FastFadeTime2.Value = 6;
			model.Validate();

			Assert.Equal(ParameterStatus.Invalid, model.FastFadeTime2.Status);
			Assert.NotEqual(ParameterStatus.Invalid, model.FastFadeTime.Status);
			Assert.False(model.IsValid);
		}
	}
}
