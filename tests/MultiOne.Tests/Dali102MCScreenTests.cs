using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FeatureDali102MC;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using LordeMex;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(Screens))]
	public class Dali102MCScreenTests
	{
		private static NumericUpDown Box(Control view, string name) => (NumericUpDown)view.Controls.Find(name, true)[0];

		private static Parameter<byte> Scene(FeatureViewModel model, string scene) => (Parameter<byte>)typeof(Dali102MCViewModel).GetProperty(scene).GetValue(model);

		/// <summary>
		/// The feature's info over the view model of the plug-in FeaturePluginLoader found. The factory
		/// cannot build it: FeaturesHandler's licence feature codes (FeatureMapper, FeatureCode) hold no Dali102MC,
		/// so its ScriptDataHandler and FeatureDataHandlerFacade refuse the feature.
		/// </summary>
		private static List<IFeatureInfo> PluginInfos(FeatureViewModel model)
		{
			return new List<IFeatureInfo>
			{
				(IFeatureInfo)Activator.CreateInstance(typeof(FeatureInfo), BindingFlags.NonPublic | BindingFlags.Instance, null,
					new object[] { null, FeatureSet.Dali102MC, model, model.FeatureVersion, null, false, FeatureType.Custom }, null)
			};
		}

		/// <summary>
		/// The feature's view as MultiOneFeatureInfo.CreateFeatureView builds it for Dali102MC, over the
		/// plug-in's view model, with the licence stand-in's privileges.
		/// </summary>
		[Theory]
		[InlineData(3, "nudScene12_2", "Scene12_2", "ZentevikDali102MCControl")]
		[InlineData(4, "nudScene5_4", "Scene5_4", "ZentevikDali102MC4Control")]
		public void ViewShowsTheViewModelTakesBackTheControlsChangesAndTheChangeSavedToAProjectFileLoadsBack(int version, string box, string scene, string controlType)
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dali102MC.FeatureId);
			var viewModel = plugin.GetViewModel(version);
			var fileHandler = (IFileDataHandler)plugin.GetDataHandler(viewModel);
			FeatureScreenTests.ShowScreen<UserControl>(FeatureSet.Dali102MC, PluginInfos(viewModel), model => Scene(model, scene).Value = 42, (model, control) =>
			{
				Assert.Equal(controlType, control.GetType().Name);
				// The licence stand-in grants nothing, so the channel widgets are not editable.
				Assert.False(Box(control, box).Enabled);
				Assert.Equal(42, Box(control, box).Value);

				Box(control, box).Value = 77;

				Assert.Equal(77, Scene(model, scene).Value);

				model.Validate();
				var saved = fileHandler.GetFeatureData(true);
				Scene(model, scene).Value = 1;
				Assert.Equal(77, Scene(fileHandler.SetFeatureData(saved, true, true), scene).Value);
			});
		}

		[Fact]
		public void TheGroupsOfTheModelShowOnTheThreeChannelScreen()
		{
			var viewModel = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dali102MC.FeatureId).GetViewModel(3);
			FeatureScreenTests.ShowScreen<UserControl>(FeatureSet.Dali102MC, PluginInfos(viewModel), model =>
			{
				((Dali102MCViewModelData)model).GearGroup1 = true;
				((Dali102MCViewModelData)model).GearGroup2 = true;
			}, (model, control) =>
			{
				Assert.True(((ZentevikCheckBox)control.Controls.Find("chkGroup1", true)[0]).Checked);
				Assert.True(((ZentevikCheckBox)control.Controls.Find("chkGroup2", true)[0]).Checked);
			});
		}

		[Fact]
		public void AChannelFourSceneChangedInTheSettingsShowsOnTheFourChannelScreenOfAnyOtherVersion()
		{
			var viewModel = FeaturesHandlerTests.LoadedPlugin(FeatureSet.Dali102MC.FeatureId).GetViewModel(1);
			FeatureScreenTests.ShowScreen<UserControl>(FeatureSet.Dali102MC, PluginInfos(viewModel), model => { }, (model, control) =>
			{
				Scene(model, "Scene5_4").Value = 42;
				Assert.Equal(42, Box(control, "nudScene5_4").Value);
			});
		}
	}
}
