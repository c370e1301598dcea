using System;
using System.Data;
using System.IO;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureLanralinDualChannel;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The dual channel LANRALIN part through its plug-in class, against a driver on the DALI stand-in
	/// that holds the part's bank 0xC1, sub-bank 3. In the state machine tests' collection, which runs
	/// alone, because the one registered DALI handler is reconnected to this test's own bus file.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureLanralinDualChannelTests
	{
		private const ushort Bank = 0xC103;

		/// <summary>The registered DALI handler (registered here if none is), connected to a bus whose driver 0 holds the bank.</summary>
		internal static ICommHandler BusWithDriverHolding(string bankKey, string bankBytes)
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.WriteAllText(busFile, "{ \"interface\": { \"deviceId\": 1, \"serialNumber\": \"T\", \"deviceState\": \"Application\", \"build\": \"1\" }, \"controlGear\": [ { \"shortAddress\": 0, \"randomAddress\": \"0x000001\", "
				+ "\"memoryBanks\": { \"0\": \"1A 00 5E 07 ED FA FF 37 A8 01 02 00 00 00 00 00 12 34 56 01 00 08 08 FF 00 01 00\", \"" + bankKey + "\": \"" + bankBytes + "\" } } ] }");
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			handler.ShowSettingsWindow();
			handler.Connect();
			return handler;
		}

		[Fact]
		public void CurrentsAndEnabledAreReadFromTheBankAndChangedCurrentsAreWrittenBack()
		{
			// Bank of 0x23 locations: lock byte 0xFF at 2, count 2 and currents 1000 and 500 mA at 5, enabled 0 at 0x22.
			ICommHandler bus = BusWithDriverHolding("193.3", "22 00 FF 00 00 02 03 E8 01 F4" + string.Concat(System.Linq.Enumerable.Repeat(" 00", 25)));
			var node = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			IFeaturePlugin plugin = new FeatureLanralinDualChannel.FeatureLanralinDualChannel();
			var model = (LanralinDualChannelViewModel)plugin.GetViewModel(2);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var done = new AutoResetEvent(false);
			bool result = false;
			handler.FeatureDataReceived += (s, e) => { result = e.Result; done.Set(); };
			handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
			handler.Script = plugin.GetScript("LanralinDualChannelV2", CommunicationManager.Instance);
			handler.ReadNode = handler.WriteNode = node;
			var read = (LanralinDualChannelViewModelData)model.Clone();
			handler.TempModel = read;

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000) && result);
			handler.HandleFeatureDataReceived(Utility.FeatureSet.LanralinDualChannel.Values);
			handler.ReadEnabled();
			Assert.True(done.WaitOne(10000) && result);
			handler.HandleFeatureDataReceived(Utility.FeatureSet.LanralinDualChannel.Enabled);
			Assert.Equal(2, read.NumberOfActiveChannels.Value);
			Assert.Equal(1000, read.Currents.Parameters[0].Channel.Value);
			Assert.Equal(500, read.Currents.Parameters[1].Channel.Value);
			Assert.False(read.FeatureEnabled);

			model.NumberOfActiveChannels.Value = 1;
			model.Currents.Parameters[0].Channel.Value = 700;
			model.Currents.Parameters[1].Channel.Value = 300;
			handler.WriteConfiguration();
			Assert.True(done.WaitOne(10000) && result);
			var stored = new CommunicationMessage { Type = MessageType.Read, Node = node, DC = Bank, Addr = 2, NrOfBytes = 8 };
			bus.Send(stored);
			Assert.Equal(new byte[] { 0xFF, 0x00, 0x00, 0x01, 0x02, 0xBC, 0x01, 0x2C }, stored.Data);
		}

		[Fact]
		public void LoadedCurrentsSummingAboveTheMaximumAreWarnedOfAndLoadedDataOfAnotherVersionIsRefused()
		{
			IFeaturePlugin plugin = new FeatureLanralinDualChannel.FeatureLanralinDualChannel();
			var handler = (IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(2));
			var errors = 0;
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors++;
			var enabled = new DataTable { Columns = { { Utility.FeatureSet.LanralinDualChannel.Enabled, typeof(bool) } }, Rows = { { true } } };
			var currents = new DataTable { Columns = { { Utility.FeatureSet.LanralinDualChannel.Current, typeof(int) } }, Rows = { { 1500 }, { 1000 } } };
			var data = new FeatureData(Utility.FeatureSet.LanralinDualChannel.FeatureId, null, 2);
			data.ItemData.Add(Utility.FeatureSet.LanralinDualChannel.Enabled, new FeatureItemData { ItemName = Utility.FeatureSet.LanralinDualChannel.Enabled, FeatureData = enabled });
			data.ItemData.Add(Utility.FeatureSet.LanralinDualChannel.Channels, new FeatureItemData { ItemName = Utility.FeatureSet.LanralinDualChannel.Channels, FeatureData = currents });

			var loaded = (LanralinDualChannelViewModelData)handler.SetFeatureData(data, true, true);
			Assert.Equal(1000, loaded.Currents.Parameters[1].Channel.Value);
			Assert.Equal(ParameterStatus.Warning, loaded.Currents.Status);

			data.FeatureVersion = 1;
			Assert.Null(handler.SetFeatureData(data, true, true));
			Assert.Equal(1, errors);
		}
	}
}
