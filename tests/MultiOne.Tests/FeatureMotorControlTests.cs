using System.Collections.Generic;
using System.Threading;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMotorControl;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The motor control part through its plug-in as FeaturePluginLoader loads it: its script (id ConstValues.PI,
	/// "MotorControlScriptV1") reads and writes 30 bytes (tilt, pan, zoom; 10 each) of bank 199.3 (0xC703) from
	/// location 4.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureMotorControlTests
	{
		// Tilt on, 100..400 (stored +32000), 300 steps, speeds 2/10/5; pan off, -232..0, 100 steps; zoom on, 0..10.
		private const string Gear = "{ \"shortAddress\": 62, \"randomAddress\": \"0x62A0B0\", \"memoryBanks\": { \"199.3\": \"21 00 FF 00 "
			+ "01 7D 64 7E 90 01 2C 02 0A 05 00 7C 18 7D 00 00 64 01 03 02 01 7D 00 7D 0A 00 0A 00 0F 07\" } }";

		/// <summary>The handler passes the script's events on only to handlers attached before its script is set.</summary>
		private static FeatureDataHandlerBase Handler(MotorControlViewModel model, ManualResetEventSlim read, ManualResetEventSlim written, bool[] writeResult)
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.MotorControl.FeatureId);
			var handler = plugin.GetDataHandler(model);
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
			handler.FeatureDataWritten += (s, e) => { writeResult[0] = e.Result; written.Set(); };
			handler.Script = plugin.GetScript("MotorControlScriptV1", CommunicationManager.Instance);
			handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(62);
			handler.TempModel = (FeatureViewModel)model.Clone();
			return handler;
		}

		[Fact]
		public void TheThreeMotorBlocksAreReadIntoTheViewModelAndAChangeIsWrittenBackAsTheBankBytes()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var model = (MotorControlViewModel)FeaturesHandlerTests.LoadedPlugin(FeatureSet.MotorControl.FeatureId).GetViewModel(1);
				var read = new ManualResetEventSlim();
				var written = new ManualResetEventSlim();
				var result = new bool[1];
				FeatureDataHandlerBase handler = Handler(model, read, written, result);

				handler.ReadConfiguration();
				Assert.True(read.Wait(10000));
				var got = (MotorControlViewModelData)handler.TempModel;
				Assert.True(got.EnableTilt.Value);
				Assert.Equal(new[] { 100, 400, 300, 2, 10, 5 }, new[] { got.MinTiltRange.Value, got.MaxTiltRange.Value, got.TiltFullRangeSteps.Value, got.MinTiltSpeed.Value, got.MaxTiltSpeed.Value, got.CurrentTiltSpeed.Value });
				Assert.False(got.EnablePan.Value);
				Assert.Equal(-232, got.MinPanRange.Value);
				Assert.True(got.EnableZoom.Value);
				Assert.Equal(10, got.MaxZoomRange.Value);
				Assert.Equal(7, got.CurrentZoomSpeed.Value);

				model.EnableTilt.Value = true;
				model.MinTiltRange.Value = -1000;
				model.MaxTiltRange.Value = 2000;
				model.TiltFullRangeSteps.Value = 500;
				model.MinTiltSpeed.Value = 1;
				model.MaxTiltSpeed.Value = 9;
				model.CurrentTiltSpeed.Value = 4;
				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(result[0]);
				var expected = new List<byte> { 0xFF, 0x00, 0x01, 0x79, 0x18, 0x84, 0xD0, 0x01, 0xF4, 0x01, 0x09, 0x04 };
				expected.AddRange(new byte[20]);
				Assert.Equal(expected.ToArray(), DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(62), 0xC703, 2, 32));
			}
		}

		[Fact]
		public void AReversedRangeIsAnErrorAndIsNotSaved()
		{
			var model = new MotorControlViewModel(FeatureSet.MotorControl.FeatureId, FeatureSet.MotorControl.ShortName);
			var handler = new MotorControlDataHandler(model);
			var errors = new List<string>();
			handler.ErrorMessage += (s, e) => errors.Add(e.Message);

			model.MinPanRange.Value = 100;
			model.MaxPanRange.Value = 200;
			model.Validate();
			Assert.True(model.IsValid);
			Assert.Equal(200, handler.GetFeatureData(true).ItemData[FeatureSet.MotorControl.Values].FeatureData.Rows[1][2]);

			model.MinPanRange.Value = 201;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Equal(ParameterStatus.Error, model.MaxPanRange.Status);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);
		}
	}
}
