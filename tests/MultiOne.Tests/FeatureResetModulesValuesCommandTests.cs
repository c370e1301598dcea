using FeatureResetModulesValuesCommand;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The reset-modules part: its view model's rule, and the rule the data handler of the plug-in that FeaturesHandler's
	/// FeaturePluginLoader loads applies to read values (the script's bank and offsets are an undecoded table).
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureResetModulesValuesCommandTests
	{
		[Fact]
		public void LampUpTimeAboveTwentyFourHoursIsInvalid()
		{
			var model = new ResetModulesValuesCommandViewModel(FeatureSet.ResetModulesValuesCommand.FeatureId, "Reset", 1);

			model.SetLampUpTime.Value = 24;
			model.Validate();
			Assert.True(model.IsValid);

			model.SetLampUpTime.Value = 25;
			model.Validate();
			Assert.False(model.IsValid);

			model.SetLampUpTime.Value = -1;
			model.Validate();
			Assert.False(model.IsValid);
		}

		[Fact]
		public void TheLampUpTimeTheDeviceHoldsInSecondsIsReadAsWholeHours()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.ResetModulesValuesCommand.FeatureId);
			var model = (ResetModulesValuesCommandViewModel)plugin.GetViewModel(1);
			var handler = plugin.GetDataHandler(model);
			handler.Script = plugin.GetScript("Application", CommLayer.CommunicationManager.Instance);
			handler.TempModel = (FeatureGenerics.ViewModel.FeatureViewModel)model.Clone();

			handler.Script.GetData(FeatureSet.ResetModulesValuesCommand.Values).Rows.Add(5400u, true);
			handler.HandleFeatureDataReceived(FeatureSet.ResetModulesValuesCommand.Values);

			var read = (ResetModulesValuesCommandViewModelData)handler.TempModel;
			Assert.Equal(1, read.SetLampUpTime.Value);
			Assert.True(read.ResetEnabled.Value);
		}
	}
}
