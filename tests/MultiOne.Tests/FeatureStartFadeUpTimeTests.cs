using FeatureStartFadeUpTime;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The start fade-up time part's range rule only: its plug-in class and every script of the part
	/// are left out of the build, so only its view model can be used.
	/// </summary>
	public class FeatureStartFadeUpTimeTests
	{
		[Fact]
		public void FadeTimeIsValidFromZeroToTheNvMaximumAndInvalidOutside()
		{
			var model = new AdjustableStartupTimeViewModel(FeatureSet.StartUpFadeTime.FeatureId, FeatureSet.StartUpFadeTime.ShortName);

			model.AstValue.Value = ushort.MaxValue;
			model.Validate();
			Assert.True(model.IsValid);

			model.AstValue.Value = ushort.MaxValue + 1;
			model.Validate();
			Assert.False(model.IsValid);

			model.AstValue.Value = -1;
			model.Validate();
			Assert.False(model.IsValid);
		}
	}
}
