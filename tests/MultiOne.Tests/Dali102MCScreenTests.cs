using System;
using System.Reflection;
using System.Windows.Forms;
using FeatureDali102MC;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using FeaturesHandler.MasterFeatureHandler;
using MultiOne.Forms;
using PrivilegesWrapper;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(Screens))]
	public class Dali102MCScreenTests
	{
		/// <summary>
		/// The feature's view as MultiOneFeatureInfo.CreateFeatureView builds it for Dali102MC, over a
		/// view model of the given version, with the licence stand-in's privileges.
		/// </summary>
		private static Control BuildView(Dali102MCViewModel viewModel)
		{
			var handler = new MasterFeatureHandlerBase();
			handler.AddFeatureInfo((IFeatureInfo)Activator.CreateInstance(typeof(FeatureInfo), BindingFlags.NonPublic | BindingFlags.Instance, null,
				new object[] { null, FeatureSet.Dali102MC, viewModel, viewModel.FeatureVersion, null, false, FeatureType.Custom }, null));
			var info = new MultiOneFeatureInfo(FeatureSet.Dali102MC.FeatureId, handler, DockStyle.Fill, "DALI 102 MC", "DALI 102 MC");
			typeof(MultiOneFeatureInfo).GetMethod("CreateFeatureView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(info, new object[] { new PrivilegesAdapter() });
			return info.FeaturePage.Control;
		}

		private static NumericUpDown Box(Control view, string name) => (NumericUpDown)view.Controls.Find(name, true)[0];

		[Theory]
		[InlineData(3, "nudScene12_2", "Scene12_2")]
		[InlineData(4, "nudScene5_4", "Scene5_4")]
		public void ViewShowsTheViewModelInItsControlAndTakesBackTheControlsChanges(int version, string box, string scene)
		{
			var viewModel = new Dali102MCViewModel(FeatureSet.Dali102MC.FeatureId, "DALI 102 MC", version);
			var parameter = (Parameter<byte>)typeof(Dali102MCViewModel).GetProperty(scene).GetValue(viewModel);
			parameter.Value = 42;

			LordeMexControlTests.ShowInForm(() => BuildView(viewModel), view =>
			{
				Assert.Equal(version == 3 ? "ZentevikDali102MCControl" : "ZentevikDali102MC4Control", view.Controls[0].GetType().Name);
				// The licence stand-in grants nothing, so the channel widgets are not editable.
				Assert.False(Box(view, box).Enabled);
				Assert.Equal(42, Box(view, box).Value);

				Box(view, box).Value = 77;

				Assert.Equal(77, parameter.Value);
			});
		}
	}
}
