using System;
using FeatureFieldTaskTuning;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The field task tuning part's comparison rule on its view model only: its bank writer files do not
	/// build (left out in its csproj) and it has no plug-in class, so nothing reads or writes a bank.
	/// </summary>
	public class FeatureFieldTaskTuningTests
	{
		[Fact]
		public void ADeviceModelDiffersWhenTheTuningValueDiffersAndAModelOfAnotherFeatureIsRefused()
		{
			var model = new FieldTaskTuningViewModel("FieldTaskTuning", "Field task tuning");
			model.FieldTaskTuningValue.Value = 12;
			var fromDevice = (FieldTaskTuningViewModelData)model.Clone();
			Assert.True(model.EqualsViewModelFromDevice(fromDevice, true, true));

			fromDevice.FieldTaskTuningValue.Value = 13;
			Assert.False(model.EqualsViewModelFromDevice(fromDevice, true, true));

			FeatureViewModel other = new FeatureDwellTime.DwellTimeViewModel("DwellTime", "Dwell time");
			Assert.Throws<ArgumentException>(() => model.EqualsViewModelFromDevice(other, true, true));
		}
	}
}
