using System;
using System.Reflection;
using System.Windows.Forms;
using FeatureGenerics.Interfaces;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The Dipswitch part's validation rule only: its scripts take bank, address and byte positions
	/// from Flags.mi, a table not decoded in this tree whose entries return their own number, so no
	/// stand-in driver can hold the bank they would really read.
	/// </summary>
	[Collection(nameof(Screens))]
	public class FeatureDipswitchTests
	{
		[Fact]
		public void TheSummaryOfADeviceThatListsNoProgrammableSettingsIsBuiltWithoutRows()
		{
			// No device properties name a settings count, so the model keeps 0 settings.
			IFeaturePlugin plugin = new global::FeatureDipswitch.FeatureDipswitch();
			var model = plugin.GetViewModel(1);
			plugin.InitializeViewModel(null, model);
			Type summary = typeof(MultiOne.Forms.Summary.SummaryBase).Assembly.GetType("MultiOne.Forms.Summary.Views.DipswitchSummary", true);

			LordeMexControlTests.ShowInForm(
				() => (Control)Activator.CreateInstance(summary, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { model }, null),
				view => Assert.Equal(0, FeatureScreenTests.Widget<DataGridView>(view, "zentevikDataGridView1").Rows.Count));
		}

		[Fact]
		public void InitializingRefusesAMissingModelOrOneOfAnotherFeature()
		{
			IFeaturePlugin plugin = new global::FeatureDipswitch.FeatureDipswitch();

			Assert.Throws<ArgumentException>(() => plugin.InitializeViewModel(null, null));
			Assert.Throws<InvalidCastException>(() => plugin.InitializeViewModel(null, new global::FeatureBriretecMin.FeatureBriretecMin().GetViewModel(1)));
			plugin.InitializeViewModel(null, plugin.GetViewModel(1));
		}

		[Fact]
		public void ASceneIsInvalidWhileOneSettingIsOutsideItsLimits()
		{
			var scene = new global::FeatureDipswitch.DipswitchScene(0, 1, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);

			scene.Current_Dipswitch_Setting_5.Value = 2;
			scene.Validate();
			Assert.False(scene.IsValid);

			scene.Current_Dipswitch_Setting_5.Value = 1;
			scene.Validate();
			Assert.True(scene.IsValid);
		}

		[Fact]
		public void ClippingASceneBringsASettingBackIntoItsLimits()
		{
			var scene = new global::FeatureDipswitch.DipswitchScene(0, 1, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
			scene.Current_Dipswitch_Setting_5.Value = 2;

			scene.Clip();

			Assert.Equal(1, scene.Current_Dipswitch_Setting_5.Value);
			Assert.True(scene.IsValid);
		}

		[Fact]
		public void ACloneKeepsTheSettingCountAndEqualsItsSource()
		{
			var model = (global::FeatureDipswitch.DipswitchViewModelData)new global::FeatureDipswitch.FeatureDipswitch().GetViewModel(1);
			model.NrOfProgDipswitchSettings = 5;

			Assert.True(model.ExtendedEquals((global::FeatureDipswitch.DipswitchViewModelData)model.Clone()));
		}
	}
}
