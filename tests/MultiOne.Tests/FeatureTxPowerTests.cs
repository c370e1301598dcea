using System.Collections.Generic;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureTxPower;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The TxPower part's validation only: its script takes bank, offset and length from the undecoded
	/// ResourceStrings table (each entry stands as its own number), and its script id is the feature id
	/// a helper put in as a guess, so it cannot reach a real bank.
	/// </summary>
	public class FeatureTxPowerTests
	{
		[Fact]
		public void OnlyAPowerWithinTheDeviceLimitsIsValidAndSavedAsItsSignedValue()
		{
			IFeaturePlugin plugin = new FeatureTxPower.FeatureTxPower();
			var model = (TxPowerViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceProperties { TxPowerMinimum = -10, TxPowerMaximum = 8 }, model);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.TxPower.Value = -5;
			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal((sbyte)-5, saved.ItemData[FeatureSet.TxPower.TxPower].FeatureData.Rows[0][FeatureSet.TxPower.TxPower]);
			model.TxPower.Value = 0;
			Assert.Equal(-5, ((TxPowerViewModelData)handler.SetFeatureData(saved, true, true)).TxPower.Value);

			model.TxPower.Value = 9;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);
		}
	}
}
