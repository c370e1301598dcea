using System;
using System.Collections.Generic;
using System.Reflection;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureMinDimLevel;
using FeaturesHandler;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The MinDimLevel part's own range check, on its script (PrimaryCommands, internal, so by reflection): its scripts
	/// take every bank, offset and length from the undecoded ConstantTable (each entry stands as its own number; the
	/// reads ask for 0 bytes), so they cannot reach a real bank.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureMinDimLevelTests
	{
		[Fact]
		public void ALevelOutsideZeroToHundredIsRefusedBeforeTheStoredLevelIsCleared()
		{
			var type = typeof(FeatureMinDimLevel.MinDimLevelViewModel).Assembly.GetType("PrimaryCommands", true);
			var script = (FeatureScript)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { CommunicationManager.Instance }, null);
			var flags = BindingFlags.Instance | BindingFlags.NonPublic;
			type.GetMethod("AddValueRow", flags).Invoke(script, new object[] { 20 });
			var apply = type.GetMethod("ApplyMinDimLevelValue", flags);

			foreach (int level in new[] { 101, -1 })
			{
				var e = Assert.Throws<TargetInvocationException>(() => apply.Invoke(script, new object[] { level, null }));
				Assert.IsType<ArgumentException>(e.InnerException);
			}

			var stored = script.GetData(FeatureSet.MinDimLevel.Value);
			Assert.Equal(1, stored.Rows.Count);
			Assert.Equal(20, stored.Rows[0][0]);
		}
	}

	/// <summary>
	/// The MinDimLevel page through the plug-in FeaturePluginLoader loads: its values go to and from the project file.
	/// </summary>
	[Collection(nameof(Screens))]
	public class MinDimLevelScreenTests
	{
		[Fact]
		public void TheScreenShowsTheLevelOfTheModelThePluginBuiltAndASavedLevelLoadsBack()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.MinDimLevel, 1);
			FeatureScreenTests.ShowScreen<ZentevikSingleSliderControl>(FeatureSet.MinDimLevel, infos, model => ((MinDimLevelViewModel)model).MinDimLevelValue.Value = 30,
				(model, control) => Assert.Equal(30, control.Value));

			var model = (MinDimLevelViewModel)infos[0].ViewModel;
			IFileDataHandler handler = infos[0].FileHandler;
			model.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			model.MinDimLevelValue.Value = 5;
			model.FeatureEnabled = false;
			var loaded = (MinDimLevelViewModelData)handler.SetFeatureData(saved, true, true);
			Assert.Equal(30, loaded.MinDimLevelValue.Value);
			Assert.True(loaded.FeatureEnabled);
		}
	}
}
