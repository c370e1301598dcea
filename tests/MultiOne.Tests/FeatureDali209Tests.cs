using FeatureDali209;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DALI 209 info as the factory builds it through the loaded plug-in. Its screen is not shown:
	/// 107's ZentevikDali209Control has no constructor or designer part, so its widgets never exist.
	/// </summary>
	public class FeatureDali209Tests
	{
		[Fact]
		public void TheFactorysModelIsTheViewsModelAndASceneSavedToAProjectFileLoadsBack()
		{
			var info = Assert.Single(FeatureScreenTests.BuildFeatureInfos(FeatureSet.Dali209, 1));
			var model = Assert.IsType<Dali209ViewModel>(info.ViewModel);
			model.Scene3.Value = 4000;
			model.Validate();

			var saved = info.FileHandler.GetFeatureData(true);
			model.Scene3.Value = 2700;
			var loaded = (Dali209ViewModelData)info.FileHandler.SetFeatureData(saved, true, true);

			Assert.Equal(4000, loaded.Scene3.Value);
			Assert.Equal(Dali209ViewModelData.MASK_VALUE, loaded.Scene4.Value);
		}
	}
}
