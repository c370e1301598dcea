using System.Collections.Generic;
using FeatureCodedMains;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The coded mains part's validation only: its script takes bank, offsets and lengths from the
	/// undecoded Bits table (each entry stands as its own number), so it cannot reach a real bank.
	/// </summary>
	public class FeatureCodedMainsTests
	{
		[Fact]
		public void ScenesOutOfTheirRangeAreInvalidAndNotSavedAndAnIncompleteFileIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCodedMains.FeatureCodedMains();
			var model = (CodedMainsViewModel)plugin.GetViewModel(1);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			model.FallbackDetectionTime.Value = 3;
			foreach (Parameter<byte> scene in new[] { model.Scene3, model.Scene4, model.Scene5, model.Scene6, model.Scene7, model.Scene8, model.Scene9, model.Scene10, model.Scene11 })
				scene.Value = 1;
			model.Scene0.Value = 3;
			model.Scene1.Value = 2;
			model.Validate();
			Assert.True(model.IsValid);
			FeatureData saved = handler.GetFeatureData(true);
			var loaded = (CodedMainsViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.Equal(3, loaded.Scene0.Value);
			Assert.True(loaded.IsValid);

			model.Scene1.Value = 3;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(handler.GetFeatureData(true).ItemData);
			Assert.Single(errors);

			saved.ItemData.Remove(FeatureSet.CodedMains.Scene12);
			Assert.Null(handler.SetFeatureData(saved, true, true));
			Assert.Equal(2, errors.Count);
		}
	}
}
