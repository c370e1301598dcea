using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using FeaturesHandler.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using LordeMex;
using LordeMex.Features;
using MultiOne.Forms;
using PrivilegesWrapper;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Dynadimmer screens as MultiOneFeatureInfo builds them over their feature's view model. The single
	/// Dynadimmer and the NTC screens cannot be made here: the
	/// Dynadimmer table's layout takes its text alignment from an undecoded NumericConstants entry (5 is no
	/// ContentAlignment), and the NtcOnLedSet view model names its Strings resource by an undecoded
	/// ResourceLookup entry ("27285.resources" is in no assembly).
	/// </summary>
	[Collection(nameof(Screens))]
	public class DynadimmerScreenTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// The page's view that MultiOneFeatureInfo creates for the feature over the infos the factory built,
		/// under the program's licence (the stand-in grants no right).
		/// </summary>
		private static Control CreateView(IFeatures feature, List<IFeatureInfo> infos)
		{
			var handler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(infos, infos);
			var info = new MultiOneFeatureInfo(feature.FeatureId, handler, DockStyle.Fill, feature.ShortName, feature.LongName);
			typeof(MultiOneFeatureInfo).GetMethod("CreateFeaturePage", Members).Invoke(info, null);
			typeof(MultiOneFeatureInfo).GetMethod("CreateFeatureView", Members).Invoke(info, new object[] { new PrivilegesAdapter() });
			var view = info.FeaturePage.Control;
			view.Size = new System.Drawing.Size(700, 900);
			return view;
		}

		private static T Find<T>(Control parent) where T : Control =>
			parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);

		[Fact]
		public void DualChannelDynadimmerScreenShowsBothSchedulesAndWritesAnEditedSceneBack()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.DynadimmerDualChannel, 1);
			var viewModel = (DynadimmerDualChannelViewModel)infos.Single().ViewModel;
			viewModel.NewSchedule();
			viewModel.NewScheduleTwo();
			viewModel.AddSceneTwo();

			LordeMexControlTests.ShowInForm(() => CreateView(FeatureSet.DynadimmerDualChannel, infos), view =>
			{
				var control = Find<ZentevikDynadimmerDualChannelControl>(view);
				Assert.Equal(50, control.DynadimmerSchedule.Rows[0][ZentevikDynadimmerTableControl.SCENE_DIM_LEVEL]);
				Assert.Equal(2, control.DynadimmerScheduleTwo.Rows.Count);
				// The stand-in licence grants no right, so nothing can be edited.
				Assert.False(control.ConfiguringAllowed);

				var grid = (ZentevikDataGridView)typeof(ZentevikDynadimmerDualChannelControl).GetField("zentevikDataGridView2Channel2", Members).GetValue(control);
				grid[ZentevikDynadimmerTableControl.SCENE_DIM_LEVEL, 0].Value = 30;
				Assert.Equal(30, viewModel.ScheduleTwo.Parameters[0].DimLevel.Value);
				Assert.Equal(9, viewModel.ScheduleTwo.Parameters[0].Time.Value.Hour);
				Assert.Equal(50, viewModel.Schedule.Parameters[0].DimLevel.Value);

				control.MidnightLine = viewModel.MidnightOffset.Min;
				Assert.Equal(viewModel.MidnightOffset.Min, viewModel.MidnightOffset.Value);
			});
		}

		[Fact]
		public void NtcOnLedSetControlShowsItsValuesAndReportsTheOneValueASliderChanged()
		{
			LordeMexControlTests.ShowInForm(() => new ZentevikNtcOnLedSetControl(), control =>
			{
				control.SuspendEvents();
				control.MaxOhm = 135;
				control.MinOhm = 20;
				control.MaxDimLevel = 100;
				control.MinDimLevel = 10;
				control.MinValuesDelta = 5;
				control.Values = new FenraraValues(100, 40, 0, 60);
				control.ResumeEvents();

				var flags = BindingFlags.Instance | BindingFlags.NonPublic;
				var startDim = (ZentevikSlider)typeof(ZentevikNtcOnLedSetControl).GetField("sliderStartDim", flags).GetValue(control);
				var dimLevel = (ZentevikSlider)typeof(ZentevikNtcOnLedSetControl).GetField("sliderDimLevel", flags).GetValue(control);
				Assert.Equal(100, startDim.Value);
				Assert.Equal(60, dimLevel.Value);

				NtcValueChangedEventArgs.NtcValueChanged? changed = null;
				control.ValuesChanged += (s, e) => changed = e.ValueChanged;
				dimLevel.Value = 70;
				Assert.Equal(NtcValueChangedEventArgs.NtcValueChanged.DimLevel, changed);
				Assert.Equal(70, control.Values.DimLevel);
				Assert.Equal(100, control.Values.StartDim);
			});
		}
	}
}
