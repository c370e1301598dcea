using System;
using System.Reflection;
using FeatureDynadimmerDualChannel;
using LordeMex;
using LordeMex.Features;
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

		[Fact]
		public void DualChannelDynadimmerScreenShowsBothSchedulesAndWritesAnEditedSceneBack()
		{
			FeatureScreenTests.ShowScreen<ZentevikDynadimmerDualChannelControl>(FeatureSet.DynadimmerDualChannel, 1, model =>
			{
				var dualChannel = (DynadimmerDualChannelViewModel)model;
				dualChannel.NewSchedule();
				dualChannel.NewScheduleTwo();
				dualChannel.AddSceneTwo();
			}, (model, control) =>
			{
				var viewModel = (DynadimmerDualChannelViewModel)model;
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
