using System.Collections.Generic;
using FeatureCodedLightInjector;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The coded light injector part's file checks only: its script takes bank, addresses, lengths and
	/// its range limits from the undecoded ConstantSource table (each entry stands as its own number),
	/// so it cannot reach a real bank.
	/// </summary>
	public class FeatureCodedLightInjectorTests
	{
		[Fact]
		public void AnImiBeyondItsRangeIsNotSavedAndAFileLackingAnItemIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCodedLightInjector.FeatureCodedLightInjector();
			var model = (CodedLightInjectorViewModel)plugin.GetViewModel(2);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.Imi.Value = 33;
			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			Assert.Equal((byte)33, saved.ItemData[FeatureSet.CodedLightInjector.Imi].FeatureData.Rows[0][FeatureSet.CodedLightInjector.Imi]);
			Assert.Equal((byte)33, ((CodedLightInjectorViewModelData)handler.SetFeatureData(saved, true, true)).Imi.Value);
			Assert.Empty(errors);

			model.Imi.Value = 34;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);

			saved.ItemData.Remove(FeatureSet.CodedLightInjector.SymbolRate);
			Assert.Null(handler.SetFeatureData(saved, true, true));
			Assert.Equal(2, errors.Count);
		}

		[Fact]
		public void AFileSavedFromAModelWithoutAnEnabledFlagLoadsAgain()
		{
			IFeaturePlugin plugin = new FeatureCodedLightInjector.FeatureCodedLightInjector();
			var model = (CodedLightInjectorViewModel)plugin.GetViewModel(2);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			model.HasEnabled = false;
			model.Imi.Value = 33;
			model.Validate();

			FeatureData saved = handler.GetFeatureData(true);

			Assert.False(saved.ItemData.ContainsKey(FeatureSet.CodedLightInjector.Enabled));
			Assert.Equal((byte)33, ((CodedLightInjectorViewModelData)handler.SetFeatureData(saved, false, true)).Imi.Value);
		}
	}
}
