extern alias ArtNet;

using System.Linq;
using System.Net;
using ArtNet::ArtNetCommunicationLibrary;
using CommLayerInterface;
using NetworkLayout;
using Xunit;
using ArtNetPacket = ArtNet::ArtNetPacket;
using BlockRecord = ArtNet::BlockRecord;
using OpCode = ArtNet::OpCode;
using PacketCodec = ArtNet::PacketCodec;
using RdmDataPacket = ArtNet::RdmDataPacket;
using RdmMessage = ArtNet::RdmMessage;

namespace MultiOne.Tests
{
	public class ArtNetTests
	{
		[Fact]
		public void PacketsSentAndReceivedKeepTheirBytesThroughEncodingAndDecoding()
		{
			// ArtPoll, as discovery sends it.
			var poll = PacketCodec.Serialize(PacketCodec.CreateDefaultPacket());
			Assert.Equal(new byte[] { 65, 114, 116, 45, 78, 101, 116, 0, 0x00, 0x20, 0, 14, 0, 0 }, poll);
			var parsedPoll = PacketCodec.ParsePacket(poll);
			Assert.Equal(OpCode.ArtPoll, parsedPoll.OpCode);
			Assert.Equal(poll, PacketCodec.Serialize(parsedPoll));

			// ArtRdm with a memory bank read of universe 0x12.
			var message = new byte[30];
			message[0] = 0xCC;
			message[2] = 28;
			message[23] = 4;
			message[25] = 7;
			var rdm = PacketCodec.Serialize(PacketCodec.WrapRdmPacket(new RdmMessage(message), 0x12));
			Assert.Equal(new byte[] { 0x00, 0x83, 0, 14, 1 }, rdm.Skip(8).Take(5));
			Assert.Equal(0x12, rdm[23]);
			Assert.Equal(message, rdm.Skip(24).Take(30));
			var parsedRdm = Assert.IsType<RdmDataPacket>(PacketCodec.ParsePacket(rdm));
			Assert.Equal(rdm, PacketCodec.Serialize(parsedRdm));

			// ArtTodRequest as identification sends it, and an ArtPollReply as a node answers. The
			// codec reads an ArtPollReply as a BlockRecord, whose OpCode comes from the hidden
			// number table, so only its payload is compared.
			var request = PacketCodec.Serialize(new ArtNetPacket(OpCode.ArtTodRequest, new byte[46]));
			Assert.Equal(request, PacketCodec.Serialize(PacketCodec.ParsePacket(request)));
			using (var node = new ArtNetNode.Node(IPAddress.Loopback, 0, 0x123))
			{
				var reply = node.PollReply();
				var parsedReply = Assert.IsType<BlockRecord>(PacketCodec.ParsePacket(reply));
				Assert.Equal(reply.Skip(10), parsedReply.GetData());
			}
		}

		[Fact]
		public void DiscoveryFindsTheStandInNodeAndItsFixtureWhoseMemoryBankIsReadAndWritten()
		{
			using (var node = new ArtNetNode.Node(IPAddress.Loopback, 0, 0x123))
			using (var handler = new ArtNetCommHandler(new ArtNetSettings { TargetAddress = IPAddress.Loopback, Port = node.Port, ReplyTimeout = 2000 }))
			{
				node.MemoryBanks[5] = Enumerable.Range(0, 250).Select(i => (byte)i).ToArray();
				Assert.Equal(InterfaceConnectionStatus.Connected, handler.Connect());
				var root = new NetworkNode(ProtocolType.ArtNetProtocol);
				Status? discovered = null, identified = null;
				handler.DiscoveryDone += (s, e) => discovered = e.Status;
				handler.IdentifyDone += (s, e) => identified = e.Status;

				handler.Discover(root);
				Assert.Equal(Status.Ok, discovered);
				Assert.Equal(new[] { 0x123 }, handler.GetUniverses());
				var port = Assert.Single(root.Nodes);
				Assert.Equal("Stand-in node", port.Name);
				Assert.Equal("127.0.0.1", ((ArtNetNodeInfo)port.NodeInfo).ControllerIpAddress);

				handler.ChangeUniverse(0x123);
				handler.Identify(root);
				Assert.Equal(Status.Ok, identified);
				var fixture = Assert.IsType<DeviceNode>(Assert.Single(port.Nodes));
				var info = (ArtNetNodeInfo)fixture.NodeInfo;
				Assert.Equal("Stand-in fixture", fixture.Name);
				Assert.Equal("7FF0:00000002", info.DeviceIdentifier);
				Assert.Equal(1, info.DmxAddress);
				Assert.Equal(0x00010002, info.Revision);

				// 220 bytes take two RDM requests.
				handler.Send(new CommunicationMessage { Type = MessageType.DcRead, Node = fixture, DC = 5, Addr = 10, NrOfBytes = 220 });
				var read = handler.GetLastMessage();
				Assert.Equal(Result.Ok, read.Result);
				Assert.Equal(node.MemoryBanks[5].Skip(10).Take(220), read.Data);

				handler.Send(new CommunicationMessage { Type = MessageType.DcWrite, Node = fixture, DC = 5, Addr = 3, Data = new byte[] { 0xAA, 0xBB } });
				Assert.Equal(Result.Ok, handler.GetLastMessage().Result);
				Assert.Equal(new byte[] { 2, 0xAA, 0xBB, 5 }, node.MemoryBanks[5].Skip(2).Take(4));

				// A bank the fixture lacks is not read.
				handler.Send(new CommunicationMessage { Type = MessageType.DcRead, Node = fixture, DC = 6, Addr = 0, NrOfBytes = 4 });
				Assert.NotEqual(Result.Ok, handler.GetLastMessage().Result);
			}
		}
	}
}
