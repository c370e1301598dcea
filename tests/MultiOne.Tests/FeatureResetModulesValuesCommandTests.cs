using FeatureResetModulesValuesCommand;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The reset-modules part's validation only: its plug-in, script and data handler do not build
	/// (left out of its csproj), so nothing of it reaches a driver; its view model holds the rule.
	/// </summary>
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
	}
}
