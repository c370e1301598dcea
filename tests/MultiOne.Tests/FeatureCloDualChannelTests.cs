using System.Collections.Generic;
using System.Linq;
using FeatureClo;
using FeatureCloDualChannel;
using FeatureGenerics.DataHandler;
using FeaturesHandler;
using LordeMex;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The CLO dual channel part through its plug-in as FeaturePluginLoader loads it, and its schedule correction
	/// (ScheduleValidator.NormalizeSchedules, through the view model's ValidateAndCorrect): its scripts take every
	/// bank, offset and length from the undecoded ConstantLookup table (each entry stands as its own number), so they
	/// cannot reach a real bank; its values go to and from the project file.
	/// Its ordering check (CheckLocalScenes) is not reachable either: it runs only on a valid channel, and a CLOScene
	/// is never valid here (CLOScene.IsValid starts from FeatureClo's undecoded ConfigurationValues.mx(0), which stands
	/// as 0). The scenes are built with their own step (1), hours and level limits.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureCloDualChannelTests
	{
		[Fact]
		public void TheScreenShowsTheModelThePluginBuiltEnabledAndTheEnabledFlagSavedLoadsBack()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.CloDualChannel, 1);
			FeatureScreenTests.ShowScreen<ZentevikCloDualChannelControl>(FeatureSet.CloDualChannel, infos, model => model.FeatureEnabled = true,
				(model, control) => Assert.True(control.IsEnabled));

			IFileDataHandler handler = infos[0].FileHandler;
			infos[0].ViewModel.Validate();
			FeatureData saved = handler.GetFeatureData(true);
			infos[0].ViewModel.FeatureEnabled = false;
			Assert.True(handler.SetFeatureData(saved, true, true).FeatureEnabled);
		}

		[Fact]
		public void AVersionZeroFileLoadedIntoAVersionOneModelIsConvertedToVersionOne()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.CloDualChannel, 1);
			infos[0].ViewModel.Validate();
			FeatureData saved = infos[0].FileHandler.GetFeatureData(true);
			saved.FeatureVersion = 0;

			Assert.NotNull(infos[0].FileHandler.SetFeatureData(saved, true, true));
			Assert.Equal(1, saved.FeatureVersion);
		}

		[Fact]
		public void TheSchedulesStayLockedWhenTheModelSwitchesTheFeatureOffWithoutTheRightToConfigure()
		{
			FeatureScreenTests.ShowScreen<ZentevikCloDualChannelControl>(FeatureSet.CloDualChannel, 1, model => model.FeatureEnabled = true, (model, control) =>
			{
				// The stand-in licence grants no right, so nothing can be configured.
				Assert.False(control.ConfiguringAllowed);
				model.FeatureEnabled = false;
				Assert.False(FeatureScreenTests.Widget<ZentevikDataGridView>(control, "zentevikDataGridView1").Enabled);
			});
		}

		private static CLOScene Scene(int hours, int level)
		{
			var scene = new CLOScene(1, 100000, 100);
			scene.WorkingHours.Value = hours;
			scene.DimLevel.Value = level;
			return scene;
		}

		[Fact]
		public void CorrectionStartsEachChannelAtZeroHoursAndRaisesAStepThatGoesBackInHours()
		{
			var model = new CloDualChannelViewModelData(FeatureSet.CloDualChannel.FeatureId, FeatureSet.CloDualChannel.ShortName);
			model.ChannelOneSchedule.Parameters.Add(Scene(10, 80));
			model.ChannelOneSchedule.Parameters.Add(Scene(4000, 60));
			model.ChannelOneSchedule.Parameters.Add(Scene(2000, 40));
			model.ChannelTwoSchedule.Parameters.Add(Scene(500, 70));
			model.ChannelTwoSchedule.Parameters.Add(Scene(3000, 50));

			model.ValidateAndCorrect();

			Assert.Equal(new[] { 0, 4000, 4000 }, model.ChannelOneSchedule.Parameters.Select(s => s.WorkingHours.Value).ToArray());
			Assert.Equal(new[] { 0, 3000 }, model.ChannelTwoSchedule.Parameters.Select(s => s.WorkingHours.Value).ToArray());
			Assert.Equal(new[] { 70, 50 }, model.ChannelTwoSchedule.Parameters.Select(s => s.DimLevel.Value).ToArray());
		}
	}
}
