using System;
using System.IO;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DALI module against the stand-in interface; each test gives the stand-in its own bus file.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class DaliTests
	{
		private static ICommHandler ConnectToBus(string busFile)
		{
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliCommunicationFactory.CreateDaliCommHandler();
			handler.ShowSettingsWindow();
			handler.Connect();
			return handler;
		}

		private static string CopyOfBus()
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bus.json"), busFile);
			return busFile;
		}

		private static NetworkNode Driver(byte shortAddress)
		{
			return new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(shortAddress) };
		}

		[Fact]
		public void MemoryBankWrittenIsReadBack()
		{
			ICommHandler handler = ConnectToBus(CopyOfBus());
			Assert.Equal(InterfaceConnectionStatus.Connected, handler.GetConnectionStatus().InterfaceConnectionStatus);

			handler.Send(new CommunicationMessage { Type = MessageType.Write, Node = Driver(0), DC = 0x0100, Addr = 2, Data = new byte[] { 0x55, 0x11, 0x22, 0x33 } });
			var read = new CommunicationMessage { Type = MessageType.Read, Node = Driver(0), DC = 0x0100, Addr = 0, NrOfBytes = 6 };
			handler.Send(read);

			Assert.Equal(Result.Ok, read.Result);
			Assert.Equal(new byte[] { 0x10, 0x00, 0x55, 0x11, 0x22, 0x33 }, read.Data);
		}

		[Fact]
		public void WithoutInterfaceReadsFail()
		{
			ICommHandler handler = ConnectToBus(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".missing"));

			Assert.NotEqual(InterfaceConnectionStatus.Connected, handler.GetConnectionStatus().InterfaceConnectionStatus);
			handler.Send(new CommunicationMessage { Type = MessageType.Read, Node = Driver(0), DC = 0, Addr = 0, NrOfBytes = 3 });
			Assert.NotEqual<Result>(Result.Ok, handler.GetLastMessage().Result);
		}

		[Fact]
		public void CommunicationManagerRoutesBankReadAndWriteToTheRegisteredProtocolAndRefusesAnUnknownOne()
		{
			ICommunicationManager manager = CommunicationManager.Instance;
			// The handler the manager holds (other tests may have registered it first) on a copy of the bus.
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", CopyOfBus());
			handler.Disconnect();
			handler.ShowSettingsWindow();
			handler.Connect();
			var replied = new AutoResetEvent(false);
			CommunicationMessage reply = null;
			DataCollector.DataChangedHandler onReply = message => { reply = message; replied.Set(); };

			manager.DataContainerRead(Driver(1), 0x0000, 0, 3, onReply);
			Assert.True(replied.WaitOne(10000));
			Assert.Equal(Result.Ok, reply.Result);
			Assert.Equal(new byte[] { 0x1A, 0x00, 0x5E }, reply.Data);

			manager.DataContainerWrite(Driver(1), 0x0100, 2, new byte[] { 0x55, 0x44 }, onReply);
			Assert.True(replied.WaitOne(10000));
			manager.DataContainerRead(Driver(1), 0x0100, 3, 1, onReply);
			Assert.True(replied.WaitOne(10000));
			Assert.Equal(new byte[] { 0x44 }, reply.Data);
			Assert.Throws<ArgumentOutOfRangeException>(() => manager.GetCommunicationHandler(CommType.Nfc));
		}
	}
}
