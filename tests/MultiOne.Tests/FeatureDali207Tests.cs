using System.Threading;
using CommLayer;
using FeatureDali207;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(Screens))]
	public class FeatureDali207Tests
	{
		[Fact]
		public void ScreenShowsTheFastFadeTimeOfTheFactorysModelAndWritesAChangedOneBack()
		{
			FeatureScreenTests.ShowScreen<ZentevikDali207Control>(FeatureSet.Dali207, 1, model => ((Dali207ViewModel)model).FastFadeTime.Value = 5, (model, control) =>
			{
				var fastFadeTime = FeatureScreenTests.Widget<ZentevikComboBox>(control, "cboFastFadeTime");
				Assert.Equal(5, fastFadeTime.SelectedValue);

				fastFadeTime.SelectedValue = 9;
				Assert.Equal(9, ((Dali207ViewModel)model).FastFadeTime.Value);
			});
		}

		[Fact]
		public void TheScreensControlIsLaidOutAcrossItsView()
		{
			FeatureScreenTests.ShowScreen<ZentevikDali207Control>(FeatureSet.Dali207, 1, model => { }, (model, control) =>
				Assert.Equal(control.Parent.DisplayRectangle.Width, control.Width));
		}
	}

	/// <summary>
	/// The DALI 207 values through the DALI 207 DC script the plug-in serves: its first channel.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDali207BankTests
	{
		// Bank 0xC109 (bank 193, DTR2 9): last location 0x07, lock byte FF; fast fade and curve at 4 and 5.
		private const string Gear = "{ \"shortAddress\": 33, \"randomAddress\": \"0x33A0B0\", \"memoryBanks\": { \"193.9\": \"07 00 FF 00 03 01 04 00\" } }";

		[Fact]
		public void BankBytesFillTheViewModelAndAChangedValueIsWrittenWhereItIsReadFrom()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dali207.FeatureId);
				var model = (Dali207ViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(33);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var read = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				var written = new ManualResetEventSlim();
				bool writeOk = false;
				handler.FeatureDataWritten += (s, e) => { writeOk = e.Result; written.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.Dali207DC.ConfigurationPower, CommunicationManager.Instance);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				var fromBank = (Dali207ViewModelData)handler.TempModel;
				Assert.Equal(new byte[] { 3, 1 }, new[] { fromBank.FastFadeTime.Value, fromBank.DimmingCurve.Value });

				model.FastFadeTime.Value = 7;
				model.DimmingCurve.Value = 0;
				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(writeOk);
				Assert.Equal(new byte[] { 7, 0, 4, 0 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(33), 0xC109, 4, 4));
			}
		}
	}
}
