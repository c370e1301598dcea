using FeatureDriverTemperatureProtection;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The driver temperature protection plug-in's initializer rule and its view model's validation rule:
	/// its scripts take banks, offsets and lengths from the undecoded ConfigValues table (each entry
	/// stands as its own number), so they cannot reach a real bank. The table's defaults are replaced by plain limits here. The rule is checked on the view model's
	/// data class (as a clone or loaded file gives): the plug-in's own view model overflows the stack
	/// once its correction marks a fault, as FeatureGenerics' ValidateAndCorrect does not guard itself
	/// against the change events its correction raises.
	/// </summary>
	public class FeatureDriverTemperatureProtectionTests
	{
		[Fact]
		public void DeviceThatHidesStopDimmingGetsTheDisabledStopDimLimit()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.DriverTemperatureProtection.FeatureId);
			var model = (DriverTemperatureProtectionViewModelData)plugin.GetViewModel(1);

			plugin.InitializeViewModel(new DeviceLayerInterface.DeviceProperties { MaxStopDim = 90, DtlHideStopDim = false }, model);
			Assert.Equal(90, model.StopDim.Max);

			plugin.InitializeViewModel(new DeviceLayerInterface.DeviceProperties { MaxStopDim = 90, DtlHideStopDim = true }, model);
			Assert.Equal(model.StopDimDisabledValue, model.StopDim.Max);
		}

		private static DriverTemperatureProtectionViewModelData ModelWithPlainLimits()
		{
			var model = new DriverTemperatureProtectionViewModelData(FeatureSet.DriverTemperatureProtection.FeatureId, "DTP");
			model.StartDim.Min = 0;
			model.StartDim.Max = 150;
			model.StartDim.Value = 60;
			model.StopDim.Min = 0;
			model.ShutDown.Min = 0;
			model.StopDimMaxValue = model.ShutDownMaxValue = 150;
			return model;
		}

		[Fact]
		public void StopDimmingCloserThanTwoDegreesBelowShutdownIsAnError()
		{
			var model = ModelWithPlainLimits();

			model.ShutDown.Value = 80;
			model.StopDim.Value = 78;
			model.Validate();
			Assert.True(model.IsValid);

			model.StopDim.Value = 79;
			model.Validate();
			Assert.Equal(ParameterStatus.Error, model.StopDim.Status);
			Assert.False(model.IsValid);
		}

		[Fact]
		public void StopDimmingAndShutdownAboveTheirMaximaAreLoweredToThem()
		{
			var model = ModelWithPlainLimits();
			model.ShutDown.Value = 120;
			model.StopDim.Value = 100;
			model.Validate();
			Assert.True(model.IsValid);

			model.StopDimMaxValue = 90;
			model.ShutDownMaxValue = 110;
			model.ValidateAndCorrect();
			Assert.Equal(90, model.StopDim.Value);
			Assert.Equal(110, model.ShutDown.Value);
			Assert.Equal(60, model.StartDim.Value);
			Assert.True(model.IsValid);
		}
	}
}
