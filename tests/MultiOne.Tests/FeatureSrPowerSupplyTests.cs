using System;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureSrPowerSupply;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The SR power supply part's rules: its scripts (MemoryBankWriter, PowerSupplyMonitorScript) take
	/// bank, offset and length from the undecoded ArrayIndex and ConstantTable tables (each entry stands
	/// as its own number), so they cannot reach a real bank; the plug-in's binder and data handler and
	/// the model's copy rule are tested instead.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureSrPowerSupplyTests
	{
		[Fact]
		public void DeviceOptionsReachTheModelAndASavedEnabledStateLoadsBackIntoANewModel()
		{
			// The file versions the converter accepts come from ArrayIndex too; version 1 saves the enabled state only.
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.SrPowerSupply.FeatureId);
			var model = (SrPowerSupplyViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceProperties { HasSrPsuLastGasp = true, SrPsuHBEnable = true, SrPsuEnabled = true }, model);
			Assert.True(model.HasLastGasp);
			Assert.False(model.HasHeartBeat);
			Assert.True(model.HeartBeat.Value);
			Assert.NotNull(plugin.GetScript("PowerSupplyMonitorScript", CommLayer.CommunicationManager.Instance));

			FeatureData saved = ((IFileDataHandler)plugin.GetDataHandler(model)).GetFeatureData(true);
			var loaded = (SrPowerSupplyViewModelData)((IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1))).SetFeatureData(saved, true, true);

			Assert.True(loaded.FeatureEnabled);
		}

		[Fact]
		public void CopyTakesTheOptionsOfAnotherPowerSupplyModelAndRefusesAnyOtherModelKeepingItsOwn()
		{
			var model = new SrPowerSupplyViewModel(FeatureSet.SrPowerSupply.FeatureId, FeatureSet.SrPowerSupply.ShortName);
			var source = new SrPowerSupplyViewModel(FeatureSet.SrPowerSupply.FeatureId, FeatureSet.SrPowerSupply.ShortName) { HasHeartBeat = true };
			source.HeartBeat.Value = true;

			model.Copy(source);
			Assert.True(model.HasHeartBeat);
			Assert.True(model.HeartBeat.Value);
			Assert.False(model.LastGasp.Value);

			var other = new FeatureDtlUnlock.DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName);
			Assert.Throws<ArgumentException>(() => model.Copy(other));
			Assert.True(model.HasHeartBeat);
			Assert.True(model.HeartBeat.Value);
		}
	}
}
