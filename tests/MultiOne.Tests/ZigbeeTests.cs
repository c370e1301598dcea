using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using CommLayerInterface;
using NetworkLayout;
using ZigbeeCommunicationModule;
using ZigbeeDongle;
using ZigbeeIoLib;

namespace MultiOne.Tests
{
	/// <summary>
	/// Drives ZigbeeIoLib's public interfaces against the stand-in dongle (stubs/ZigbeeDongle), each
	/// test with its own copy of the dongle's data file, so each starts from the nodes listed there.
	/// </summary>
	public class ZigbeeTests : IDisposable
	{
		private const ulong Lamp = 0x0017880100000001;
		private const ulong Sensor = 0x0017880100000002;
		private const ulong Switch = 0x0017880100000003;

		private readonly string _port;

		static ZigbeeTests()
		{
			StandInDongle.Install();
		}

		public ZigbeeTests()
		{
			_port = Path.Combine(Path.GetTempPath(), "zigbee-" + Guid.NewGuid().ToString("N") + ".txt");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dongle.txt"), _port);
			Assert.True(ZigbeeIoLib.ZigbeeIoLib.Initialize(_port));
		}

		public void Dispose()
		{
			ZigbeeIoLib.ZigbeeIoLib.Close();
			File.Delete(_port);
		}

		/// <summary>Starts an operation and returns the event it answers with.</summary>
		private static T Await<T>(Action<EventHandler<T>> subscribe, Action<EventHandler<T>> unsubscribe, Action start) where T : EventArgs
		{
			T result = null;
			var done = new ManualResetEventSlim();
			EventHandler<T> handler = (s, e) => { result = e; done.Set(); };
			subscribe(handler);
			try
			{
				start();
				Assert.True(done.Wait(10000), typeof(T).Name + " did not come");
			}
			finally
			{
				unsubscribe(handler);
			}
			return result;
		}

		private static ulong StartNetwork(IBuilding building)
		{
			NetworkStartedEventArgs started = Await<NetworkStartedEventArgs>(h => building.NetworkStarted += h, h => building.NetworkStarted -= h, building.StartNetwork);
			Assert.Equal(Error.ERR_OK, started.Errorcode);
			return started.extendedPanId;
		}

		/// <summary>
		/// Disposes the handler and its dongle controller, which the handler leaves subscribed to
		/// ZigbeeIoLib's static events; the other tests need them to themselves.
		/// </summary>
		private static void Release(ZigbeeCommHandler handler)
		{
			handler.Dispose();
			((IDisposable)typeof(ZigbeeCommHandler).GetField("_adapter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(handler)).Dispose();
		}

		[Fact]
		public void ScanAreaFindsTheNodesAroundTheDongle()
		{
			// The handler opens the dongle itself, on the port its detector offers from MULTIONE_ZIGBEE_DONGLE.
			ZigbeeIoLib.ZigbeeIoLib.Close();
			Environment.SetEnvironmentVariable("MULTIONE_ZIGBEE_DONGLE", _port);
			ZigbeeCommHandler handler = ZigbeeFactory.CreateZigbeeCommHandler();
			try
			{
				CommunicationSetting settings = handler.Settings;
				ItemValue ports = settings.Groups[0].Values[0];
				ports.ChosenValue = ports.Items.Single(p => p != null && p.Value == _port);
				handler.Settings = settings;
				Assert.Equal(InterfaceConnectionStatus.Connected, handler.Connect());
				// The program's start offers a firmware update unless the dongle's firmware is one ZigbeeIoLib supports.
				Assert.False(handler.FirmwareUpdateRequired());
				var root = new NetworkNode(ProtocolType.Zigbee);

				Await<Utility.EventArgs.ResultEventArgs>(h => handler.AreaScanned += h, h => handler.AreaScanned -= h, () => handler.ScanArea(root));

				Func<NetworkNode, ulong[]> devices = n => n.Nodes.Select(d => ((ZigbeeDeviceAddress)d.Address).Address).OrderBy(a => a).ToArray();
				NetworkNode network = root.Nodes.Single(n => n.Address is ZigbeeNetworkAddress);
				Assert.Equal(0x00158D0000A1B200UL, ((ZigbeeNetworkAddress)network.Address).Address);
				Assert.Equal(new[] { Lamp, Sensor }, devices(network));
				Assert.Equal(new[] { Switch }, devices(root.Nodes.Single(n => !(n.Address is ZigbeeNetworkAddress))));
			}
			finally
			{
				Release(handler);
				Environment.SetEnvironmentVariable("MULTIONE_ZIGBEE_DONGLE", null);
			}
		}

		[Fact]
		public void RemovingAGroupWithTheDongleNotConnectedReportsItFailed()
		{
			ZigbeeCommHandler handler = ZigbeeFactory.CreateZigbeeCommHandler();
			try
			{
				const ulong panId = 0x00158D0000A1B200;
				var network = new NetworkNode(ProtocolType.Zigbee) { Address = new ZigbeeNetworkAddress(panId) };
				var group = new NetworkNode(ProtocolType.Zigbee) { Address = new ZigbeeZoneAddress(panId, 1, GroupType.Occupancy) };
				var lamp = new DeviceNode(ProtocolType.Zigbee) { Address = new ZigbeeDeviceAddress(panId, Lamp), NodeInfo = new ZigbeeNodeInfo() };
				network.AddNode(lamp);
				network.AddGroup(group);
				group.AddNode(lamp);

				var removed = Await<Utility.EventArgs.ResultEventArgs>(h => handler.GroupRemoved += h, h => handler.GroupRemoved -= h, () => Assert.True(handler.RemoveGroup(network, group)));

				Assert.False(removed.Result);
				Assert.Contains(group, network.Groups);
			}
			finally
			{
				Release(handler);
			}
		}

		[Fact]
		public void EveryListenerOfAnEventHearsIt()
		{
			IBuilding building = ZigbeeIoLib.ZigbeeIoLib.GetBuildingInterface();
			var heard = new ManualResetEventSlim();
			EventHandler<NetworkStartedEventArgs> listener = (s, e) => heard.Set();
			building.NetworkStarted += listener;
			try
			{
				StartNetwork(building);
				Assert.True(heard.Wait(10000));
			}
			finally
			{
				building.NetworkStarted -= listener;
			}
		}

		[Fact]
		public void DeviceAddedToANetworkShowsInItsScanUntilItIsRemoved()
		{
			IBuilding building = ZigbeeIoLib.ZigbeeIoLib.GetBuildingInterface();
			ulong panId = StartNetwork(building);
			var node = new ZigBeeNode(Switch, 0, ZigBeeNode.DeviceType.DEVICETYPE_ENDDEVICE);
			Func<ulong> networkOfSwitch = () => Await<ZigbeeNodeListEventArgs>(h => building.AreaScanned += h, h => building.AreaScanned -= h, building.ScanArea)
				.zigbeeNodeList.Single(n => n.IeeeAddress == Switch).ExtendedPanId;

			global::ZigbeeIoLib.ResultEventArgs linked = Await<global::ZigbeeIoLib.ResultEventArgs>(h => building.DeviceLinked += h, h => building.DeviceLinked -= h, () => building.LinkDevice(node, panId));
			Assert.Equal(Error.ERR_OK, linked.Errorcode);
			Assert.Equal(panId, networkOfSwitch());

			global::ZigbeeIoLib.ResultEventArgs removed = Await<global::ZigbeeIoLib.ResultEventArgs>(h => building.DeviceResetted += h, h => building.DeviceResetted -= h, () => building.ResetDevice(node));
			Assert.Equal(Error.ERR_OK, removed.Errorcode);
			Assert.Equal(0UL, networkOfSwitch());
		}

		[Fact]
		public void DongleAnswersAnErrorStatusForANodeItDoesNotKnow()
		{
			IBuilding building = ZigbeeIoLib.ZigbeeIoLib.GetBuildingInterface();
			ulong panId = StartNetwork(building);
			var unknown = new ZigBeeNode(0x00178801000000FF, 0, ZigBeeNode.DeviceType.DEVICETYPE_ENDDEVICE);

			global::ZigbeeIoLib.ResultEventArgs linked = Await<global::ZigbeeIoLib.ResultEventArgs>(h => building.DeviceLinked += h, h => building.DeviceLinked -= h, () => building.LinkDevice(unknown, panId));

			Assert.NotEqual(Error.ERR_OK, linked.Errorcode);
		}

		[Fact]
		public void AddingToAControlZoneOfUnknownKindFails()
		{
			global::ZigbeeIoLib.IGrouping grouping = ZigbeeIoLib.ZigbeeIoLib.GetGroupingInterface();
			var lamp = new ControlAreaNode(new ZigBeeNode(Lamp, 0x00158D0000A1B200, ZigBeeNode.DeviceType.DEVICETYPE_ROUTER), new ControlAreaProfile(0x0101, 0x0102, 0x0103));

			global::ZigbeeIoLib.ResultEventArgs added = Await<global::ZigbeeIoLib.ResultEventArgs>(h => grouping.AddedToControlZone += h, h => grouping.AddedToControlZone -= h, () => grouping.AddToControlZone(lamp, ControlZoneKind.Unknown, 0x0201));

			Assert.Equal(Error.ERR_FAILED, added.Errorcode);
		}
	}
}
