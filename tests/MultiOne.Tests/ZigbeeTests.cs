using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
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

		[Fact]
		public void ScanAreaFindsTheNodesAroundTheDongle()
		{
			IBuilding building = ZigbeeIoLib.ZigbeeIoLib.GetBuildingInterface();

			ZigbeeNodeListEventArgs scanned = Await<ZigbeeNodeListEventArgs>(h => building.AreaScanned += h, h => building.AreaScanned -= h, building.ScanArea);

			Assert.Equal(Error.ERR_OK, scanned.Errorcode);
			Assert.Equal(new[] { Lamp, Sensor, Switch }, scanned.zigbeeNodeList.Select(n => n.IeeeAddress).OrderBy(a => a).ToArray());
			Assert.Equal(0x00158D0000A1B200UL, scanned.zigbeeNodeList.Single(n => n.IeeeAddress == Lamp).ExtendedPanId);
			Assert.Equal(0UL, scanned.zigbeeNodeList.Single(n => n.IeeeAddress == Switch).ExtendedPanId);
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
	}
}
