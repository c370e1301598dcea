using System;
using System.Data;
using FeatureDaliPowerSupply;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DALI power supply part's settings-file path only: its script takes bank, offset, length
	/// and flag values from the undecoded ProtocolConstants table (each entry stands as its own
	/// number), so it cannot reach a real bank.
	/// </summary>
	public class FeatureDaliPowerSupplyTests
	{
		[Fact]
		public void SavedEnabledFlagLoadsBackAndDataWithoutItIsRefusedWithAnError()
		{
			IFeaturePlugin plugin = new FeatureDaliPowerSupply.FeatureDaliPowerSupply();
			var model = (DaliPowerSupplyViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			string error = null;
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => error = e.Message;
			model.FeatureEnabled = false;
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal(false, saved.ItemData[FeatureSet.DaliPowerSupply.Enabled].FeatureData.Rows[0][FeatureSet.DaliPowerSupply.Enabled]);
			saved.ItemData[FeatureSet.DaliPowerSupply.Enabled].FeatureData.Rows[0][0] = true;

			var loaded = (DaliPowerSupplyViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.True(loaded.FeatureEnabled);
			Assert.False(model.FeatureEnabled);
			Assert.Null(error);

			saved.ItemData.Remove(FeatureSet.DaliPowerSupply.Enabled);
			Assert.Null(handler.SetFeatureData(saved, true, true));
			Assert.Contains(FeatureSet.DaliPowerSupply.FeatureId, error);
		}
	}
}
