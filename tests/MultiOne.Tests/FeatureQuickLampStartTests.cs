using LordeMex;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(Screens))]
	public class FeatureQuickLampStartTests
	{
		[Fact]
		public void ScreenShowsTheFactorysSwitchWritesAChangeBackAndTheSwitchSavedToAProjectFileLoadsBack()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.QuickLampStart, 1);
			FeatureScreenTests.ShowScreen<ZentevikCheckBox>(FeatureSet.QuickLampStart, infos, model => model.FeatureEnabled = true, (model, enable) =>
			{
				Assert.True(enable.Checked);

				enable.Checked = false;
				Assert.False(model.FeatureEnabled);

				var saved = infos[0].FileHandler.GetFeatureData(true);
				model.FeatureEnabled = true;
				Assert.False(infos[0].FileHandler.SetFeatureData(saved, true, true).FeatureEnabled);
			});
		}
	}
}
