using System;
using System.Collections.Generic;
using System.IO;
using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DaliCommunicationModule;
using DeviceLayerInterface;
using DevLayer;
using FeaturesHandler.FeatureFactories;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The device layer on the DALI comm type: loading, selecting and clearing devices, with their
	/// features from the local database. In the state machine tests' collection, because those move
	/// the database away for a while.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class DeviceLayerTests
	{
		private static DeviceLayer Layer()
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bus.json"), busFile);
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliCommunicationFactory.CreateDaliCommHandler();
			CommunicationManager.Instance.InitProtocol(CommType.Dali, handler);
			CommunicationManager.Instance.SwitchToProtocol(CommType.Dali);
			return DeviceLayer.GetInstance;
		}

		private static DeviceNode Driver(byte shortAddress, byte lastCodeByte)
		{
			return new DeviceNode(ProtocolType.Dali)
			{
				Address = new DaliAddress(shortAddress),
				Version = "1.2",
				NameRead = true,
				VersionRead = true,
				NodeInfo = new DaliNodeInfo { TwelveNumberedCode = new byte[] { 0x07, 0xED, 0xFA, 0xFF, 0x37, lastCodeByte } }
			};
		}

		[Fact]
		public void LoadedDevicesGetTheirFeaturesFromTheDatabaseAndCanBeSelectedAndCleared()
		{
			DeviceLayer layer = Layer();
			var events = new List<string>();
			layer.DevicesLoaded += (sender, e) => events.Add("loaded");
			layer.DevicesCleared += (sender, e) => events.Add("cleared");
			layer.DeviceSelectedEvent += (sender, e) => events.Add("selected");
			var root = new NetworkNode(ProtocolType.Dali);
			DeviceNode known = Driver(10, 0xA8);
			DeviceNode unknown = Driver(11, 0x01);
			root.AddNode(known);
			root.AddNode(unknown);

			layer.LoadDevices(root, ApplicationProfile.Basic);

			Assert.Equal(new[] { "loaded" }, events);
			Assert.Equal(2, layer.GetPhysicalDevices().Count);
			IDevice device = layer.GetPhysicalDevices().Find(d => d.Node == known);
			Assert.Equal(DeviceInitStatus.Ready, device.InitStatus);
			Assert.Equal("LED driver A8", device.DisplayName);
			Assert.True(device.HasFeature("Dali102"));
			Assert.True(device.HasFeature("MinDimLevel"));
			Assert.False(device.HasFeature("DwellTime"));
			Assert.Equal("Dali102", device.GetFeatureScriptId("Dali102"));
			Assert.Equal(SupportStatus.Supported, known.SupportStatus);
			IDevice other = layer.GetPhysicalDevices().Find(d => d.Node == unknown);
			Assert.Empty(other.Features);
			Assert.Equal(SupportStatus.NotSupported, unknown.SupportStatus);

			layer.SetSelectedDevice(known);
			Assert.Same(device, layer.SelectedDevice);
			Assert.Equal(new[] { "loaded", "selected" }, events);

			layer.ClearDevices();
			Assert.Null(layer.SelectedDevice);
			Assert.Empty(layer.GetPhysicalDevices());
			Assert.Equal(new[] { "loaded", "selected", "cleared" }, events);
		}

		[Fact]
		public void TheDeviceSelectedBeforeAResetCanBeSelectedAgain()
		{
			DeviceLayer layer = Layer();
			var root = new NetworkNode(ProtocolType.Dali);
			DeviceNode known = Driver(10, 0xA8);
			root.AddNode(known);
			layer.LoadDevices(root, ApplicationProfile.Basic);
			layer.SetSelectedDevice(known);

			layer.ResetSelectedDevice();
			layer.SetSelectedDevice(known);

			Assert.Same(layer.GetPhysicalDevices()[0], layer.SelectedDevice);
			layer.ClearDevices();
		}

		[Fact]
		public void TheFeaturesFormsFactoryBuildsThePagesOfEachDatabaseDevice()
		{
			DeviceLayer layer = Layer();
			var root = new NetworkNode(ProtocolType.Dali);
			root.AddNode(Driver(10, 0xA8));
			root.AddNode(Driver(20, 0xB9));
			layer.LoadDevices(root, ApplicationProfile.Expert);
			try
			{
				foreach (IDevice device in layer.GetPhysicalDevices())
				{
					// A feature the licence mapping does not know makes the factory throw; the licence stand-in
					// allows no feature to be shown, so no page is left.
					Assert.Empty(FeatureFactoryFactory.GetFeatureFactory(ApplicationProfile.Expert).InitializeFeatures(device.Features, device));
				}
			}
			finally
			{
				layer.ClearDevices();
			}
		}

		[Fact]
		public void LoadingFailsWithADatabaseExceptionWhenTheDatabaseCannotBeOpened()
		{
			DeviceLayer layer = Layer();
			Assert.Equal(new[] { "Dali102", "DwellTime" }, FeatureIds(SqliteDatabaseHandler.Instance.GetDeviceFeatures("07EDFAFF37B9", "1.2")));
			Assert.Null(SqliteDatabaseHandler.Instance.GetDeviceName("07EDFAFF37B9", "9.9"));
			var root = new NetworkNode(ProtocolType.Dali);
			root.AddNode(Driver(20, 0xB9));
			string database = Path.Combine(Path.GetDirectoryName(typeof(SqliteDatabaseHandler).Assembly.Location), "Database", "MultiOne.db");
			File.Move(database, database + ".away");
			try
			{
				Assert.Throws<DatabaseException>(() => layer.LoadDevices(root, ApplicationProfile.Basic));
			}
			finally
			{
				File.Move(database + ".away", database);
			}
			layer.ClearDevices();
		}

		private static List<string> FeatureIds(System.Data.DataTable features)
		{
			var ids = new List<string>();
			foreach (System.Data.DataRow row in features.Rows)
				ids.Add((string)row["FEATURE_ID"]);
			return ids;
		}
	}
}
