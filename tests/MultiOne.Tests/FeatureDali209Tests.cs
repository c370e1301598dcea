using FeatureDali209;
using LordeMex;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DALI 209 info as the factory builds it through the loaded plug-in, and its screen.
	/// </summary>
	[Collection(nameof(Screens))]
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

		[Fact]
		public void ScreenShowsASceneAndTheStepAndWritesAChangedSceneAndPowerOnValueBack()
		{
			FeatureScreenTests.ShowScreen<ZentevikDali209Control>(FeatureSet.Dali209, 1, model =>
			{
				((Dali209ViewModel)model).Scene5.Value = 3000;
				((Dali209ViewModel)model).CCTStep.Value = 50;
			}, (model, control) =>
			{
				Assert.Equal(50m, FeatureScreenTests.Widget<ZentevikNumericUpDown>(control, "numericCCTStep209").Value);
				var scene5 = FeatureScreenTests.Widget<ZentevikNumericTextbox>(control, "scene5Textbox");
				Assert.Equal("3000", scene5.Text);
				// The licence stand-in grants nothing, so the scenes are not editable.
				Assert.False(scene5.Enabled);

				scene5.Text = "4500";
				Assert.Equal(4500, ((Dali209ViewModel)model).Scene5.Value);
				FeatureScreenTests.Widget<ZentevikNumericTextbox>(control, "powerOnCCTTextbox").Text = "3500";
				Assert.Equal(3500, ((Dali209ViewModel)model).PowerOnCCT.Value);
			});
		}
	}
}
