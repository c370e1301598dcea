using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommLayer;
using FeatureAmpDim;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The AMP DIM plug-in's validation rule, on its script directly: its banks (15, 19) and script id
	/// are numbers from an undecoded table that returns its own number.
	/// </summary>
	public class FeatureAmpDimTests
	{
		[Theory]
		[InlineData(500, 300, 11, 3)]
		[InlineData(500, 300, 8, -1)]
		[InlineData(65026, 300, 8, 3)]
		public void WritingALevelOutside0To10OrAVoltageAbove65025IsRefusedBeforeAnythingIsSent(int startVoltage, int stopVoltage, int startLevel, int stopLevel)
		{
			// No communication manager: a write that got past the check would fail on it, not with ArgumentException.
			FeatureScript script = new FeatureAmpDim.FeatureAmpDim().GetScript("30159", null);
			MethodInfo write = script.GetType().GetMethod("ProcessNodeWithLevels", BindingFlags.Instance | BindingFlags.NonPublic);
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			var refused = Assert.Throws<TargetInvocationException>(() => write.Invoke(script, new object[] { startVoltage, stopVoltage, startLevel, stopLevel, node }));
			Assert.IsType<ArgumentException>(refused.InnerException);
		}
	}

	/// <summary>
	/// The AMP DIM LED plug-in that FeaturesHandler's FeaturePluginLoader loads. Its script keeps the values in bank 203.114
	/// (0xCB72) from location 3: start voltage high byte first, stop voltage low byte first, start level at
	/// location 7, stop level at location 16 (unscaled: no file gives the level scale).
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureAmpDimLedTests
	{
		private const string Gear = "{ \"shortAddress\": 21, \"randomAddress\": \"0x21A0B0\", \"memoryBanks\": { \"203.114\": \"14 00 FF "
			+ "01 2C C8 00 05 00 00 00 00 00 00 00 00 02 00 00 00 00\" } }";

		[Fact]
		public void TheValuesAreReadIntoTheViewModelAndChangedValuesWrittenAreReadBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.AmpDimLed.FeatureId);
				var model = (AmpDimViewModel)plugin.GetViewModel(1);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				var read = new ManualResetEventSlim();
				var written = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
				handler.Script = plugin.GetScript("AmpDimFeature", CommunicationManager.Instance);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(21);
				handler.TempModel = (FeatureViewModel)model.Clone();

				handler.ReadConfiguration();
				Assert.True(read.Wait(10000));
				Assert.Equal(new[] { 300, 200, 5, 2 }, Values((AmpDimViewModelData)handler.TempModel));

				model.Values.StartVoltage.Value = 400;
				model.Values.StopVoltage.Value = 250;
				model.Values.StartLevel.Value = 8;
				model.Values.StopLevel.Value = 3;
				handler.WriteConfiguration();
				Assert.True(written.Wait(10000));
				Assert.True(result);
				read.Reset();
				handler.ReadConfiguration();
				Assert.True(read.Wait(10000));
				Assert.Equal(new[] { 400, 250, 8, 3 }, Values((AmpDimViewModelData)handler.TempModel));
			}
		}

		private static int[] Values(AmpDimViewModelData model) =>
			new[] { model.Values.StartVoltage.Value, model.Values.StopVoltage.Value, model.Values.StartLevel.Value, model.Values.StopLevel.Value };
	}

	/// <summary>
	/// The AMP DIM LED page of a device that reports the feature: the expert factory builds its info through the
	/// plug-in FeaturePluginLoader found, and MultiOneFeatureInfo builds AmpDimView over it.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureAmpDimLedScreenTests
	{
		[Fact]
		public void ThePageShowsTheValuesInTheTableAndTheGraphAndALevelChangedInTheTableShowsInTheGraph()
		{
			FeatureScreenTests.ShowScreen<ZentevikAmpDimTableControl>(FeatureSet.AmpDimLed, 1, model => ((AmpDimViewModel)model).Values.StartLevel.Value = 5, (model, table) =>
			{
				var graph = table.Parent.Controls.OfType<ZentevikAmpDimGraphControl>().Single();
				Assert.Equal(5, table.Values.StartLevel);
				Assert.Equal(5, graph.Values.StartLevel);

				// Row 2 of the table is the start level.
				FeatureActiveCoolingTests.EndEdit(FeatureScreenTests.Widget<LordeMex.ZentevikDataGridView>(table, "valuesDataGridView"), 1, 2, 7);
				Assert.Equal(7, ((AmpDimViewModel)model).Values.StartLevel.Value);
				Assert.Equal(7, graph.Values.StartLevel);
			});
		}
	}
}
