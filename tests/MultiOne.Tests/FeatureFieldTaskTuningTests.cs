using System;
using System.Linq;
using FeatureFieldTaskTuning;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using LordeMex;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The field task tuning part: its script's bank stands behind the undecoded MemoryMap table (each entry
	/// its own number), so no stand-in driver holds what it reads; the plug-in's data handler keeps the value
	/// in project files; and the view model's comparison rule.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureFieldTaskTuningTests
	{
		[Fact]
		public void TheFactoryBuildsTheScreenThroughThePluginAndTheTuningValueLoadsBackFromAProjectFile()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.FieldTaskTuning, 1);
			FeatureScreenTests.ShowScreen<ZentevikSlider>(FeatureSet.FieldTaskTuning, infos, model => ((FieldTaskTuningViewModel)model).FieldTaskTuningValue.Value = 40,
				(model, slider) => Assert.Equal(40, slider.Value));

			var tuning = (FieldTaskTuningViewModel)infos.Single().ViewModel;
			tuning.Validate();
			FeatureData saved = infos.Single().FileHandler.GetFeatureData(true);
			tuning.FieldTaskTuningValue.Value = 0;
			var loaded = (FieldTaskTuningViewModelData)infos.Single().FileHandler.SetFeatureData(saved, true, true);
			Assert.True(loaded.IsValid);
			Assert.Equal(40, loaded.FieldTaskTuningValue.Value);
		}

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
