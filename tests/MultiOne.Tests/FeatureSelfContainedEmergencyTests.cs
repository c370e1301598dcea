using System;
using System.Reflection;
using System.Windows.Forms;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureSelfContainedEmergency;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>
	/// The self-contained emergency part's rules: its script takes bank and offsets from the undecoded
	/// ParameterCodeTable, so no stand-in driver holds what it would read; the plug-in's initializer and
	/// data handler and the view model's correction rules are tested instead.
	/// </summary>
	[Collection(nameof(DaliFeatureBus))]
	public class FeatureSelfContainedEmergencyTests
	{
		[Fact]
		public void DeviceBatteryPropertiesReachTheModelAndSavedSettingsLoadBackByNameIntoANewModel()
		{
			var plugin = FeaturesHandlerTests.LoadedPlugin(FeatureSet.SelfContainedEmergency.FeatureId);
			var model = (SelfContainedEmergencyViewModel)plugin.GetViewModel(1);
			plugin.InitializeViewModel(new DeviceProperties { SelfContainedEmergencyBatteryType = 2, SelfContainedEmergencyBatteryTypeConfigurable = true }, model);
			Assert.Equal(2, model.BatteryTypeProperty);
			Assert.True(model.BatteryTypeConfigurableProperty);
			Assert.NotNull(plugin.GetScript(FeatureSet.SelfContainedEmergency.FeatureId, CommLayer.CommunicationManager.Instance));

			model.EmRegion.Value = (byte)RegionSelection.UnitedStates;
			model.EmSelfTestMode.Value = (byte)SelfTestMode.CommandBased;
			model.EmDurationTestAcceptTime.Value = 60;
			model.EmBatteryType.Value = (byte)BatteryType.Lfp;
			FeatureData saved = ((IFileDataHandler)plugin.GetDataHandler(model)).GetFeatureData(true);
			Assert.Equal("UnitedStates", saved.ItemData[FeatureSet.SelfContainedEmergency.Values].FeatureData.Rows[0][FeatureSet.SelfContainedEmergency.EmRegion]);

			var loaded = (SelfContainedEmergencyViewModelData)((IFileDataHandler)plugin.GetDataHandler(plugin.GetViewModel(1))).SetFeatureData(saved, true, true);
			Assert.Equal((byte)RegionSelection.UnitedStates, loaded.EmRegion.Value);
			Assert.Equal((byte)SelfTestMode.CommandBased, loaded.EmSelfTestMode.Value);
			Assert.Equal(60, loaded.EmDurationTestAcceptTime.Value);
			Assert.Equal((byte)BatteryType.Lfp, loaded.EmBatteryType.Value);
		}

		[Fact]
		public void AustraliaAndAutomaticTestModeForceTheirFixedValuesOnCorrection()
		{
			var model = new SelfContainedEmergencyViewModel(FeatureSet.SelfContainedEmergency.FeatureId, "Emergency", 1);
			model.EmRegion.Value = (byte)RegionSelection.Australia;
			model.EmDurationTestAcceptTime.Value = 60;
			model.EmSelfTestMode.Value = (byte)SelfTestMode.Automatic;
			model.EmFunctionTestInterval.Value = 7;
			model.EmDurationTestInterval.Value = 52;

			model.ValidateAndCorrect();

			Assert.Equal(model.DurationTestAustraliaDefault, model.EmDurationTestAcceptTime.Value);
			Assert.Equal(90, model.EmDurationTestAcceptTime.Value);
			Assert.Equal(28, model.EmFunctionTestInterval.Value);
			Assert.Equal(24, model.EmDurationTestInterval.Value);

			model.EmRegion.Value = (byte)RegionSelection.UnitedStates;
			model.EmDurationTestAcceptTime.Value = 60;
			model.EmSelfTestMode.Value = (byte)SelfTestMode.CommandBased;
			model.EmFunctionTestInterval.Value = 7;
			model.ValidateAndCorrect();
			Assert.Equal(60, model.EmDurationTestAcceptTime.Value);
			Assert.Equal(7, model.EmFunctionTestInterval.Value);
		}

		[Fact]
		public void AnAustraliaAcceptanceTimeMismatchIsFlaggedOnValidation()
		{
			var model = new SelfContainedEmergencyViewModel(FeatureSet.SelfContainedEmergency.FeatureId, "Emergency", 1);
			model.EmRegion.Value = (byte)RegionSelection.Australia;
			model.EmDurationTestAcceptTime.Value = 60;

			model.Validate();

			Assert.Equal(ParameterStatus.UserTriggeredInvalidity, model.EmDurationTestAcceptTime.Status);
		}
	}

	/// <summary>
	/// The self-contained emergency screen, built as MultiOneFeatureInfo builds it (the view is internal to the
	/// program, so by reflection), over its view model.
	/// </summary>
	[Collection(nameof(Screens))]
	public class SelfContainedEmergencyScreenTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		[Fact]
		public void SwitchingToCommandBasedTestsShowsTheStoredIntervals()
		{
			var model = new SelfContainedEmergencyViewModel(FeatureSet.SelfContainedEmergency.FeatureId, "Emergency", 1);
			model.EmSelfTestMode.Value = (byte)SelfTestMode.Automatic;
			model.EmFunctionTestInterval.Value = 7;
			model.EmDurationTestInterval.Value = 52;
			var type = typeof(MultiOne.PreferencesManager).Assembly.GetType("MultiOne.Features.View.SelfContainedEmergencyView");

			// Not shown: under Mono a shown ZentevikComboBox keeps repainting and DoEvents does not return. A
			// binding context lets the combo boxes take their lists.
			LordeMexControlTests.ShowInForm(() => (Control)Activator.CreateInstance(type, Members, null, new object[] { model, new PrivilegesAdapter() }, null), view =>
			{
				view.BindingContext = new BindingContext();
				var control = (ZentevikSelfContainedEmergencyControl)type.GetField("_control", Members).GetValue(view);
				Assert.Equal(model.FunctionTestIntervalFixedMode.ToString(), control.FunctionTestInterval);

				((ComboBox)control.GetType().GetField("_cboSelfTestMode", Members).GetValue(control)).SelectedValue = (byte)SelfTestMode.CommandBased;

				Assert.Equal((byte)SelfTestMode.CommandBased, model.EmSelfTestMode.Value);
				Assert.Equal("7", control.FunctionTestInterval);
				Assert.Equal("52", control.DurationTestInterval);
			}, false);
		}
	}
}
