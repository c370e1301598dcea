using System;
using System.Linq;
using System.Text;
using System.Threading;
using CommLayer;
using FeatureDeviceInfo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The device-info part through its plug-in, against the DALI stand-in: its script (id "15744",
	/// the hidden table's entry standing as its number) reads and writes ASCII texts in memory bank 2
	/// (on a driver node with sub-banks, bank number 2 goes to the device as DTR1).
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureDeviceInfoTests
	{
		/// <summary>Bank 2 up to location 77 (lock byte FF), with the given texts at their locations.</summary>
		private static string Bank2(params (int Location, string Text)[] texts)
		{
			byte[] bank = Enumerable.Repeat((byte)0xFF, 78).ToArray();
			bank[0] = 77;
			foreach (var t in texts)
				Encoding.ASCII.GetBytes(t.Text).CopyTo(bank, t.Location);
			return "\"2\": \"" + BitConverter.ToString(bank).Replace('-', ' ') + "\"";
		}

		[Fact]
		public void TextsAreReadFromBank2IntoTheModelAndAChangedModelIsWrittenBackAsAsciiWithTheBankLockedAgain()
		{
			FeatureBriretecMinTests.ConnectToOwnBus(Bank2((4, "LM-4000  "), (28, "912345678901"), (46, "REF-BIN-07    "), (64, "BIN-A1        ")));
			var node = new DeviceNode(ProtocolType.Dali) { Address = new DaliAddress(0), MemorybankType = MemorybankType.Type2_Bit, SupportsSubMemoryBanks = true };
			IFeaturePlugin plugin = new FeatureDeviceInfo.FeatureDeviceInfo();
			var model = (DeviceInfoViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			handler.TempModel = (DeviceInfoViewModelData)model.Clone();
			var done = new CountdownEvent(6);
			int failed = 0;
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); if (!e.Result) Interlocked.Increment(ref failed); done.Signal(); };
			handler.FeatureDataWritten += (s, e) => { if (!e.Result) Interlocked.Increment(ref failed); done.Signal(); };
			handler.Script = plugin.GetScript("15744", CommunicationManager.Instance);
			handler.ReadNode = handler.WriteNode = node;

			handler.ReadConfiguration();
			Assert.True(done.Wait(10000));
			Assert.Equal(0, failed);
			var read = (DeviceInfoViewModelData)handler.TempModel;
			Assert.Equal(new[] { "LM-4000  ", "912345678901", "REF-BIN-07    ", "BIN-A1        " },
				new[] { read.DeviceModel.Value, read.OrderCode.Value, read.LedRefBinCode.Value, read.LedBinCode.Value });

			model.Copy(read);
			model.DeviceModel.Value = "XY12";
			model.OrderCode.Value = " 4711 ";
			done.Reset(6);
			handler.WriteConfiguration();
			Assert.True(done.Wait(10000));
			Assert.Equal(0, failed);
			Assert.Equal(new byte[] { 0xFF }, FeatureBriretecMinTests.ReadBank(node, 2, 2, 1));
			Assert.Equal(Encoding.ASCII.GetBytes("XY12     "), FeatureBriretecMinTests.ReadBank(node, 2, 4, 9));
			Assert.Equal(Encoding.ASCII.GetBytes("4711\0\0\0\0\0\0\0\0"), FeatureBriretecMinTests.ReadBank(node, 2, 28, 12));
		}

		[Fact]
		public void AnOrderCodeWithLettersIsInvalidAndItsWriteIsRefusedBeforeItReachesTheBank()
		{
			FeatureBriretecMinTests.ConnectToOwnBus(Bank2());
			var node = new DeviceNode(ProtocolType.Dali) { Address = new DaliAddress(0), MemorybankType = MemorybankType.Type2_Bit, SupportsSubMemoryBanks = true };
			IFeaturePlugin plugin = new FeatureDeviceInfo.FeatureDeviceInfo();
			var model = (DeviceInfoViewModel)plugin.GetViewModel(1);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var written = new CountdownEvent(2);
			handler.FeatureDataWritten += (s, e) => written.Signal();
			handler.Script = plugin.GetScript("15744", CommunicationManager.Instance);
			handler.WriteNode = node;

			model.OrderCode.Value = "12A4";
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
			// The device model and label queued before the order code still go out; the order code does
			// not (its location 28 is also the label's ninth byte, so only 29 to 39 are checked).
			Assert.True(written.Wait(10000));
			Assert.Equal(Enumerable.Repeat((byte)0xFF, 11).ToArray(), FeatureBriretecMinTests.ReadBank(node, 2, 29, 11));
		}
	}
}
