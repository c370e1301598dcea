using System;
using System.Linq;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The dual channel Dynadimmer part's validation rule only: its script takes every bank, offset and mask from the
	/// undecoded NumberSource table (each entry stands as its own number), so it cannot reach a real bank, and only
	/// the view model's rules are tested.
	/// </summary>
	public class FeatureDynadimmerDualChannelTests
	{
		[Fact]
		public void AnEmptyFirstScheduleAndMoreScenesThanTheDriverHoldsAreFlaggedWithTheirOwnMessages()
		{
			var model = (DynadimmerDualChannelViewModelData)new FeatureDynadimmerDualChannel.FeatureDynadimmerDualChannel().GetViewModel(1, null, null);

			model.NumberOfScenes = model.MaxNumberOfScenes;
			model.Validate();
			// The resource texts of the part are their own names.
			Assert.Equal(ParameterStatus.Invalid, model.Schedule.Status);
			Assert.Equal("LocalizedText16", model.Schedule.StatusMessage);
			Assert.NotEqual(ParameterStatus.Invalid, model.ScheduleTwo.Status);

			model.NumberOfScenes = model.MaxNumberOfScenes + 1;
			model.Validate();
			Assert.Equal("LocalizedText12", model.Schedule.StatusMessage);
			Assert.Equal(ParameterStatus.Invalid, model.ScheduleTwo.Status);
			Assert.Equal("LocalizedText12", model.ScheduleTwo.StatusMessage);
		}

		[Fact]
		public void AStepInTheNightGapNearerItsEndIsMovedToItsEndOnTheNextDayAndSortsAfterTheStart()
		{
			var model = (DynadimmerDualChannelViewModelData)new FeatureDynadimmerDualChannel.FeatureDynadimmerDualChannel().GetViewModel(1, null, null);
			model.FillStartOfGraph = true;
			// Not time based: the night runs from 15:00 to 10:00, and 06:00 to 15:00 is the gap.
			foreach (var schedule in new[] { model.Schedule, model.ScheduleTwo })
			{
				schedule.Parameters.Add(Scene(15));
				schedule.Parameters.Add(Scene(8));
			}
			model.NumberOfScenes = 2;

			model.ValidateAndCorrect();

			var sixNextDay = new DateTime(2017, 1, 2, 6, 0, 0);
			Assert.Equal(sixNextDay, model.Schedule.Parameters.Last().Time.Value);
			Assert.Equal(sixNextDay, model.ScheduleTwo.Parameters.Last().Time.Value);
			Assert.NotEqual("LocalizedText14", model.Schedule.Parameters.Last().Time.StatusMessage);
		}

		[Fact]
		public void AClonedModelKeepsTheFadeTimeSettingsSoItEqualsItsSourceAndItsNewScenesTakeTheExtendedFade()
		{
			var plugin = new FeatureDynadimmerDualChannel.FeatureDynadimmerDualChannel();
			var model = (DynadimmerDualChannelViewModelData)plugin.GetViewModel(1, null, null);
			plugin.InitializeViewModel(null, model);
			model.HasExtendedFadeTime = DynadimExtendedFadeTime.EXTENDED_FADE_TIME_EXTENDED;

			var clone = (DynadimmerDualChannelViewModelData)model.Clone();
			clone.AddScene();

			Assert.True(clone.ExtendedEquals(model));
			Assert.Equal((int)DynadimFadeTimeEx.MAX_FADE_TIME_EX, clone.Schedule.Parameters.Last().FadeTime.Max);
		}

		private static DynadimmerDualChannelScene Scene(int hour)
		{
			var scene = new DynadimmerDualChannelScene();
			scene.Time.Value = new DateTime(2017, 1, 1, hour, 0, 0);
			scene.DimLevel.Value = 50;
			return scene;
		}
	}
}
