using System.Linq;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeZtvOutput;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The SR bridge ZTV output part: no file holds its script, so its plug-in's data handler keeps the
	/// curve selection and the user-specified curve in project files only; and its validation rule.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureSrBridgeZtvOutputTests
	{
		[Fact]
		public void TheFactoryBuildsTheScreenThroughThePluginAndTheCurveLoadsBackFromAProjectFile()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.SrBridgeZtvOutput, 1);
			FeatureScreenTests.ShowScreen<ZentevikSrBridgeZtvOutputControl>(FeatureSet.SrBridgeZtvOutput, infos, model =>
			{
				var ztv = (SrBridgeZtvOutputViewModel)model;
				ztv.ZtvCurveSelection.Value = 255;
				ztv.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value = 50;
				ztv.UserSpecifiedCurves.Parameters[1].DimLevel.Value = 20;
			}, (model, control) => Assert.Equal(255, control.ZtvCurveSelection));

			var output = (SrBridgeZtvOutputViewModel)infos.Single().ViewModel;
			output.Validate();
			FeatureData saved = infos.Single().FileHandler.GetFeatureData(true);
			output.ZtvCurveSelection.Value = 0;
			output.UserSpecifiedCurves.Parameters[1].DimLevel.Value = 0;
			var loaded = (SrBridgeZtvOutputViewModelData)infos.Single().FileHandler.SetFeatureData(saved, true, true);
			Assert.True(loaded.IsValid);
			Assert.Equal(255, loaded.ZtvCurveSelection.Value);
			Assert.Equal(new byte[] { 50, 20 }, new[] { loaded.UserSpecifiedCurves.Parameters[1].OutputVoltage.Value, loaded.UserSpecifiedCurves.Parameters[1].DimLevel.Value });
		}

		[Fact]
		public void ACurveSelectionWithinRangeButNoKnownCurveIsInvalid()
		{
			var model = new SrBridgeZtvOutputViewModelData(FeatureSet.SrBridgeZtvOutput.FeatureId, FeatureSet.SrBridgeZtvOutput.ShortName);
			model.ZtvCurveSelection.Value = 255;
			model.Validate();
			Assert.Equal(ParameterStatus.Valid, model.ZtvCurveSelection.Status);

			model.ZtvCurveSelection.Value = 7;
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.ZtvCurveSelection.Status);
			Assert.Equal("ZTV curve selection", model.ZtvCurveSelection.StatusMessage);
		}
	}
}
