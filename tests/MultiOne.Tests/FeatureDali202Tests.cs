using FeatureDali202;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DALI 202 part's settings-file path only: its plug-in gives no script (the part holds only the
	/// abstract Dali202FeatureScript), so nothing of it can reach a DALI driver.
	/// </summary>
	public class FeatureDali202Tests
	{
		[Fact]
		public void SavedSettingsLoadIntoANewModelAndAMissingSettingIsRefusedWithAnError()
		{
			IFeaturePlugin plugin = new FeatureDali202.FeatureDali202();
			Assert.Null(plugin.GetScript(FeatureSet.Dali202.Values, null));
			var model = (Dali202ViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			string error = null;
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => error = e.Message;
			model.EmergencyLevel.Value = 0x30;
			model.TestExecutionTimeout.Value = 7;
			FeatureData saved = handler.GetFeatureData(true);
			Assert.False(saved.ItemData.ContainsKey(FeatureSet.Dali202.LampEmergencyTime));
			saved.ItemData[FeatureSet.Dali202.ProlongTime].FeatureData.Rows[0][0] = (byte)0x12;

			var loaded = (Dali202ViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.Equal(new byte[] { 0x30, 0x12, 7 }, new[] { loaded.EmergencyLevel.Value, loaded.ProlongTime.Value, loaded.TestExecutionTimeout.Value });
			Assert.Equal(0, model.ProlongTime.Value);
			Assert.Null(error);

			saved.ItemData.Remove(FeatureSet.Dali202.DurationTestInterval);
			Assert.Null(handler.SetFeatureData(saved, true, true));
			Assert.Contains(FeatureSet.Dali202.FeatureId, error);
		}
	}
}
