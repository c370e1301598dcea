using FeatureCodedMainsReceiver;
using LordeMex;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(Screens))]
	public class FeatureCodedMainsReceiverTests
	{
		[Fact]
		public void ScreenShowsTheFactorysOutputWritesAChangeBackAndTheOutputSavedToAProjectFileLoadsBack()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.CodedMainsReceiver, 1);
			FeatureScreenTests.ShowScreen<ZentevikCodedMainsReceiverControl>(FeatureSet.CodedMainsReceiver, infos, model => ((CodedMainsReceiverViewModel)model).ControlOutput.Value = 3, (model, control) =>
			{
				var output = FeatureScreenTests.Widget<ZentevikNumericUpDown>(control, "nudControlOutput");
				Assert.Equal(3m, output.Value);

				output.Value = 5;
				var receiver = (CodedMainsReceiverViewModel)model;
				Assert.Equal(5, receiver.ControlOutput.Value);

				receiver.Validate();
				var saved = infos[0].FileHandler.GetFeatureData(true);
				receiver.ControlOutput.Value = 8;
				Assert.Equal(5, ((CodedMainsReceiverViewModelData)infos[0].FileHandler.SetFeatureData(saved, true, true)).ControlOutput.Value);
			});
		}
	}
}
