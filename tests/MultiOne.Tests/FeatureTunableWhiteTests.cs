using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureTunableWhite;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The tunable white part's settings-file rule and its model's copy, through its plug-in: its scripts take banks,
	/// offsets and lengths from the undecoded CodeTable, and their ids from the undecoded MessageTable
	/// (each entry stands as its own number), so they cannot reach a real bank. Version 2 is used: building
	/// the version 1 data handler, or changing a version 1 value, throws (its validator formats a resource text that is not found).
	/// </summary>
	public class FeatureTunableWhiteTests
	{
		[Fact]
		public void AFileOfTheOtherOrAnUnknownVersionIsRefusedWithAnError()
		{
			IFeaturePlugin plugin = new FeatureTunableWhite.FeatureTunableWhite();
			var model = plugin.GetViewModel(2);
			Assert.IsType<TunableWhiteWithoutDALI209ViewModel>(model);
			var handler = (IFileDataHandler)plugin.GetDataHandler(model);
			var errors = new List<string>();
			((FeatureDataHandlerBase)handler).ErrorMessage += (s, e) => errors.Add(e.Message);

			Assert.Null(handler.SetFeatureData(new FeatureData(FeatureSet.TunableWhite.FeatureId, null, 1), true, true));
			Assert.Null(handler.SetFeatureData(new FeatureData(FeatureSet.TunableWhite.FeatureId, null, 3), true, true));
			Assert.Equal(2, errors.Count);
		}

		[Fact]
		public void CopyingAModelTakesOverItsCctLanralinLimitsForTheLanralinRanges()
		{
			IFeaturePlugin plugin = new FeatureTunableWhite.FeatureTunableWhite();
			var model = (TunableWhiteWithoutDALI209ViewModel)plugin.GetViewModel(2);
			var other = (TunableWhiteWithoutDALI209ViewModel)plugin.GetViewModel(2);
			other.CctMinimumLanralin = 100;
			other.CctMaximumLanralin = 700;
			other.CctLightOutputControlOptions = 3;
			other.LightOutputOverTc.Value = 1;

			model.Copy(other);

			Assert.Equal(100, model.CoolLANRALIN.Min);
			Assert.Equal(700, model.CoolLANRALIN.Max);
		}

		[Fact]
		public void CoordinatesDerivedFromAColorTemperatureGiveThatTemperatureBack()
		{
			IFeaturePlugin plugin = new FeatureTunableWhite.FeatureTunableWhite();
			var model = (TunableWhiteWithoutDALI209ViewModel)plugin.GetViewModel(2);
			model.TcPhysicalCoolest.Value = 3300;
			model.TcPhysicalWarmest.Value = 2300;
			model.ConfigurationMethod.Value = 1;
			model.ConfigurationMethod.Value = 0;

			Assert.Equal((ushort)System.Math.Round(TunableWhiteUtility.ApproximateX(3300) * 10000), model.CoolX.Value);
			model.CoolY.Value++;
			Assert.InRange(model.TcPhysicalCoolest.Value, 3200, 3400);
		}
	}
}
