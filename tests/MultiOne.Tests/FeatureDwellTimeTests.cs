using System;
using System.Linq;
using FeatureDwellTime;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The dwell time part: no file holds its script, so its plug-in's data handler keeps the settings in
	/// project files only; and the comparison rule of its view model.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureDwellTimeTests
	{
		[Fact]
		public void TheFactoryBuildsTheScreenThroughThePluginAndTheSettingsLoadBackFromAProjectFile()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.DwellTime, 1);
			FeatureScreenTests.ShowScreen<ZentevikDwellTimeControl>(FeatureSet.DwellTime, infos, model => ((DwellTimeViewModel)model).Active.Value = true, (model, control) =>
			{
				Assert.True(control.ActiveValue);
				Assert.False(control.EnabledValue);
			});

			IFileDataHandler handler = infos.Single().FileHandler;
			infos.Single().ViewModel.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			((DwellTimeViewModel)infos.Single().ViewModel).Active.Value = false;
			var loaded = (DwellTimeViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.True(loaded.Active.Value);
			Assert.False(loaded.Enabled.Value);
		}

		[Fact]
		public void ADeviceModelDiffersWhenActiveDiffersAndAModelOfAnotherFeatureIsRefused()
		{
			var model = new DwellTimeViewModel("DwellTime", "Dwell time");
			var fromDevice = (DwellTimeViewModelData)model.Clone();
			Assert.True(model.EqualsViewModelFromDevice(fromDevice, true, true));

			fromDevice.Active.Value = true;
			Assert.False(model.EqualsViewModelFromDevice(fromDevice, true, true));

			FeatureViewModel other = new FeatureFieldTaskTuning.FieldTaskTuningViewModel("FieldTaskTuning", "Field task tuning");
			Assert.Throws<ArgumentException>(() => model.EqualsViewModelFromDevice(other, true, true));
		}
	}
}
