using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The ActiLume and task tuning screens: each view is built with the constructor
	/// MultiOneFeatureInfo calls (the views are internal to the program, so by reflection), over
	/// its feature's view model, and shown in a form. A view-model value shows in the LordeMex
	/// control the view hosts, and a change made in that control reaches the view model. The mode, scene
	/// and wireless mode screens are built as the features form builds them (FeatureScreenTests.ShowScreen),
	/// over the info FeaturesHandler's ActiLume builders make through the plug-in FeaturePluginLoader found.
	/// </summary>
	[Collection(nameof(Screens))]
	public class ActiLumeScreenTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static Control View(string name, params object[] arguments)
		{
			var type = typeof(MultiOne.PreferencesManager).Assembly.GetType("MultiOne.Features.View." + name);
			return (Control)Activator.CreateInstance(type, Members, null, arguments, null);
		}

		private static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Members).GetValue(target);
		}

		[Fact]
		public void ActiLumeGeneralViewShowsItsViewModelInZentevikActiLumeGeneralControlAndWritesEditsBack()
		{
			var viewModel = new ActiLumeGeneralViewModel("ActiLumeGeneral", "ActiLume general", true);
			viewModel.Configuration.Value = 4;
			viewModel.IrChannel.Value = 5;
			viewModel.WalkTest.Value = true;

			LordeMexControlTests.ShowInForm(() => View("ActiLumeGeneralView", viewModel, new PrivilegesAdapter()), view =>
			{
				var control = Field<ZentevikActiLumeGeneralControl>(view, "_control");
				Assert.Same(view, control.Parent);
				// Keys 4 and 5 are the third and fourth entries of their tables.
				Assert.Equal("17x + 40x", Field<ZentevikComboBox>(control, "cboConfiguration").Text);
				Assert.Equal(4, control.IrChannel);
				Assert.True(control.WalkTest);
				// The licence stand-in is not activated, so configuring is not allowed.
				Assert.False(control.ConfiguringAllowed);

				Field<ZentevikComboBox>(control, "cboConfiguration").SelectedIndex = 1;
				Field<ZentevikCheckBox>(control, "chkWalkTest").Checked = false;

				Assert.Equal(2, viewModel.Configuration.Value);
				Assert.False(viewModel.WalkTest.Value);
			});
		}

		[Fact]
		public void ActiLumeSceneViewShowsItsGroupsInZentevikActiLumeSceneControlAndWritesEditsBack()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeGroup", FeatureSet.ActiLumeScene, true, new FeatureSettings(FeatureSet.ActiLumeScene.FeatureId, 1, 1));
			FeatureScreenTests.ShowScreen<ZentevikActiLumeSceneControl>(FeatureSet.ActiLumeScene, infos, model =>
			{
				var group2 = ((ActiLumeSceneViewModel)model).GroupData.Parameters.ToList()[1];
				group2.DimLevel.Value = 40;
				group2.EnableDaylight.Value = true;
			}, (model, control) =>
			{
				var groups = ((ActiLumeSceneViewModel)model).GroupData.Parameters.ToList();
				Assert.Equal(40, control.Group2DimLevel);
				Assert.True(control.Group2EnableDaylight);
				Assert.False(control.Enabled);

				Field<ZentevikCheckBox>(control, "chkGroup3EnableDaylight").Checked = true;

				Assert.True(groups[2].EnableDaylight.Value);
				Assert.Equal(40, groups[1].DimLevel.Value);
			});
		}

		[Fact]
		public void ActiLumeWiredSceneViewShowsItsGroupsInZentevikActiLumeWiredSceneControlAndWritesEditsBack()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeWiredGroup", FeatureSet.ActiLumeWiredScene, true,
				new FeatureSettings(FeatureSet.ActiLumeWiredScene.FeatureId, 1, 1));

			// Not shown: under Mono a shown ZentevikComboBox of this screen keeps repainting, and
			// DoEvents does not return.
			FeatureScreenTests.ShowScreen<ZentevikActiLumeWiredSceneControl>(FeatureSet.ActiLumeWiredScene, infos, model =>
			{
				var groups = ((ActiLumeWiredSceneViewModel)model).GroupData.Parameters;
				groups[0].DimBehavior.Value = 4;
				groups[0].DimLevel.Value = 12;
			}, (model, control) =>
			{
				var groups = ((ActiLumeWiredSceneViewModel)model).GroupData.Parameters;
				Assert.Equal(4, control.Group1DimBehavior);
				Assert.Equal("12", Field<ZentevikTextBox>(control, "tbGroup1DimLevel").Text);
				Assert.False(control.ConfiguringAllowed);

				Field<ZentevikComboBox>(control, "cboGroup2DimBehavior").SelectedIndex = 1;

				Assert.Equal(2, groups[1].DimBehavior.Value);
				Assert.Equal(12, groups[0].DimLevel.Value);
			}, false);
		}

		[Fact]
		public void ActiLumeWiredGeneralViewShowsItsViewModelInZentevikActiLumeWiredGeneralControlAndWritesEditsBack()
		{
			var viewModel = new ActiLumeWiredGeneralViewModel("ActiLumeWiredGeneral", "ActiLume wired general", new List<int> { 1, 2, 3 });
			viewModel.Configuration.Value = 4;
			viewModel.IrChannel.Value = 8;
			viewModel.LocalPresenceSensing.Value = true;

			LordeMexControlTests.ShowInForm(() => View("ActiLumeWiredGeneralView", viewModel, new PrivilegesAdapter()), view =>
			{
				var control = Field<ZentevikActiLumeWiredGeneralControl>(view, "_control");
				Assert.Same(view, control.Parent);
				Assert.Equal("General_ConfigurationNightLighting", Field<ZentevikComboBox>(control, "cboConfiguration").Text);
				// Key 8 is the fifth IR channel entry.
				Assert.Equal(4, control.IrChannel);
				Assert.True(control.LocalPresenceSensing);
				Assert.False(Field<TableLayoutPanel>(control, "tlpMain").Enabled);

				Field<ZentevikComboBox>(control, "cboIrChannel").SelectedIndex = 1;
				Field<ZentevikCheckBox>(control, "chkLocalPresenceSensing").Checked = false;

				Assert.Equal(2, viewModel.IrChannel.Value);
				Assert.False(viewModel.LocalPresenceSensing.Value);
				Assert.Equal(4, viewModel.Configuration.Value);
			}, false);
		}

		[Fact]
		public void ActiLumeWiredModeViewShowsItsViewModelInZentevikActiLumeWiredModeControlAndWritesEditsBack()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeWiredGroup", FeatureSet.ActiLumeWiredMode, true,
				new FeatureSettings(FeatureSet.ActiLumeWiredMode.FeatureId, 1, 2));

			FeatureScreenTests.ShowScreen<ZentevikActiLumeWiredModeControl>(FeatureSet.ActiLumeWiredMode, infos, model =>
			{
				var wiredMode = (ActiLumeWiredModeViewModel)model;
				wiredMode.HoldTimer.Value = 7;
				wiredMode.GroupData.Parameters[0].OccupancyMode.Value = 4;
				wiredMode.GroupData.Parameters[1].DaylightRegulation.Value = true;
			}, (model, control) =>
			{
				var wiredMode = (ActiLumeWiredModeViewModel)model;
				var groups = wiredMode.GroupData.Parameters;
				Assert.Equal(2, wiredMode.Mode);
				Assert.Equal("7", Field<ZentevikTextBox>(control, "tbHoldTime").Text);
				Assert.Equal("General_OccupancyAuto", Field<ZentevikComboBox>(control, "cboGroup1OccupancyMode").Text);
				Assert.True(control.Group2DaylightRegulation);
				Assert.False(control.ConfiguringAllowed);

				Field<ZentevikComboBox>(control, "cboGroup2OccupancyMode").SelectedIndex = 1;
				Field<ZentevikCheckBox>(control, "chkGroup3DaylightSwitching").Checked = true;

				Assert.Equal(2, groups[1].OccupancyMode.Value);
				Assert.True(groups[2].DaylightSwitching.Value);
				Assert.Equal(7, wiredMode.HoldTimer.Value);
			}, false, new List<string> { "2" });
		}

		[Fact]
		public void ACutoffAboveAByteTypedOnTheWiredModeScreenLeavesTheCutoffAsItWas()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeWiredGroup", FeatureSet.ActiLumeWiredMode, true,
				new FeatureSettings(FeatureSet.ActiLumeWiredMode.FeatureId, 1, 2));

			FeatureScreenTests.ShowScreen<ZentevikActiLumeWiredModeControl>(FeatureSet.ActiLumeWiredMode, infos, model =>
				((ActiLumeWiredModeViewModel)model).DaylightRegulationCutoff.Value = 20, (model, control) =>
			{
				Field<ZentevikTextBox>(control, "tbDaylightRegulationCutoff").Text = "300";
				control.ValidateChildren();

				Assert.Equal(20, ((ActiLumeWiredModeViewModel)model).DaylightRegulationCutoff.Value);
			}, false, new List<string> { "2" });
		}

		/// <summary>
		/// The GarraNix general view holds a table of LordeMex widgets, one row per setting (region,
		/// mode, setpoint, IR channel, burn-in, setpoint correction, occupancy override).
		/// </summary>
		[Fact]
		public void ActiLumeGarraNixeneralViewShowsItsViewModelInItsWidgetsAndWritesEditsBack()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeGarraNixroup", FeatureSet.ActiLumeGarraNixeneral, true,
				new FeatureSettings(FeatureSet.ActiLumeGarraNixeneral.FeatureId, 1), new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 1),
				new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 3));

			FeatureScreenTests.ShowScreen<TableLayoutPanel>(FeatureSet.ActiLumeGarraNixeneral, infos, model =>
			{
				((ActiLumeGarraNixeneralViewModel)model).Mode.Value = 3;
				((ActiLumeGarraNixeneralViewModel)model).BurnIn.Value = true;
			}, (model, table) =>
			{
				var garraNix = (ActiLumeGarraNixeneralViewModel)model;
				Assert.Equal(new[] { 1, 3 }, garraNix.AvailableModes);
				var mode = (ZentevikNumericUpDown)table.GetControlFromPosition(1, 1);
				var burnIn = (ZentevikCheckBox)table.GetControlFromPosition(1, 4);
				Assert.Equal(3m, mode.Value);
				Assert.True(burnIn.Checked);
				Assert.False(mode.Enabled);

				mode.Value = 1;
				burnIn.Checked = false;

				Assert.Equal(1, garraNix.Mode.Value);
				Assert.False(garraNix.BurnIn.Value);
			});
		}

		[Fact]
		public void ActiLumeModeViewShowsItsViewModelInZentevikActiLumeModeControlAndWritesEditsBack()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeGroup", FeatureSet.ActiLumeMode, true, new FeatureSettings(FeatureSet.ActiLumeMode.FeatureId, 1, 2));
			FeatureScreenTests.ShowScreen<ZentevikActiLumeModeControl>(FeatureSet.ActiLumeMode, infos, model =>
			{
				var mode = (ActiLumeModeViewModel)model;
				mode.HoldTimer.Value = 5;
				mode.GroupData.Parameters.ToList()[2].DaylightOverride.Value = true;
			}, (model, control) =>
			{
				var viewModel = (ActiLumeModeViewModel)model;
				var groups = viewModel.GroupData.Parameters.ToList();
				Assert.Equal(5, control.HoldTimer);
				Assert.True(control.Group3DaylightOverride);
				Assert.False(control.ConfiguringAllowed);

				// Key 4 is the third prolong timer entry.
				Field<ZentevikComboBox>(control, "cboProlongTimer").SelectedIndex = 2;
				Field<ZentevikCheckBox>(control, "chkGroup2DaylightSwitching").Checked = true;

				Assert.Equal(4, viewModel.ProlongTimer.Value);
				Assert.True(groups[1].DaylightSwitching.Value);
				Assert.Equal(5, viewModel.HoldTimer.Value);
				Assert.True(groups[2].DaylightOverride.Value);
			}, false);

			// The mode's script banks stand behind the hidden ConstantTable: its values go to and from project files.
			FeatureData saved = infos.Single().FileHandler.GetFeatureData(true);
			var loaded = (ActiLumeModeViewModelData)FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeGroup", FeatureSet.ActiLumeMode, true, new FeatureSettings(FeatureSet.ActiLumeMode.FeatureId, 1, 2))
				.Single().FileHandler.SetFeatureData(saved, true, true);
			Assert.Equal(new[] { 5, 4 }, new[] { loaded.HoldTimer.Value, loaded.ProlongTimer.Value });
			Assert.True(loaded.GroupData.Parameters.ToList()[1].DaylightSwitching.Value);
		}

		[Fact]
		public void ActiLumeWirelessModeViewShowsItsViewModelInZentevikActiLumeWirelessModeControlAndWritesEditsBack()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeGarraNixroup", FeatureSet.ActiLumeWirelessMode, true, new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 5));
			// Not shown: under Mono a shown ZentevikComboBox of this screen keeps repainting.
			FeatureScreenTests.ShowScreen<ZentevikActiLumeWirelessModeControl>(FeatureSet.ActiLumeWirelessMode, infos, model =>
			{
				var mode = (ActiLumeWirelessModeViewModel)model;
				mode.HoldTimer.Value = 12;
				mode.CalibratedSetpoint.Value = 17;
				mode.GroupData.Parameters[0].OccupancyMode.Value = 4;
			}, (model, control) =>
			{
				var mode = (ActiLumeWirelessModeViewModel)model;
				Assert.Equal(new[] { 12, 17, 4 }, new[] { control.HoldTimer, control.CalibratedSetpoint, control.Group1OccupancyMode });
				Assert.Equal("12", Field<ZentevikTextBox>(control, "tbHoldTime").Text);
				Assert.False(control.ConfiguringAllowed);

				// The light status and occupancy boxes select by key: 2 is the second entry of each.
				Field<ZentevikComboBox>(control, "cboGroup1OccupancyMode").SelectedIndex = 1;
				Field<ZentevikComboBox>(control, "cboLightStatus").SelectedIndex = 1;

				Assert.Equal(new[] { 2, 2, 12, 17 }, new[] { mode.GroupData.Parameters[0].OccupancyMode.Value, mode.LightStatus.Value, mode.HoldTimer.Value, mode.CalibratedSetpoint.Value });
			}, false);
		}

		[Fact]
		public void AClearedHoldTimeOnTheWirelessModeScreenTakesBackItsValueWhenValidated()
		{
			var infos = FeatureActiLumeGarraNixWiredTests.ActiLumeInfos("BuildFeaturesForActiLumeGarraNixroup", FeatureSet.ActiLumeWirelessMode, true, new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, 1, 5));
			FeatureScreenTests.ShowScreen<ZentevikActiLumeWirelessModeControl>(FeatureSet.ActiLumeWirelessMode, infos, model =>
				((ActiLumeWirelessModeViewModel)model).HoldTimer.Value = 12, (model, control) =>
			{
				var holdTime = Field<ZentevikTextBox>(control, "tbHoldTime");
				holdTime.Text = string.Empty;
				control.ValidateChildren();

				Assert.Equal("12", holdTime.Text);
				Assert.Equal(12, ((ActiLumeWirelessModeViewModel)model).HoldTimer.Value);
			}, false);
		}
	}
}
