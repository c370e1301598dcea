using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureLineSwitch;
using NetworkLayout;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The line switch part through its plug-in, against the DALI stand-in: its script reads the
	/// levels from memory bank 100.5 (0x6405) and the minimum level by the DALI query. Its writes go
	/// to banks and commands from an undecoded hidden table, so only their range check is tested.
	/// </summary>
	[Collection(nameof(StateMachineTests))]
	public class FeatureLineSwitchTests
	{
		private const string Bus = @"{ ""interface"": { ""deviceId"": 1, ""serialNumber"": ""DB2-055"", ""deviceState"": ""Application"", ""build"": ""2.4.1"", ""supplyCurrent"": 120 },
  ""randomSeed"": 55, ""controlGear"": [ { ""shortAddress"": 0, ""randomAddress"": ""0x550001"", ""deviceType"": 6, ""versionNumber"": 8, ""physicalMinimum"": 85,
    ""memoryBanks"": { ""0"": ""1A 00 5E 07 ED FA FF 37 A8 01 02 00 00 00 00 00 12 34 56 01 00 08 08 FF 00 01 00"", ""100.5"": ""08 00 00 00 00 14 00 05 01"" } } ] }";

		private static ICommunicationManager ManagerOnOwnBus()
		{
			string busFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			File.WriteAllText(busFile, Bus);
			Environment.SetEnvironmentVariable("DALIBUSTER2_BUS", busFile);
			ICommHandler handler = DaliFeatureBus.RegisteredHandler();
			handler.ShowSettingsWindow();
			handler.Connect();
			return CommunicationManager.Instance;
		}

		private static FeatureDataHandlerBase HandlerWithScript(ICommunicationManager manager, List<string> received, CountdownEvent done)
		{
			var plugin = new FeatureLineSwitch.FeatureLineSwitch();
			var model = (LineSwitchViewModel)plugin.GetViewModel(1, null, null);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model, null);
			FeatureScript script = plugin.GetScript("27354", manager);
			handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); received.Add(e.FeatureName); done.Signal(); };
			handler.Script = script;
			handler.ReadNode = handler.WriteNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(0) };
			handler.TempModel = (FeatureViewModel)model.Clone();
			return handler;
		}

		[Fact]
		public void ReadConfigurationFillsTheViewModelFromTheLevelBankAndAWriteOutOfRangeIsRefused()
		{
			var received = new List<string>();
			var done = new CountdownEvent(2);
			FeatureDataHandlerBase handler = HandlerWithScript(ManagerOnOwnBus(), received, done);

			handler.ReadConfiguration();
			Assert.True(done.Wait(10000));
			Assert.Equal(new[] { "MinDimLevel", "Values" }, received.OrderBy(n => n));
			var read = (LineSwitchViewModelData)handler.TempModel;
			Assert.Equal(4, read.HighVoltageLevel.Value);
			Assert.Equal(1, read.LowVoltageLevel.Value);
			Assert.Equal(21, read.MinDimLevel.Value);

			((LineSwitchViewModel)handler.Model).LowVoltageLevel.Value = -1;
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}
	}
}
