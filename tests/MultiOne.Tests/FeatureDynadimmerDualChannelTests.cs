using FeatureDynadimmerDualChannel;
using FeatureGenerics.ViewModel;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The dual channel Dynadimmer part's validation rule only: its script takes every bank, offset and mask from the
	/// undecoded NumberSource table (each entry stands as its own number), so it cannot reach a real bank; and no scene
	/// can be built (DynadimmerDualChannelScene's constructors never create its parameter set), so only the schedule
	/// rules that need no scene are tested.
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
	}
}
