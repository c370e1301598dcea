using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureUARTControlInterface;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The UART control interface part's rule only: its script takes bank, offset and length from the
	/// undecoded ValueLookup table (each entry stands as its own number), and its script id is the
	/// feature id a helper put in as a guess, so it cannot reach a real bank. Other defaults come from
	/// that table too, so only the channel count status is asserted, not the whole model's validity.
	/// </summary>
	public class FeatureUARTControlInterfaceTests
	{
		[Fact]
		public void MoreActiveChannelsThanTheDeviceHasAreInvalid()
		{
			IFeaturePlugin plugin = new FeatureUARTControlInterface.FeatureUARTControlInterface();
			var model = (UARTViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceProperties { UARTMinNumberOfChannels = 1, UARTMaxNumberOfChannels = 3 }, model);

			model.NumberOfActiveChannels.Value = 3;
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.NumberOfActiveChannels.Status);

			model.NumberOfActiveChannels.Value = 4;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.NumberOfActiveChannels.Status);
		}

		[Fact]
		public void AChannelThatDiffersOnlyInADoNothingFlagDoesNotMatchTheDevice()
		{
			IFeaturePlugin plugin = new FeatureUARTControlInterface.FeatureUARTControlInterface();
			var written = (UARTViewModel)plugin.GetViewModel(1);
			var read = (UARTViewModelData)written.Clone();
			Assert.True(written.EqualsViewModelFromDevice(read, true, true));

			read.ChannelOneSettings.Parameters[0].PoweronLevelDoNothing.Value = !written.ChannelOneSettings.Parameters[0].PoweronLevelDoNothing.Value;
			Assert.False(written.EqualsViewModelFromDevice(read, true, true));
		}
	}
}
