using System;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeLoadSpecification;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The SR bridge load specification part: no file holds its script, so its plug-in's data handler keeps
	/// the settings in project files only; the plug-in's initializer (SrBridgeLoadSpecificationMapper) makes
	/// the device's power limit the model's limit and refuses a model of another type.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureSrBridgeLoadSpecificationTests
	{
		[Fact]
		public void TheFactoryBuildsTheScreenThroughThePluginAndThePowerLimitLoadsBackFromAProjectFile()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.SrBridgeLoadSpecification, 1);
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.SrBridgeLoadSpecification.FeatureId);
			FeatureScreenTests.ShowScreen<ZentevikSrBridgeLoadSpecificationControl>(FeatureSet.SrBridgeLoadSpecification, infos, model =>
			{
				plugin.InitializeViewModel(new DeviceProperties { SrbMaxPowerLimit = 200 }, model);
				((SrBridgeLoadSpecificationViewModel)model).PowerLimit.Value = 150;
			}, (model, control) => Assert.Equal(150, control.PowerLimit));

			var loadSpecification = (SrBridgeLoadSpecificationViewModel)infos.Single().ViewModel;
			loadSpecification.Validate();
			FeatureData saved = infos.Single().FileHandler.GetFeatureData(true);
			loadSpecification.PowerLimit.Value = 0;
			var loaded = (SrBridgeLoadSpecificationViewModelData)infos.Single().FileHandler.SetFeatureData(saved, true, true);
			Assert.True(loaded.IsValid);
			Assert.Equal(150, loaded.PowerLimit.Value);
		}

		[Fact]
		public void TheDevicesPowerLimitBoundsTheModelAndAForeignModelIsRefused()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.SrBridgeLoadSpecification.FeatureId);
			var model = (SrBridgeLoadSpecificationViewModel)plugin.GetViewModel(1);
			var properties = new DeviceProperties { SrbMaxPowerLimit = 200 };

			plugin.InitializeViewModel(properties, model);
			model.PowerLimit.Value = 201;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.PowerLimit.Status);
			model.PowerLimit.Value = 200;
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.PowerLimit.Status);

			Assert.Throws<InvalidCastException>(() => plugin.InitializeViewModel(properties, new SrBridgeZtvOutputModel()));
		}

		private sealed class SrBridgeZtvOutputModel : FeatureSrBridgeZtvOutput.SrBridgeZtvOutputViewModelData
		{
			public SrBridgeZtvOutputModel() : base("x", "x") { }
		}
	}
}
