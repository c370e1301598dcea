using System.Threading;
using CommLayer;
using FeatureEnergyMeter.DiiA;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The energy meter part through its plug-in as FeaturePluginLoader loads it. Its DiiA scripts are read by the
	/// part's DiiA handler (the plug-in's own data handler, EnergyMeterFeature, takes EnergyMeterScript and values
	/// scripts only); an energy meter is read-only, so nothing is written.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureEnergyMeterTests
	{
		// Bank 202 (0xCA00) from location 4: energy scale factor 3, energy 300 (six bytes), power scale factor 6, power 42.
		private const string Gear = "{ \"shortAddress\": 45, \"randomAddress\": \"0x45A0B0\", \"memoryBanks\": { \"202\": \"0F 00 FF 00 "
			+ "03 00 00 00 00 01 2C 06 00 00 00 2A\" } }";

		[Fact]
		public void TheDiiAEnergyMeterScriptReadsTheEnergyAndPowerReadingIntoTheViewModel()
		{
			using (new DaliFeatureBus.Scope(Gear))
			{
				var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.EnergyMeter.FeatureId);
				var model = new DiiAEnergyViewModel(FeatureSet.DiiAEnergyMeter.FeatureId, FeatureSet.DiiAEnergyMeter.ShortName);
				var handler = new DiiAEnergyHandler(model);
				var read = new ManualResetEventSlim();
				handler.FeatureDataReceived += (s, e) => { handler.HandleFeatureDataReceived(e.FeatureName); read.Set(); };
				handler.Script = plugin.GetScript(FeatureSet.DiiAEnergyMeter.DiiAEnergyMeterId, CommunicationManager.Instance);
				handler.ReadNode = DaliFeatureBus.Driver(45);

				handler.ReadConfiguration();

				Assert.True(read.Wait(10000));
				Assert.Equal(2, model.Values.Count);
				Assert.Equal(300UL, model.Values[0].DisplayValue);
				Assert.Equal(1000f, model.Values[0].DisplayValueFactor);
				Assert.Equal(42UL, model.Values[1].DisplayValue);
			}
		}
	}
}
