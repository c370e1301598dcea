using System;
using FeatureSrPowerSupply;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The SR power supply part's model rule only: it has no plug-in class that builds, and its script
	/// (MemoryBankWriter) takes bank, offset and length from the undecoded ArrayIndex table (each entry
	/// stands as its own number), so it cannot reach a real bank.
	/// </summary>
	public class FeatureSrPowerSupplyTests
	{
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
