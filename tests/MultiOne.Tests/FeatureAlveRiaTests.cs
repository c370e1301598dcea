using System;
using System.Collections.Generic;
using DeviceLayerInterface;
using AlveRia;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CALVETO plug-in as FeaturePluginLoader finds it in FeatureAlveRia.dll: its script takes bank, offset
	/// and length from the undecoded ConstantValues table (each entry stands as its own number), so it cannot
	/// reach a real bank; a value goes to and from a project file, and only one within the device limits.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureAlveRiaTests
	{
		[Fact]
		public void ASavedValueLoadsBackOnlyAValueWithinTheDeviceLimitsIsSavedAndTheScriptRefusesANegativeOne()
		{
			IFeaturePlugin plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Calveto.FeatureId);
			var model = (CALVETOViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceProperties { CALVETOMinPower = 10, CALVETOMaxPower = 200, CALVETODefaultValue = 50 }, model);
			FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
			var errors = new List<string>();
			handler.ErrorMessage += (s, e) => errors.Add(e.Message);

			model.Validate();
			FeatureData saved = ((IFileDataHandler)handler).GetFeatureData(true);
			Assert.Equal(50, saved.ItemData[FeatureSet.Calveto.Value].FeatureData.Rows[0][FeatureSet.Calveto.Value]);
			model.CALVETOValue.Value = 70;
			Assert.Equal(50, ((CALVETOViewModelData)((IFileDataHandler)handler).SetFeatureData(saved, true, true)).CALVETOValue.Value);
			model.CALVETOValue.Value = 250;
			model.Validate();
			Assert.False(model.IsValid);
			Assert.Empty(((IFileDataHandler)handler).GetFeatureData(true).ItemData);
			Assert.Single(errors);

			handler.Script = plugin.GetScript("9233_CALVETO_DefaultScript", CommunicationManager.Instance);
			model.CALVETOValue.Value = -1;
			Assert.Throws<ArgumentException>(() => handler.WriteConfiguration());
		}
	}
}
