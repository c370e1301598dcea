using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureLanralinMultiChannel;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The multi channel LANRALIN part through its plug-in class, against a driver on the DALI stand-in
	/// that holds the version 2 script's bank 0xC0, sub-bank 0xC2. In the state machine tests' collection,
	/// which runs alone, because the one registered DALI handler is reconnected to this test's own bus file.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureLanralinMultiChannelTests
	{
		private const ushort Bank = 0xC0C2;

		[Fact]
		public void CountCurrentsAndEnabledAreReadFromTheBankAndChangedOnesAreWrittenBack()
		{
			// Bank of 0x23 locations: lock byte 0xFF at 2, count 2 and six currents (1000, 500, 150 ...) at 5, enabled 0 at 0x22.
			ICommHandler bus = FeatureLanralinDualChannelTests.BusWithDriverHolding("192.194",
				"22 00 FF 00 00 02 03 E8 01 F4 00 96 00 96 00 96 00 96" + string.Concat(Enumerable.Repeat(" 00", 17)));
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			IFeaturePlugin plugin = new FeatureLanralinMultiChannel.FeatureLanralinMultiChannel();
			var model = (LanralinMultiChannelViewModel)plugin.GetViewModel(2);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var done = new AutoResetEvent(false);
			bool result = false;
			handler.FeatureDataReceived += (s, e) => { result = e.Result; done.Set(); };
			handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
			handler.Script = plugin.GetScript("LanralinMultiChannelV2", CommunicationManager.Instance);
			handler.ReadNode = handler.WriteNode = node;
			var read = (LanralinMultiChannelViewModelData)model.Clone();
			handler.TempModel = read;

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000) && result);
			handler.HandleFeatureDataReceived(Utility.FeatureSet.LanralinMultiChannel.Values);
			handler.ReadEnabled();
			Assert.True(done.WaitOne(10000) && result);
			handler.HandleFeatureDataReceived(Utility.FeatureSet.LanralinMultiChannel.Enabled);
			Assert.Equal(2, read.NumberOfActiveChannels.Value);
			Assert.Equal(new[] { 1000, 500, 150, 150, 150, 150 }, read.Currents.Parameters.Select(c => c.Channel.Value));
			Assert.False(read.FeatureEnabled);

			model.NumberOfActiveChannels.Value = 3;
			model.Currents.Parameters[0].Channel.Value = 700;
			model.Currents.Parameters[1].Channel.Value = 300;
			model.Currents.Parameters[2].Channel.Value = 200;
			handler.WriteConfiguration();
			Assert.True(done.WaitOne(10000) && result);
			var stored = new CommunicationMessage { Type = MessageType.Read, Node = node, DC = Bank, Addr = 5, NrOfBytes = 13 };
			bus.Send(stored);
			Assert.Equal(new byte[] { 0x03, 0x02, 0xBC, 0x01, 0x2C, 0x00, 0xC8, 0x00, 0x96, 0x00, 0x96, 0x00, 0x96 }, stored.Data);
		}

		[Fact]
		public void ActiveCurrentsSummingAboveTheMaximumAreWarnedOfAndACurrentOutOfItsRangeIsNotSaved()
		{
			IFeaturePlugin plugin = new FeatureLanralinMultiChannel.FeatureLanralinMultiChannel();
			var model = (LanralinMultiChannelViewModel)plugin.GetViewModel(2);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.NumberOfActiveChannels.Value = 2;
			model.Currents.Parameters[0].Channel.Value = 1500;
			model.Currents.Parameters[1].Channel.Value = 600;
			model.Validate();
			Assert.Equal(ParameterStatus.Warning, model.Currents.Status);
			model.Currents.Parameters[1].Channel.Value = 500;
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.Currents.Status);
			Assert.Equal(3, handler.GetFeatureData(true).ItemData.Count);
			Assert.Empty(errors);

			model.Currents.Parameters[0].Channel.Value = 2001;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);
		}

		[Fact]
		public void ADisabledDeviceModelMatchesTheSameDisabledModel()
		{
			var model = (LanralinMultiChannelViewModel)new FeatureLanralinMultiChannel.FeatureLanralinMultiChannel().GetViewModel(2);
			model.FeatureEnabled = false;
			var fromDevice = (LanralinMultiChannelViewModelData)model.Clone();

			Assert.True(model.EqualsViewModelFromDevice(fromDevice, true, true));
		}
	}
}
