using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DeviceLayerInterface;
using FeatureEnergyMeter.DiiA;
using FeatureGenerics.DataHandler;
using FeaturesHandler;
using NetworkLayout;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The device layer as the tabbed factory reads it: its selected device, on a node, reporting one
	/// feature with the script id the device database would give it. Each member answers from this
	/// list by its name.
	/// </summary>
	internal sealed class SelectedDeviceLayer : RealProxy
	{
		private readonly Dictionary<string, object> _answers;

		private SelectedDeviceLayer(Type type, Dictionary<string, object> answers) : base(type)
		{
			_answers = answers;
		}

		internal static IDeviceLayer With(NetworkNode node, IFeatures feature, int version, string scriptId)
		{
			var device = new SelectedDeviceLayer(typeof(IDevice), new Dictionary<string, object>
			{
				{ "get_Node", node }, { "get_DeviceProperties", null }, { "GetFeatureScriptId", scriptId },
				{ "get_Features", new List<IFeatureSettings> { new FeatureSettings(feature.FeatureId, version) } }
			}).GetTransparentProxy();
			return (IDeviceLayer)new SelectedDeviceLayer(typeof(IDeviceLayer), new Dictionary<string, object> { { "get_SelectedDevice", device } }).GetTransparentProxy();
		}

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			return new ReturnMessage(_answers[call.MethodName], null, 0, call.LogicalCallContext, call);
		}
	}

	/// <summary>
	/// The DiiA energy features through the plug-in FeaturePluginLoader loads for them, as the tabbed
	/// factory builds the energy meter page's infos; an energy meter is read-only, so nothing is written.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureEnergyMeterTests
	{
		// Bank 202 (0xCA00) from location 4: energy scale factor 3, energy 300 (six bytes), power scale factor 6, power 42.
		private const string Gear = "{ \"shortAddress\": 45, \"randomAddress\": \"0x45A0B0\", \"memoryBanks\": { \"202\": \"0F 00 FF 00 "
			+ "03 00 00 00 00 01 2C 06 00 00 00 2A\" } }";

		[Fact]
		public void AnActiveEnergyFeatureGetsItsPageInfoThroughThePluginAndItsReadFillsTheViewModelFromTheBank()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				IDeviceLayer layer = SelectedDeviceLayer.With(DaliFeatureBus.Driver(45), FeatureSet.DiiAActiveEnergy, 1, FeatureSet.DiiAEnergyMeter.DiiAEnergyMeterId);
				IFeatureInfo info = TabbedFeatureFactory.GetEnergyMeterDataHandlers(layer, ApplicationProfile.Expert).Single().FeatureInfos.Single();
				Assert.Equal(FeatureSet.DiiAEnergyMeter.FeatureId, info.Feature.FeatureId);
				Assert.Equal("DiiAEnergyMeterScript", info.ScriptHandler.Script.GetType().Name);
				var model = (DiiAEnergyViewModel)info.ViewModel;
				Assert.Equal(FeatureSet.DiiAActiveEnergy.FeatureId, model.FeatureId);

				// The factory's handler reports each reading under its display name, which the undecoded
				// readable-name table does not give; the read goes through a handler of the plug-in's own.
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.DiiAEnergyMeter.FeatureId);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				var read = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.DiiAEnergyMeter.DiiAEnergyMeterId, CommLayer.CommunicationManager.Instance);
				handler.ReadNode = DaliFeatureBus.Driver(45);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				List<FeatureEnergyMeter.EnergyMeterValue> values = model.GetValues();
				Assert.Equal(2, values.Count);
				Assert.Equal(300UL, values[0].DisplayValue);
				Assert.Equal(1000f, values[0].DisplayValueFactor);
				Assert.Equal(42UL, values[1].DisplayValue);
			}
		}

		[Fact]
		public void AnApparentEnergyReadTakesTheCounterPowerAndTheirFactorsFromTheBank()
		{
			// Bank 203 (0xCB00), laid out as bank 202: version 1 at location 3; from location 4 energy scale factor 2,
			// energy 300 (six bytes), power scale factor 7, power 42.
			using (new DaliFeatureBus.Scope("{ \"shortAddress\": 45, \"randomAddress\": \"0x45A0B0\", \"memoryBanks\": { \"203\": \"0F 00 FF 01 "
				+ "02 00 00 00 00 01 2C 07 00 00 00 2A\" } }"))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.DiiAEnergyMeter.FeatureId);
				var model = (DiiAEnergyViewModel)plugin.GetViewModel(1, FeatureSet.DiiAApparentEnergy.FeatureId);
				FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
				var read = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.DiiAApparentEnergy.ApparentEnergyId, CommLayer.CommunicationManager.Instance);
				handler.ReadNode = DaliFeatureBus.Driver(45);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				List<FeatureEnergyMeter.EnergyMeterValue> values = model.GetValues();
				Assert.Equal(new ulong?[] { 300, 42 }, values.Select(v => v.DisplayValue));
				Assert.Equal(new float?[] { 100f, 10f }, values.Select(v => v.DisplayValueFactor));
			}
		}
	}
}
