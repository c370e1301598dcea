using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommLayer;
using FeatureDiagnostics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using NetworkLayout;
using PrivilegesWrapper;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The diagnostics part through its plug-in, against the DALI stand-in: its LED script reads the
	/// diagnostics bank 207.13 (0xCF0D) after the product properties (207.50) and NTC data (207.6).
	/// Diagnostics are read-only, so nothing is written back.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureDiagnosticsTests
	{
		/// <summary>A bank of all 0xFF up to lastLocation (byte 0), but for the given bytes at their locations.</summary>
		private static string Bank(string number, int lastLocation, params (int Location, byte[] Bytes)[] parts)
		{
			byte[] bank = Enumerable.Repeat((byte)0xFF, lastLocation + 1).ToArray();
			bank[0] = (byte)lastLocation;
			foreach (var part in parts)
				part.Bytes.CopyTo(bank, part.Location);
			return "\"" + number + "\": \"" + BitConverter.ToString(bank).Replace('-', ' ') + "\"";
		}

		[Fact]
		public void ReadFillsTheViewModelFromBank207Dot13AndLeavesOutValuesTheDriverMarksUnavailable()
		{
			// System starts 01 2C (300) at 0x04, system on time 00 01 02 03 (66051) at 0x06, status 00 05
			// (short circuit, module NTC missing) at 0x21; all else 0xFF.
			FeatureBriretecMinTests.ConnectToOwnBus(Bank("207.13", 0x92, (4, new byte[] { 0x01, 0x2C, 0x00, 0x01, 0x02, 0x03 }), (0x21, new byte[] { 0x00, 0x05 })) + ", " + Bank("207.6", 0x20) + ", " + Bank("207.50", 0x30));
			IFeaturePlugin plugin = new FeatureDiagnostics.FeatureDiagnostics();
			var model = (DiagnosticsViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.TempModel = (FeatureViewModel)model.Clone();
			var done = new AutoResetEvent(false);
			bool result = false;
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
			handler.Script = plugin.GetScript(DiagnosticsPlugin.DriverScriptId, CommunicationManager.Instance);
			handler.ReadNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.True(result);
			var values = ((DiagnosticsViewModel)handler.TempModel).Values;
			Assert.Equal(new long?[] { 300 }, values.OfType<SingleDiagnosticsValue>().Select(v => v.DriverValue));
			Assert.Equal(new uint?[] { 66051 }, values.OfType<TimeDiagnosticsValue>().Select(v => v.DriverValue));
			Assert.Equal(8, values.OfType<BitDiagnosticsValue>().Count());
			Assert.Equal(new[] { DiagnosticsTextResource.ModuleNtcMissing, DiagnosticsTextResource.ShortCircuit }.OrderBy(n => n),
				values.OfType<BitDiagnosticsValue>().Where(v => v.DriverValue == true).Select(v => v.DisplayName));
			Assert.Equal(10, values.Count);
		}

		[Fact]
		public void AStatusWordTheDriverMarksUnavailableGivesNoFaultBits()
		{
			// The whole diagnostics bank is 0xFF, the status word at 0x21 too.
			FeatureBriretecMinTests.ConnectToOwnBus(Bank("207.13", 0x92) + ", " + Bank("207.6", 0x20) + ", " + Bank("207.50", 0x30));
			IFeaturePlugin plugin = new FeatureDiagnostics.FeatureDiagnostics();
			var model = (DiagnosticsViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.TempModel = (FeatureViewModel)model.Clone();
			var done = new AutoResetEvent(false);
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); done.Set(); };
			handler.Script = plugin.GetScript(DiagnosticsPlugin.DriverScriptId, CommunicationManager.Instance);
			handler.ReadNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.Empty(((DiagnosticsViewModel)handler.TempModel).Values.OfType<BitDiagnosticsValue>());
		}
	}
	/// <summary>
	/// The DiiA diagnostics plug-in as FeaturePluginLoader loads it. Its light source script takes every
	/// position, shift and its read status from the undecoded ConstantDecoder table, and no file gives the
	/// control gear bank, so the rule its data handler applies is tested: a read through the control gear
	/// script is reported as failed and leaves the model without values.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDiiADiagnosticsTests
	{
		[Fact]
		public void ControlGearReadIsReportedAsFailedAndGivesNoValues()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(Utility.FeatureSet.DiiADiagnostics.FeatureId);
			var model = (DiagnosticsViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.TempModel = (FeatureViewModel)model.Clone();
			var done = new ManualResetEventSlim();
			bool? result = null;
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
			handler.Script = plugin.GetScript(FeatureDiagnostics.DiiA.DiagnosticsDiiAPlugin.DiagnosticsScriptId, CommunicationManager.Instance);
			handler.ReadNode = DaliFeatureBus.Driver(1);

			handler.ReadConfiguration();

			Assert.True(done.Wait(10000));
			Assert.False(result);
			Assert.Equal(DiagnosticsValueSpecification.DiiA, model.Specification);
			Assert.Empty(((DiagnosticsViewModel)handler.TempModel).Values);
		}
	}

	/// <summary>
	/// The DiiA luminaire maintenance plug-in as FeaturePluginLoader loads it, against the DALI stand-in: its
	/// script keeps the four bytes of the values from location 4 of bank 0xCF00 (bank 207).
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureDiiALuminaireMaintenanceTests
	{
		// Rated life 50, reference temperature 85 (25 °C after the offset of 60), starts 03 E8 (1000).
		private const string Gear = "{ \"shortAddress\": 27, \"randomAddress\": \"0x27CF00\", \"memoryBanks\": { \"207\": \"07 00 FF 00 32 55 03 E8\" } }";

		[Fact]
		public void ValuesAreReadFromBank207IntoTheModelAndAChangedTemperatureIsWrittenBack()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(Utility.FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId);
				var model = (FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModel)plugin.GetViewModel(1);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				handler.ReadNode = handler.WriteNode = DaliFeatureBus.Driver(27);
				handler.TempModel = (FeatureViewModel)model.Clone();
				var done = new AutoResetEvent(false);
				bool result = false;
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
				handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
				handler.Script = plugin.GetScript(FeatureDiagnostics.DiiA.DiagnosticsDiiALuminaireMaintenancePlugin.DriverScriptId, CommunicationManager.Instance);

				handler.ReadConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				var read = (FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModelData)handler.TempModel;
				Assert.Equal(50, read.RatedMedianUsefulLifeOfLuminaire.Value);
				Assert.Equal(25, read.InternalControlGearReferenceTemperature.Value);
				Assert.Equal(1000, read.RatedMedianUsefulLightSourceStarts.Value);

				model.Copy(read);
				model.InternalControlGearReferenceTemperature.Value = 30;
				handler.WriteConfiguration();
				Assert.True(done.WaitOne(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0x32, 0x5A, 0x03, 0xE8 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(27), 0xCF00, 4, 4));
			}
		}
	}

	/// <summary>
	/// The DiiA luminaire maintenance screen, built as MultiOneFeatureInfo builds it (the view is internal to
	/// the program, so by reflection): a value typed into its LordeMex control reaches the view model when the
	/// text box validates.
	/// </summary>
	[Collection(nameof(Screens))]
	public class DiiALuminaireMaintenanceScreenTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		[Fact]
		public void ATemperatureTypedWithADecimalPointIsRoundedIntoTheModel()
		{
			var model = (FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModel)FeaturesHandlerTests
				.LoadedPlugin(Utility.FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId).GetViewModel(1);
			var type = typeof(MultiOne.PreferencesManager).Assembly.GetType("MultiOne.Features.View.DiiADiagnosticsLuminaireMaintenanceView");

			LordeMexControlTests.ShowInForm(() => (Control)Activator.CreateInstance(type, Members, null, new object[] { model, new PrivilegesAdapter() }, null), view =>
			{
				var control = (ZentevikDiiADiagnosticsLuminaireMaintenanceControl)type.GetField("_control", Members).GetValue(view);
				var textBox = (TextBox)control.GetType().GetField("InternalControlzentevikNumericTextbox", Members).GetValue(control);
				textBox.Text = "20.6";
				typeof(Control).GetMethod("OnValidating", Members).Invoke(textBox, new object[] { new CancelEventArgs() });

				Assert.Equal(21, model.InternalControlGearReferenceTemperature.Value);
				Assert.Equal("21", control.InternalControlGearReferenceTemperature);
			}, false);
		}
	}
}
