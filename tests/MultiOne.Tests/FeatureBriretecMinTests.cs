using System;
using System.IO;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using FeatureBriretecMin;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The BriretecMin part through its plug-in, on a driver of the DALI stand-in whose bank 0x2B
	/// holds the value at 0xFC. In the state machine tests' collection, so no other test moves the
	/// shared DALI handler to another bus meanwhile.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureBriretecMinTests
	{
		/// <summary>
		/// Writes a bus file with one driver (short address 0) holding the given banks, connects the
		/// registered DALI handler (registered here if none is) to it.
		/// </summary>
		internal static void ConnectToOwnBus(string memoryBanksJson)
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.WriteAllText(busFile, "{ \"interface\": { \"deviceId\": 1, \"serialNumber\": \"DB2-1\", \"deviceState\": \"Application\", \"build\": \"2.4.1\" },"
				+ " \"controlGear\": [ { \"shortAddress\": 0, \"randomAddress\": \"0x000001\", \"memoryBanks\": { " + memoryBanksJson + " } } ] }");
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			handler.Disconnect();
			handler.ShowSettingsWindow();
			Assert.Equal(InterfaceConnectionStatus.Connected, handler.Connect());
		}

		/// <summary>Bank bytes as the bus file takes them: byte 0 the last location, the rest 0xFF but for the given ones.</summary>
		internal static string Bank(int number, int lastLocation, params (int Location, byte Value)[] bytes)
		{
			string[] hex = Enumerable.Repeat("FF", lastLocation + 1).ToArray();
			hex[0] = lastLocation.ToString("X2");
			foreach (var b in bytes)
				hex[b.Location] = b.Value.ToString("X2");
			return "\"" + number + "\": \"" + string.Join(" ", hex) + "\"";
		}

		/// <summary>Reads bytes straight from the driver through the communication manager.</summary>
		internal static byte[] ReadBank(NetworkNode node, ushort bank, byte address, byte count)
		{
			var replied = new AutoResetEvent(false);
			CommunicationMessage reply = null;
			CommunicationManager.Instance.DataContainerRead(node, bank, address, count, m => { reply = m; replied.Set(); });
			Assert.True(replied.WaitOne(10000));
			return reply.Data;
		}

		[Fact]
		public void ValueIsReadFromBank0x2BIntoTheModelAndAChangeIsWrittenBackAndTheBankLockedAgain()
		{
			ConnectToOwnBus(Bank(0x2B, 0xFC, (0xFC, 0x28)));
			// A driver with sub-banks: its bank number 0x2B goes to the device as DTR1.
			var node = new DeviceNode(ProtocolType.Dali) { Address = new DaliAddress(0), MemorybankType = MemorybankType.Type2_Bit, SupportsSubMemoryBanks = true };
			IFeaturePlugin plugin = new global::FeatureBriretecMin.FeatureBriretecMin();
			var model = (BriretecMinViewModelData)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.TempModel = (BriretecMinViewModelData)model.Clone();
			var done = new AutoResetEvent(false);
			bool result = false;
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); result = e.Result; done.Set(); };
			handler.FeatureDataWritten += (s, e) => { result = e.Result; done.Set(); };
			handler.Script = plugin.GetScript(FeatureSet.BriretecMin.BriretecMinValue, CommunicationManager.Instance);
			handler.ReadNode = handler.WriteNode = node;

			handler.ReadConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.True(result);
			Assert.Equal(0x28, ((BriretecMinViewModelData)handler.TempModel).BriretecMinValue.Value);

			model.BriretecMinValue.Value = 0x3C;
			handler.WriteConfiguration();
			Assert.True(done.WaitOne(10000));
			Assert.True(result);
			Assert.Equal(new byte[] { 0xFF }, ReadBank(node, 0x2B, 2, 1));
			Assert.Equal(new byte[] { 0x3C }, ReadBank(node, 0x2B, 0xFC, 1));
		}

		[Fact]
		public void AValueBeyondItsOneByteLocationIsRefusedBeforeAnythingIsWritten()
		{
			IFeaturePlugin plugin = new global::FeatureBriretecMin.FeatureBriretecMin();
			var model = (BriretecMinViewModelData)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript(FeatureSet.BriretecMin.BriretecMinValue, CommunicationManager.Instance);
			model.BriretecMinValue.Value = 300;

			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}
	}
}
