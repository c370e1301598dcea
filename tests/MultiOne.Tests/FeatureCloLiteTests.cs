using System.Collections.Generic;
using FeatureClo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CloLite plug-in (part FeatureClo), its file check only: its script (CloScript) queues its
	/// reads and writes as ReadWriteStatus.Reading/Writing, which the script base rejects with an
	/// InvalidOperationException on the communication thread, so no bank test is possible yet.
	/// </summary>
	public class FeatureCloLiteTests
	{
		[Fact]
		public void AFileWithoutTheValuesItemIsRefused()
		{
			IFeaturePlugin plugin = new FeatureCloLite();
			var model = (CloLiteViewModel)plugin.GetViewModel(1, null, null);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model, null);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);
			model.FeatureEnabled = true;
			model.Validate();
			FeatureData file = handler.GetFeatureData(true);
			Assert.True(((CloLiteViewModelData)handler.SetFeatureData(file, true, true)).FeatureEnabled);
			Assert.Empty(errors);

			file.ItemData.Remove(FeatureSet.CloLite.Values);
			Assert.Null(handler.SetFeatureData(file, true, true));
			Assert.Single(errors);
		}
	}
}
