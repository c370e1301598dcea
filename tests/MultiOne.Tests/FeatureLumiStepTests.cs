using FeatureGenerics.ViewModel;
using FeatureLumiStep;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The LumiStep part's validation rule only: its scripts take every bank, offset and length from the undecoded
	/// ConstantTable (each entry stands as its own number), so they cannot reach a real bank.
	/// </summary>
	public class FeatureLumiStepTests
	{
		[Fact]
		public void ADimPeriodThatIsNoKnownConfigurationIsInvalid()
		{
			var model = (LumiStepViewModelData)new FeatureLumiStep.FeatureLumiStep().GetViewModel(1);

			model.DimPeriod.Value = 8;
			model.Validate();
			Assert.True(model.IsValid);

			// 7 lies between the two configurations (6 and 8), so only the rule, not the range, refuses it.
			model.DimPeriod.Value = 7;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.DimPeriod.Status);
			Assert.False(model.IsValid);
		}
	}
}
