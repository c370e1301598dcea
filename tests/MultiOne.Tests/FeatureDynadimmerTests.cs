using System;
using FeatureDynadimmer;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Dynadimmer part's schedule rule only (ScheduleValidator, through the view model's data class): its scripts
	/// (DynadimFeature, DynadimmerLedFeature) and its plug-in class are not in the build, so no bank can be read. The
	/// whole model is never valid here: MidnightOffset takes its limits from the undecoded ChangeFlags table (84..85,
	/// value 0), so only the schedule is asserted.
	/// </summary>
	public class FeatureDynadimmerTests
	{
		private static DynadimScene Scene(int hour, int level)
		{
			var scene = new DynadimScene();
			// A time of day on the date the scene's own limits use.
			scene.Time.Value = scene.Time.Min.AddHours(hour);
			scene.DimLevel.Value = level;
			scene.FadeTime.Value = 0;
			return scene;
		}

		[Fact]
		public void AScheduleThatGoesBackInTimeIsInvalidAtTheEarlierScene()
		{
			var model = new DynadimmerViewModelData(FeatureSet.Dynadim.FeatureId, FeatureSet.Dynadim.ShortName);
			model.Schedule.Parameters.Add(Scene(15, 100));
			model.Schedule.Parameters.Add(Scene(18, 70));
			model.Validate();
			Assert.True(model.Schedule.IsValid);

			model.Schedule.Parameters.Add(Scene(17, 50));
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.Schedule.Parameters[2].Time.Status);
			Assert.False(string.IsNullOrEmpty(model.Schedule.Parameters[2].Time.StatusMessage));
			Assert.Equal(ParameterStatus.Valid, model.Schedule.Parameters[1].Time.Status);
			Assert.False(model.Schedule.IsValid);
		}

		[Fact]
		public void ScenesAddedByTheModelAreValidAndAStepBackInTimeIsNot()
		{
			var model = new DynadimmerViewModelData(FeatureSet.Dynadim.FeatureId, FeatureSet.Dynadim.ShortName);
			model.TimeBased.Value = true;
			model.NewSchedule();
			model.AddScene();
			model.AddScene();
			model.Validate();
			Assert.Equal(3, model.Schedule.Parameters.Count);
			Assert.True(model.Schedule.IsValid);

			model.AddScene();
			model.Schedule.Parameters[3].Time.Value = model.Schedule.Parameters[2].Time.Value.AddHours(-1);
			model.Validate();
			Assert.Equal(ParameterStatus.Invalid, model.Schedule.Parameters[3].Time.Status);
			Assert.False(model.Schedule.IsValid);
		}
	}
}
