using FeatureGenerics.DataHandler;
using FeatureOsGlb;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The OsGlb plug-in that FeaturesHandler's FeaturePluginLoader loads. No file gives the OsGlb bank, so the rule its data
	/// handler applies to saved settings is tested instead of a device read.
	/// </summary>
	public class FeatureOsGlbTests
	{
		[Fact]
		public void SavedSettingsLoadIntoANewModelAndSettingsLackingAnItemAreRefused()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.OsGlb.FeatureId);
			var model = (OsGlbViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			model.OccupancySharingEnabled.Value = true;
			model.GroupLightBehavior.Value = 1;
			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			model.OccupancySharingEnabled.Value = false;
			model.GroupLightBehavior.Value = 0;

			var loaded = (OsGlbViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.True(loaded.OccupancySharingEnabled.Value);
			Assert.Equal(1, loaded.GroupLightBehavior.Value);
			Assert.False(model.OccupancySharingEnabled.Value);

			saved.ItemData.Remove(FeatureSet.OsGlb.GroupLightBehavior);
			Assert.Null(handler.SetFeatureData(saved, true, true));
		}
	}
}
