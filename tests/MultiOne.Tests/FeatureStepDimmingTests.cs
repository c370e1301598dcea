using FeatureGenerics.DataHandler;
using FeatureStepDimming;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The step dimming part's settings-file rule only: its script takes bank, offsets and lengths, and its model its
	/// limits and defaults, from the undecoded ValueTable (each entry stands as its own number), so neither a real bank
	/// nor a level is used here.
	/// </summary>
	public class FeatureStepDimmingTests
	{
		[Fact]
		public void SettingsFileDataMissingALevelIsRefusedWithAnError()
		{
			var plugin = new FeatureStepDimming.FeatureStepDimming();
			var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
			string error = null;
			handler.ErrorMessage += (s, e) => error = e.Message;
			var data = new FeatureData(FeatureSet.StepDimming.FeatureId, null, 1);
			foreach (string item in new[] { FeatureSet.StepDimming.Enabled, FeatureSet.StepDimming.Mode, FeatureSet.StepDimming.BiLevelActiveDimLevel, FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel })
				data.ItemData.Add(item, new FeatureItemData { ItemName = item, FeatureData = new System.Data.DataTable(item) });

			Assert.Null(((IFileDataHandler)handler).SetFeatureData(data, true, true));
			Assert.Contains(FeatureSet.StepDimming.FeatureId, error);
		}
	}
}
