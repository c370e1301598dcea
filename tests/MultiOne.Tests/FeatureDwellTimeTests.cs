using System;
using FeatureDwellTime;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The dwell time part's comparison rule on its view model only: the part holds no script, data
	/// handler or plug-in class, so nothing reads or writes a bank.
	/// </summary>
	public class FeatureDwellTimeTests
	{
		[Fact]
		public void ADeviceModelDiffersWhenActiveDiffersAndAModelOfAnotherFeatureIsRefused()
		{
			var model = new DwellTimeViewModel("DwellTime", "Dwell time");
			var fromDevice = (DwellTimeViewModelData)model.Clone();
			Assert.True(model.EqualsViewModelFromDevice(fromDevice, true, true));

			fromDevice.Active.Value = true;
			Assert.False(model.EqualsViewModelFromDevice(fromDevice, true, true));

			FeatureViewModel other = new FeatureFieldTaskTuning.FieldTaskTuningViewModel("FieldTaskTuning", "Field task tuning");
			Assert.Throws<ArgumentException>(() => model.EqualsViewModelFromDevice(other, true, true));
		}
	}
}
