using System;
using System.Threading;
using CommLayer;
using FeatureActiLume;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The ActiLume general plug-in (part FeatureActiLume) against the DALI stand-in: its script keeps
	/// the settings at locations 4 to 0x0B of bank 0x640B (bank 100, DTR2 11) and, with full
	/// functionality, ends a write with a command entry in bank 0x6402. The wired general plug-in's script
	/// takes its bank from the undecoded ConstantTable (each entry stands as its own number), so only its
	/// range check before writing is tested.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureActiLumeTests
	{
		// Region 1, mode 3, setpoint 300, output configuration fade 5 + HVAC, IR channel 6, sharing 2, DALI port config 1 + burn-in.
		private const string Gear = "{ \"shortAddress\": 22, \"randomAddress\": \"0x22640B\", \"memoryBanks\": { "
			+ "\"100.11\": \"0B 00 FF 00 01 03 01 2C 0B 06 02 05\", \"100.2\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 00\" } }";

		/// <summary>The plug-in's handler on driver 22, its script set once the handler's events are subscribed.</summary>
		private static FeatureDataHandlerBase Handler(out ActiLumeGeneralViewModel model, Action<FeatureDataHandlerBase> subscribe = null)
		{
			IFeaturePlugin plugin = new FeatureActiLumeGeneral();
			model = (ActiLumeGeneralViewModel)plugin.GetViewModel(1, null, null, true);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			subscribe?.Invoke(handler);
			handler.Script = plugin.GetScript(null, CommunicationManager.Instance, true);
			handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(22);
			handler.TempModel = (ActiLumeGeneralViewModelData)model.Clone();
			return handler;
		}

		[Fact]
		public void SettingsAreReadFromTheBankIntoTheModelAndAChangeIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var done = new AutoResetEvent(false);
				bool result = false;
				FeatureDataHandlerBase handler = Handler(out ActiLumeGeneralViewModel model, h =>
				{
					h.FeatureDataReceived += (s, e) => { h.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
					h.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
				});

				handler.ReadConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				var read = (ActiLumeGeneralViewModelData)handler.TempModel;
				Assert.Equal(new object[] { 1, 3, 300, 5, true, 6, 2, 1, true, false },
					new object[] { read.Region.Value, read.Mode.Value, read.CalibratedSetpoint.Value, read.FadeTime.Value, read.SendHvacMessages.Value,
						read.IrChannel.Value, read.OccupancySharing.Value, read.Configuration.Value, read.BurnIn.Value, read.WalkTest.Value });

				model.Copy(read);
				model.Mode.Value = 2;
				model.WalkTest.Value = true;
				model.FadeTime.Value = 7;
				handler.WriteConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0x01, 0x02, 0x01, 0x2C, 0x0F, 0x06, 0x02, 0x0D }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(22), 0x640B, 4, 8));
				Assert.Equal(new byte[] { 0x01, 0x6F, 0x90 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(22), 0x6402, 0x0B, 3));
			}
		}

		[Fact]
		public void AModeOutsideOneToFourIsRefusedBeforeAnythingIsWritten()
		{
			FeatureDataHandlerBase handler = Handler(out ActiLumeGeneralViewModel model);
			model.Region.Value = 0;
			model.Mode.Value = 5;

			Assert.Contains("Mode", Assert.Throws<ArgumentException>(() => handler.WriteConfiguration()).Message);
		}

		[Fact]
		public void AWiredDaliConfigurationBeyondTwoIsRefusedBeforeAnythingIsWritten()
		{
			IFeaturePlugin plugin = new FeatureActiLumeWiredGeneral();
			var model = (ActiLumeWiredGeneralViewModel)plugin.GetViewModel(1, null, null, new System.Collections.Generic.List<int> { 1, 2 });
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript(null, CommunicationManager.Instance);
			handler.WriteNode = DaliFeatureBus.Driver(22);
			model.Configuration.Value = 3;

			Assert.Contains("Configuration", Assert.Throws<ArgumentException>(() => handler.WriteConfiguration()).Message);
		}

		[Fact]
		public void TheWiredNightModeHoldTimesAreListedShortestFirstAndRaw0x0AIsOneMinuteFifteen()
		{
			var holdTimes = FeatureActiLume.ViewModelDefaults.ActiLumeWiredGeneralViewModelDefaults.NightModeHoldTimes;

			Assert.Equal(new[] { "General_NmHolds_0min_5s", "General_NmHolds_0min_15s", "General_NmHolds_0min_30s", "General_NmHolds_0min_45s",
				"General_NmHolds_1min_00s", "General_NmHolds_1min_15s", "General_NmHolds_1min_30s", "General_NmHolds_1min_45s" }, holdTimes.Values);
			Assert.Equal("General_NmHolds_1min_15s", holdTimes[0x0A]);
		}
	}
}
