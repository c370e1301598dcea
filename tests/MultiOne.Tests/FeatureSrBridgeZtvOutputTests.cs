using FeatureGenerics.ViewModel;
using FeatureSrBridgeZtvOutput;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The SR bridge ZTV output part's validation rule only: the part has no script, data handler or plug-in class.
	/// </summary>
	public class FeatureSrBridgeZtvOutputTests
	{
		[Fact]
		public void ACurveSelectionWithinRangeButNoKnownCurveIsInvalid()
		{
			var model = new SrBridgeZtvOutputViewModelData(FeatureSet.SrBridgeZtvOutput.FeatureId, FeatureSet.SrBridgeZtvOutput.ShortName);
			model.ZtvCurveSelection.Value = 255;
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.ZtvCurveSelection.Status);

			model.ZtvCurveSelection.Value = 7;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.ZtvCurveSelection.Status);
			Assert.Equal("ZTV curve selection", model.ZtvCurveSelection.StatusMessage);
		}
	}
}
