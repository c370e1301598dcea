using System;
using FeatureDtlUnlock;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DTL unlock part's model rules only: its plug-in class and its script are left out of the build.
	/// (Its warning rule is not tested: ValidateAndCorrect on a model with an unlock command for an already
	/// unlocked driver overflows the stack, see the helper's report.)
	/// </summary>
	public class FeatureDtlUnlockTests
	{
		[Fact]
		public void ADeviceReadBackUnlockedMatchesTheUnlockJustSentOneStillLockedDoesNotAndAnotherModelTypeIsRefused()
		{
			var model = new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName);
			model.UnlockCommandValue.Value = 1;
			var device = new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName);
			device.LockStatusValue.Value = 0;

			Assert.True(model.EqualsViewModelFromDevice(device, false, true));
			Assert.Equal(0, model.LockStatusValue.Value);
			Assert.Equal(0, model.UnlockCommandValue.Value);
			Assert.False(model.EqualsViewModelFromDevice(new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName), false, true));

			var other = new FeatureSrPowerSupply.SrPowerSupplyViewModel(FeatureSet.SrPowerSupply.FeatureId, FeatureSet.SrPowerSupply.ShortName);
			Assert.False(model.EqualsViewModelFromDevice(other, false, true));
			Assert.Throws<ArgumentException>(() => model.Copy(other));
		}
	}
}
