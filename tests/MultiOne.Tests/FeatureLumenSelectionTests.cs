using FeatureLumenSelection;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The lumen selection part's validation rule only: its script reads and writes banks and offsets
	/// that come from an undecoded hidden table (FeatureConfig.cf returns its own number), so it cannot
	/// reach a real driver bank.
	/// </summary>
	public class FeatureLumenSelectionTests
	{
		[Fact]
		public void CorrectionRoundsAnOffGridLevelToTheNearestStepFromMinHalfStepsToEven()
		{
			var model = (LumenSelectionViewModel)new FeatureLumenSelection.FeatureLumenSelection().GetViewModel(1);
			model.LumenLevel.Max = 1020;
			model.LumenLevel.Min = 100;
			model.StepSize = 50;

			model.LumenLevel.Value = 325;
			model.ValidateAndCorrect();
			Assert.Equal(300, model.LumenLevel.Value);
			Assert.True(model.IsValid);

			// The maximum is kept even off the step grid: it gets a warning, which asks for
			// validation again while validating.
			model.LumenLevel.Value = 1020;
			model.Validate();
			Assert.Equal(1020, model.LumenLevel.Value);
			Assert.Equal(ParameterStatus.Warning, model.LumenLevel.Status);
		}

		[Fact]
		public void ANewModelWithoutStepSizeIsSavedWithItsLevel()
		{
			var plugin = new FeatureLumenSelection.FeatureLumenSelection();
			var handler = (FeatureGenerics.DataHandler.IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1));

			var saved = handler.GetFeatureData(true);

			Assert.Equal(0, saved.ItemData[Utility.FeatureSet.LumenSelection.LumenLevel].FeatureData.Rows[0][0]);
		}
	}
}
