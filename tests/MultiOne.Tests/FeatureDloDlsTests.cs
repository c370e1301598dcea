using System.Collections.Generic;
using FeatureDloDls;
using FeaturesHandler;
using LordeMex.Features;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The DLO/DLS part (built as FeatureDloDls): its plug-in has no script (DloDlsScript is abstract and
	/// no file gives its bank), so its values go to and from project files.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureDloDlsTests
	{
		[Fact]
		public void DloDlsScreenShowsItsOverrideAndTheOverrideRoundTripsAProjectFile()
		{
			List<IFeatureInfo> infos = FeatureScreenTests.BuildFeatureInfos(FeatureSet.DloDls, 1);
			FeatureScreenTests.ShowScreen<ZentevikDloDlsControl>(FeatureSet.DloDls, infos, model =>
			{
				((DloDlsViewModel)model).Override.Value = true;
				model.Validate();
			}, (model, control) => Assert.True(control.Override));

			Assert.True(((DloDlsViewModelData)FeatureComBoxTests.SavedAndLoaded(infos[0])).Override.Value);
		}
	}
}
