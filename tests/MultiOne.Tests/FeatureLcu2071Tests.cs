using FeatureGenerics.ViewModel;
using FeatureLcu2071;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Lcu2071 part's validation rule only: its plug-in class and its data handler stay out of the build and it
	/// has no script (Lcu2071FeatureScript exists nowhere), so only its view model can be reached.
	/// </summary>
	public class FeatureLcu2071Tests
	{
		[Fact]
		public void ASceneSettingBeyondOneNibbleIsInvalid()
		{
			var model = new Lcu2071ViewModel(FeatureSet.Lcu2071.FeatureId, FeatureSet.Lcu2071.ShortName);

			model.YellowSceneSettings.Value = 15;
			model.Validate();
			Assert.True(model.IsValid);

			model.YellowSceneSettings.Value = 16;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.YellowSceneSettings.Status);
			Assert.False(model.IsValid);
		}
	}
}
