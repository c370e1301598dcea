using System.Linq;
using FeatureGenerics.DataHandler;
using FeatureLpt;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The LPT part: its script's bank, locations and lengths stand behind the undecoded ValueTable (each
	/// entry its own number), so no stand-in driver holds what it reads; the plug-in's data handler keeps
	/// the values in project files.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureLptTests
	{
		[Fact]
		public void TheFactoryBuildsTheScreenThroughThePluginAndTheValuesLoadBackFromAProjectFile()
		{
			var infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.Lpt, 1);
			FeatureScreenTests.ShowScreen<ZentevikLptControl>(FeatureSet.Lpt, infos, model => ((LptViewModel)model).TestResult.Value = 7,
				(model, control) => Assert.Equal("7", control.TestResult));

			var lpt = (LptViewModel)infos.Single().ViewModel;
			lpt.ExecutionState.Value = 2;
			lpt.Validate();
			FeatureData saved = infos.Single().FileHandler.GetFeatureData(true);
			lpt.ExecutionState.Value = 0;
			lpt.TestResult.Value = 0;
			var loaded = (LptViewModelData)infos.Single().FileHandler.SetFeatureData(saved, true, true);
			Assert.Equal(new byte[] { 2, 7 }, new[] { loaded.ExecutionState.Value, loaded.TestResult.Value });
		}
	}
}
