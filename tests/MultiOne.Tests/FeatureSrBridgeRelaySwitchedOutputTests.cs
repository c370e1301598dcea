using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureSrBridgeRelaySwitchedOutput;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The relay switched output part's file check only: its script takes bank, offset and length from
	/// the undecoded ConstantLookup table (each entry stands as its own number), and the behaviour
	/// range comes from keys a helper put in as a guess, so neither is asserted.
	/// </summary>
	public class FeatureSrBridgeRelaySwitchedOutputTests
	{
		[Fact]
		public void TheBehaviourByteIsSavedAndAFileWithoutItIsRefused()
		{
			IFeaturePlugin plugin = new FeatureSrBridgeRelaySwitchedOutput.FeatureSrBridgeRelaySwitchedOutput();
			var model = (SrBridgeRelaySwitchedOutputViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal((byte)0, saved.ItemData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior].FeatureData.Rows[0][FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior]);
			Assert.True(handler.SetFeatureData(saved, true, true).IsValid);
			Assert.Empty(errors);

			Assert.Null(handler.SetFeatureData(new FeatureData(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId, null, 1), true, true));
			Assert.Single(errors);
		}
	}
}
