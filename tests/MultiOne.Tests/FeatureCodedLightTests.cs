using System.Collections.Generic;
using System.Data;
using FeatureCodedLight;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The coded light part's file check only: both its scripts take bank, offset and length from the
	/// undecoded ConfigValues table (each entry stands as its own number, so they read 0 bytes), so
	/// they cannot reach a real bank.
	/// </summary>
	public class FeatureCodedLightTests
	{
		[Fact]
		public void TheEnabledFlagIsSavedAndLoadedAndAFileWithoutItIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCodedLight.FeatureCodedLight();
			var model = (CodedLightViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.FeatureEnabled = true;
			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal(true, saved.ItemData[FeatureSet.CodedLight.Enabled].FeatureData.Rows[0][FeatureSet.CodedLight.Enabled]);
			model.FeatureEnabled = false;
			Assert.True(((CodedLightViewModelData)handler.SetFeatureData(saved, true, true)).FeatureEnabled);
			Assert.False(model.FeatureEnabled);
			Assert.Empty(errors);

			Assert.Null(handler.SetFeatureData(new FeatureData(FeatureSet.CodedLight.FeatureId, null, 1), true, true));
			Assert.Single(errors);
		}
	}
}
