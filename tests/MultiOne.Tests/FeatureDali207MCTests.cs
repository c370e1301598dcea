using System.Threading;
using CommLayer;
using FeatureDali207MC;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Dali207MC part through its plug-in as FeaturePluginLoader loads it: its script Dali207MCScriptV1 and data
	/// handler against the DALI stand-in. The expert factory cannot build its info: FeaturesHandler's FeatureMapper gives
	/// Dali207MC no licence feature code, so the script data handler refuses it ("The feature type is invalid").
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDali207MCTests
	{
		// Bank 0xC10B (bank 193, DTR2 11): last location 0x0B, lock byte FF; fast fade and curve of channels one to three at 4, 6 and 8.
		private const string Gear = "{ \"shortAddress\": 33, \"randomAddress\": \"0x33A0B0\", \"memoryBanks\": { \"193.11\": \"0B 00 FF 00 03 01 04 00 05 01 00 00\" } }";

		private static Dali207MCViewModel NewModel() => new Dali207MCViewModel(FeatureSet.Dali207MC.FeatureId, FeatureSet.Dali207MC.ShortName, 3);

		[Fact]
		public void BankBytesFillTheViewModelAndThreeChannelsAreWrittenBackAsTheBytesTheDriverStores()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dali207MC.FeatureId);
				var model = (Dali207MCViewModel)plugin.GetViewModel(3);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(33);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				bool readOk = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); readOk = e.Result; read.Set(); };
				var written = new CountdownEvent(3);
				int failed = 0;
				handler.FeatureDataWritten += (s, e) => { if (!e.Result) failed++; written.Signal(); };
				handler.Script = plugin.GetScript(nameof(Dali207MCScriptV1), CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				Assert.True(readOk);
				var fromBank = (Dali207MCViewModelData)handler.TempModel;
				Assert.Equal(new byte[] { 3, 1, 4, 0, 5, 1 }, new[] { fromBank.FastFadeTime.Value, fromBank.DimmingCurve.Value, fromBank.FastFadeTime2.Value, fromBank.DimmingCurve2.Value, fromBank.FastFadeTime3.Value, fromBank.DimmingCurve3.Value });

				model.FastFadeTime.Value = 2;
				model.DimmingCurve.Value = 0;
				model.FastFadeTime2.Value = 7;
				model.DimmingCurve2.Value = 1;
				model.FastFadeTime3.Value = 27;
				model.DimmingCurve3.Value = 0;

				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.Equal(0, failed);
				Assert.Equal(new byte[] { 0xFF, 0x00, 2, 0, 7, 1, 27, 0 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(33), 0xC10B, 2, 8));
			}
		}

		[Fact]
		public void AFadeTimeAboveFiveAndCurveOneAreWarnedOf()
		{
			var model = NewModel();
			model.FastFadeTime.Value = 6;
			model.FastFadeTime3.Value = 5;
			model.DimmingCurve3.Value = 1;
			model.Validate();

			Assert.Equal(ParameterStatus.Warning, model.FastFadeTime.Status);
			Assert.NotEqual(ParameterStatus.Warning, model.FastFadeTime3.Status);
			Assert.Equal(ParameterStatus.Warning, model.DimmingCurve3.Status);
			Assert.NotEqual(ParameterStatus.Warning, model.DimmingCurve.Status);
		}
	}
}
