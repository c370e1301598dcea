using System.Threading;
using CommLayer;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureInterfaceSelectionTests
	{
		// Bank 52074 (0xCB6A: bank 203, DTR2 106): last location 0x0D, lock byte FF; location 13 holds the interface.
		private const string Gear = "{ \"shortAddress\": 32, \"randomAddress\": \"0x32A0B0\", \"memoryBanks\": { \"203.106\": \"0D 00 FF 00 00 00 00 00 00 00 00 00 00 04\" } }";

		private static readonly string ScriptId = Utility.FeatureSet.InterfaceSelection.FeatureId;

		[Fact]
		public void InterfaceByteReadFromTheBankFillsTheDeviceCopyOfTheViewModel()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new FeatureInterfaceSelection.FeatureInterfaceSelection();
				var model = (InterfaceSelectionViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var device = (InterfaceSelectionViewModelData)model.Clone();
				handler.TempModel = device;
				var received = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) =>
				{
					if (e.FeatureName != Utility.FeatureSet.InterfaceSelection.SelectedInterface)
						return;
					if (e.Result)
						handler.HandleFeatureDataReceived(e.FeatureName);
					received.Set();
				};
				handler.Script = plugin.GetScript(ScriptId, CommunicationManager.Instance);
				handler.ReadNode = DaliFeatureBus.Driver(32);

				handler.ReadConfiguration();

				Assert.True(received.Wait(10000));
				Assert.Equal(4, device.SelectedInterface.Value);
			}
		}

		[Fact]
		public void SelectedInterfaceIsWrittenAsTheBankByteTheDriverStores()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = new FeatureInterfaceSelection.FeatureInterfaceSelection();
				var model = (InterfaceSelectionViewModel)plugin.GetViewModel(1);
				var handler = plugin.GetDataHandler(model);
				var written = new ManualResetEventSlim();
				bool result = false;
				handler.FeatureDataWritten += (s, e) => { result = e.Result; written.Set(); };
				handler.Script = plugin.GetScript(ScriptId, CommunicationManager.Instance);
				handler.WriteNode = DaliFeatureBus.Driver(32);
				model.HasAmpDim = true;
				model.SelectedInterface.Value = 3;

				handler.WriteConfiguration();

				Assert.True(written.Wait(10000));
				Assert.True(result);
				Assert.Equal(new byte[] { 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x03 }, DaliFeatureBus.ReadBank(DaliFeatureBus.Driver(32), 0xCB6A, 2, 12));
			}
		}

		[Fact]
		public void AnInterfaceTheDeviceLacksIsAnErrorUntilTheDeviceHasIt()
		{
			var model = (InterfaceSelectionViewModel)new FeatureInterfaceSelection.FeatureInterfaceSelection().GetViewModel(1);
			model.SelectedInterface.Value = 1;

			model.Validate();
			Assert.False(model.IsValid);
			Assert.Equal(ParameterStatus.Error, model.SelectedInterface.Status);

			model.Has1To10V = true;
			model.Validate();
			Assert.True(model.IsValid);
		}
	}
}
