/*
 * Wraps access to the mode page's settings controls in small helper objects. There are 18
 * settings: 9 combo boxes (hold, prolong, smart, grace and retention timers, light status,
 * background level, five group occupancy modes) and 9 check boxes (grace fading plus the daylight
 * override, activate and daylight switching boxes of groups one to five). Each setting has up to
 * four helper classes: one copies the control's current value into a field, one applies a stored
 * value to the control, one sets the control's WidgetStatus, and one puts text on a separate
 * decorator's StatusMessage. Every helper keeps its input or result in public fields and does its
 * work in one parameterless method. A caller therefore assigns Owner (and value, for writers)
 * first, calls the method, and only then reads Value or Checked.
 */
using Utility.Constants;
using Utility.UICommands;
using Utility.ModelObjects;
using Feature.CommonObjects;
using Feature.CommonEngine;
using Feature.ParentFeatures;
using QaUtility.QaProject;
using Error.QaDebug;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using FeatureGenerics;
using FeatureGenerics.Base;
using FeatureGenerics.FeatureInterfaces;
using FeatureGenerics.PropertyMappers;
using FeatureGenerics.UIControls;
using FeatureGenerics.VirtualFeature;
using Common;
using CommonElements;
using CommonFeature;
using PctErrorHandler;
using PctFeatureBridge;
using PctMessageLogging;
using PctTestCaseLevelUIElements;
using PctUIObjects;
using CommonComponents;
using CommonHelpers;
using PctAppElements;
using Common.Serialization;
using Language;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
		/// <summary>
		/// Copies the hold timer combo's current value into Value. Each ReadValue call overwrites
		/// the previous result, so an instance can be reused to poll the combo repeatedly.
		/// </summary>
		private class HoldTimerValueReader
		{
			/// <summary>
			/// Holds int's default of 0 until ReadValue runs, so reading it before the call gives 0
			/// instead of the combo's value.
			/// </summary>
			public int Value;
			/// <summary>
			/// The control whose combo is read; it must be assigned before ReadValue, because a
			/// null Owner makes the member access throw NullReferenceException.
			/// </summary>
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				// Turning the selection into an int is left to the owner's GetComboBoxValue; the
				// matching writer uses the owner's SetComboBoxValue, so both directions go through
				// the owner's helpers rather than the combo itself.
				Value = Owner.GetComboBoxValue(Owner.cboHoldTimer);
			}
		}

		/// <summary>
		/// Pushes a stored integer onto the hold timer combo; assign value first, since WriteValue
		/// applies whatever the field holds at call time (0 if it was never set).
		/// </summary>
		private class HoldTimerValueWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// The owner's SetComboBoxValue decides how the integer selects an entry in
				// cboHoldTimer.
				Owner.SetComboBoxValue(Owner.cboHoldTimer, value);
			}
		}

		/// <summary>
		/// Changes only the border status of the hold timer combo. Its message text sits on a
		/// separate decorator, so a caller who wants both must also run HoldTimerMessageUpdater.
		/// </summary>
		private class HoldTimerStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				// WidgetStatus is set directly on the combo, so the last assignment wins; nothing
				// here merges it with an earlier status.
				Owner.cboHoldTimer.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Puts status text on the hold timer's decorator rather than on the combo, so the text can
		/// change without touching the border status.
		/// </summary>
		private class HoldTimerMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// The text goes to _holdTimerDecorator, a field of the owner distinct from
				// cboHoldTimer.
				Owner._holdTimerDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads the prolong timer combo into Value through the owner's GetComboBoxValue, in the
		/// same sequence as the hold timer reader: set Owner, call ReadValue, then read Value.
		/// </summary>
		private class ProlongTimerGetContext
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboProlongTimer);
			}
		}

		/// <summary>
		/// Applies value to the prolong timer combo.
		/// </summary>
		private class ProlongTimerSetContext
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// Unlike the other combo writers in this class, this one assigns the integer
				// straight to the combo's SelectedValue instead of calling SetComboBoxValue, so
				// the owner's helper takes no part in this write.
				Owner.cboProlongTimer.SelectedValue = value;
			}
		}

		/// <summary>
		/// Sets the prolong timer combo's border status, leaving its decorator message unchanged.
		/// </summary>
		private class ProlongTimerStatusSetContext
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboProlongTimer.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Writes status text to _prolongTimerDecorator, the prolong timer's message holder.
		/// </summary>
		private class ProlongTimerMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._prolongTimerDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads the smart timer combo; Value is valid only after ReadValue has run against a
		/// non-null Owner.
		/// </summary>
		private class SmartTimerGetContext
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboSmartTimer);
			}
		}

		/// <summary>
		/// Writes value into cboSmartTimer through SetComboBoxValue.
		/// </summary>
		private class SmartTimerSetContext
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				Owner.SetComboBoxValue(Owner.cboSmartTimer, value);
			}
		}

		/// <summary>
		/// Sets the smart timer combo's WidgetStatus; the message is handled separately by
		/// SmartTimerMessageUpdater.
		/// </summary>
		private class SmartTimerStatusSetContext
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboSmartTimer.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Sets the smart timer decorator's StatusMessage; the combo's border status is not
		/// touched.
		/// </summary>
		private class SmartTimerMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._smartTimerDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboGraceTimer into Value through the owner's helper.
		/// </summary>
		private class GraceTimerGetContext
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboGraceTimer);
			}
		}

		/// <summary>
		/// Applies value to cboGraceTimer through SetComboBoxValue.
		/// </summary>
		private class GraceTimerSetContext
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				Owner.SetComboBoxValue(Owner.cboGraceTimer, value);
			}
		}

		/// <summary>
		/// Sets the grace timer combo's border status only.
		/// </summary>
		private class GraceTimerStatusSetContext
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboGraceTimer.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Sets the grace timer decorator's message text; despite the State suffix, it keeps no
		/// state beyond its two fields.
		/// </summary>
		private class GraceTimerMessageState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._graceTimerDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads the light status combo; like the other readers, it returns its result through the
		/// Value field, not a return value.
		/// </summary>
		private class LightStatusState
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboLightStatus);
			}
		}

		/// <summary>
		/// Writes value into cboLightStatus.
		/// </summary>
		private class LightStatusSetState
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				Owner.SetComboBoxValue(Owner.cboLightStatus, value);
			}
		}

		/// <summary>
		/// Sets the light status combo's WidgetStatus.
		/// </summary>
		private class LightStatusStatusState
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboLightStatus.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Writes text to _lightStatusDecorator.
		/// </summary>
		private class LightStatusMessageState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._lightStatusDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboBackgroundLevel into Value through GetComboBoxValue.
		/// </summary>
		private class BackgroundLevelState
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboBackgroundLevel);
			}
		}

		/// <summary>
		/// Applies value to the background level combo through SetComboBoxValue.
		/// </summary>
		private class BackgroundLevelSetState
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				Owner.SetComboBoxValue(Owner.cboBackgroundLevel, value);
			}
		}

		/// <summary>
		/// Sets the background level combo's border status.
		/// </summary>
		private class BackgroundLevelStatusState
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboBackgroundLevel.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Sets the background level decorator's message.
		/// </summary>
		private class BackgroundLevelMessageState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._backgroundLevelDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads the grace fading check box. Checked holds false until ReadChecked runs, so an
		/// unread instance looks like an unchecked box.
		/// </summary>
		private class GraceFadingCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads the check box's Checked property directly; check boxes need no owner
				// helper, unlike the combos.
				Checked = Owner.chkGraceFading.Checked;
			}
		}

		/// <summary>
		/// Sets the grace fading check box to value. Assigning Checked may raise the box's change
		/// events, just as a user click would.
		/// </summary>
		private class GraceFadingCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGraceFading.Checked = value;
			}
		}

		/// <summary>
		/// Sets the grace fading check box's border status.
		/// </summary>
		private class GraceFadingStatusSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGraceFading.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Writes text to _graceFadingDecorator.
		/// </summary>
		private class GraceFadingMessageSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._graceFadingDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboRetentionTime into Value.
		/// </summary>
		private class RetentionTimeGetter
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboRetentionTime);
			}
		}

		/// <summary>
		/// Applies value to cboRetentionTime through SetComboBoxValue.
		/// </summary>
		private class RetentionTimeSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				Owner.SetComboBoxValue(Owner.cboRetentionTime, value);
			}
		}

		/// <summary>
		/// Sets the retention time combo's border status.
		/// </summary>
		private class RetentionTimeStatusSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboRetentionTime.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Sets the retention time decorator's message.
		/// </summary>
		private class RetentionTimeMessageSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._retentionTimeDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// The first of five occupancy mode quartets, one per group. Each quartet points at its own
		/// cboGroupNOccupancyMode and _groupNOccupancyModeDecorator, with N from 1 to 5.
		/// </summary>
		private class Group1OccupancyModeGetter
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				// Reads group 1's occupancy mode combo.
				Value = Owner.GetComboBoxValue(Owner.cboGroup1OccupancyMode);
			}
		}

		private class Group1OccupancyModeSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// Writes value into group 1's occupancy mode combo.
				Owner.SetComboBoxValue(Owner.cboGroup1OccupancyMode, value);
			}
		}

		private class Group1OccupancyModeStatusSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboGroup1OccupancyMode.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Sets group 1's occupancy mode decorator message.
		/// </summary>
		private class Group1OccupancyModeMessageSetter
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group1OccupancyModeDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboGroup2OccupancyMode; this class and its writer touch the occupancy mode combo
		/// even though their names omit "Occupancy".
		/// </summary>
		private class Group2ModeReadState
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboGroup2OccupancyMode);
			}
		}

		private class Group2ModeWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// Writes value into group 2's occupancy mode combo.
				Owner.SetComboBoxValue(Owner.cboGroup2OccupancyMode, value);
			}
		}

		private class Group2OccupancyModeStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboGroup2OccupancyMode.WidgetStatus = value;
			}
		}

		/// <summary>
		/// Writes text to group 2's occupancy mode decorator.
		/// </summary>
		private class Group2MessageWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group2OccupancyModeDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboGroup3OccupancyMode into Value.
		/// </summary>
		private class Group3ModeReadState
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboGroup3OccupancyMode);
			}
		}

		private class Group3ModeWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// Writes value into group 3's occupancy mode combo.
				Owner.SetComboBoxValue(Owner.cboGroup3OccupancyMode, value);
			}
		}

		private class Group3OccupancyModeStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboGroup3OccupancyMode.WidgetStatus = value;
			}
		}

		private class Group3MessageWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// Sets group 3's occupancy mode decorator message.
				Owner._group3OccupancyModeDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboGroup4OccupancyMode into Value.
		/// </summary>
		private class Group4ModeReadState
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboGroup4OccupancyMode);
			}
		}

		private class Group4ModeWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// Writes value into group 4's occupancy mode combo.
				Owner.SetComboBoxValue(Owner.cboGroup4OccupancyMode, value);
			}
		}

		private class Group4OccupancyModeStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboGroup4OccupancyMode.WidgetStatus = value;
			}
		}

		private class Group4MessageSetState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group4OccupancyModeDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads cboGroup5OccupancyMode into Value.
		/// </summary>
		private class Group5ModeGetState
		{
			public int Value;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadValue()
			{
				Value = Owner.GetComboBoxValue(Owner.cboGroup5OccupancyMode);
			}
		}

		private class Group5ModeSetState
		{
			public ZentevikActiLumeModeControl Owner;
			public int value;
			
			internal void WriteValue()
			{
				// Writes value into group 5's occupancy mode combo.
				Owner.SetComboBoxValue(Owner.cboGroup5OccupancyMode, value);
			}
		}

		private class Group5OccupancyModeStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.cboGroup5OccupancyMode.WidgetStatus = value;
			}
		}

		private class Group5MessageSetState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group5OccupancyModeDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// The first of five daylight override quartets, one per group, each reading, writing,
		/// flagging or messaging chkGroupNDaylightOverride and its decorator.
		/// </summary>
		private class Group1DaylightOverrideCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 1's daylight override box directly from Checked.
				Checked = Owner.chkGroup1DaylightOverride.Checked;
			}
		}

		private class Group1DaylightOverrideCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				// Sets group 1's daylight override box.
				Owner.chkGroup1DaylightOverride.Checked = value;
			}
		}

		private class Group1DaylightOverrideStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup1DaylightOverride.WidgetStatus = value;
			}
		}

		private class Group1DaylightOverrideMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// Writes text to group 1's daylight override decorator.
				Owner._group1DaylightOverrideDecorator.StatusMessage = value;
			}
		}

		private class Group2DaylightOverrideCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 2's daylight override box.
				Checked = Owner.chkGroup2DaylightOverride.Checked;
			}
		}

		private class Group2DaylightOverrideCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				// Sets group 2's daylight override box.
				Owner.chkGroup2DaylightOverride.Checked = value;
			}
		}

		private class Group2DaylightOverrideStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup2DaylightOverride.WidgetStatus = value;
			}
		}

		private class Group2DaylightOverrideMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group2DaylightOverrideDecorator.StatusMessage = value;
			}
		}

		private class Group3DaylightOverrideCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 3's daylight override box.
				Checked = Owner.chkGroup3DaylightOverride.Checked;
			}
		}

		private class Group3DaylightOverrideCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup3DaylightOverride.Checked = value;
			}
		}

		private class Group3DaylightOverrideStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup3DaylightOverride.WidgetStatus = value;
			}
		}

		private class Group3DaylightOverrideMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group3DaylightOverrideDecorator.StatusMessage = value;
			}
		}

		private class Group4DaylightOverrideCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 4's daylight override box.
				Checked = Owner.chkGroup4DaylightOverride.Checked;
			}
		}

		private class Group4DaylightOverrideCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup4DaylightOverride.Checked = value;
			}
		}

		private class Group4DaylightOverrideStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup4DaylightOverride.WidgetStatus = value;
			}
		}

		private class Group4DaylightOverrideMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group4DaylightOverrideDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// Reads chkGroup5DaylightOverride; this class and the three after it carry no group number
		/// in their names but work on group 5's daylight override controls.
		/// </summary>
		private class DaylightOverrideReadState
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				Checked = Owner.chkGroup5DaylightOverride.Checked;
			}
		}

		private class DaylightOverrideWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				// Sets group 5's daylight override box.
				Owner.chkGroup5DaylightOverride.Checked = value;
			}
		}

		private class DaylightOverrideStatusWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				// Sets the border status of group 5's daylight override box.
				Owner.chkGroup5DaylightOverride.WidgetStatus = value;
			}
		}

		private class DaylightOverrideMessageWriteState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// Writes text to _group5DaylightOverrideDecorator.
				Owner._group5DaylightOverrideDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// The first of five activate quartets. Each works on a chkGroupNActivate box, while its
		/// message goes to the _groupNActivateRegulationDecorator field.
		/// </summary>
		private class Group1ActivateCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 1's activate box.
				Checked = Owner.chkGroup1Activate.Checked;
			}
		}

		private class Group1ActivateCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				// Sets group 1's activate box.
				Owner.chkGroup1Activate.Checked = value;
			}
		}

		private class Group1ActivateStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup1Activate.WidgetStatus = value;
			}
		}

		private class Group1ActivateMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// The message target is the ActivateRegulation decorator, a name that differs from
				// the chkGroup1Activate box it pairs with.
				Owner._group1ActivateRegulationDecorator.StatusMessage = value;
			}
		}

		private class Group2ActivateCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 2's activate box.
				Checked = Owner.chkGroup2Activate.Checked;
			}
		}

		private class Group2ActivateCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup2Activate.Checked = value;
			}
		}

		private class Group2ActivateStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup2Activate.WidgetStatus = value;
			}
		}

		private class Group2ActivateMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// Writes text to group 2's ActivateRegulation decorator.
				Owner._group2ActivateRegulationDecorator.StatusMessage = value;
			}
		}

		private class Group3ActivateCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 3's activate box.
				Checked = Owner.chkGroup3Activate.Checked;
			}
		}

		private class Group3ActivateCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup3Activate.Checked = value;
			}
		}

		private class Group3ActivateStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup3Activate.WidgetStatus = value;
			}
		}

		private class Group3ActivateMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group3ActivateRegulationDecorator.StatusMessage = value;
			}
		}

		private class Group4ActivateCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 4's activate box.
				Checked = Owner.chkGroup4Activate.Checked;
			}
		}

		private class Group4ActivateCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup4Activate.Checked = value;
			}
		}

		private class Group4ActivateStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup4Activate.WidgetStatus = value;
			}
		}

		private class Group4ActivateMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group4ActivateRegulationDecorator.StatusMessage = value;
			}
		}

		private class Group5ActivateCheckedReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 5's activate box.
				Checked = Owner.chkGroup5Activate.Checked;
			}
		}

		private class Group5ActivateCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup5Activate.Checked = value;
			}
		}

		/// <summary>
		/// Sets the border status of group 5's activate box.
		/// </summary>
		private class Group5ActivateStatusState
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup5Activate.WidgetStatus = value;
			}
		}

		private class Group5ActivateMessageState
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// Writes text to group 5's ActivateRegulation decorator.
				Owner._group5ActivateRegulationDecorator.StatusMessage = value;
			}
		}

		/// <summary>
		/// The first of five daylight switching quartets, one per group, working on
		/// chkGroupNDaylightSwitching and _groupNDaylightSwitchingDecorator.
		/// </summary>
		private class Group1DaylightReadState
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 1's daylight switching box.
				Checked = Owner.chkGroup1DaylightSwitching.Checked;
			}
		}

		private class Group1DaylightSwitchingCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				// Sets group 1's daylight switching box.
				Owner.chkGroup1DaylightSwitching.Checked = value;
			}
		}

		private class Group1DaylightSwitchingStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup1DaylightSwitching.WidgetStatus = value;
			}
		}

		private class Group1DaylightSwitchingMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				// Writes text to group 1's daylight switching decorator.
				Owner._group1DaylightSwitchingDecorator.StatusMessage = value;
			}
		}

		private class Group2DaylightReadState
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 2's daylight switching box.
				Checked = Owner.chkGroup2DaylightSwitching.Checked;
			}
		}

		private class Group2DaylightSwitchingCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup2DaylightSwitching.Checked = value;
			}
		}

		private class Group2DaylightSwitchingStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup2DaylightSwitching.WidgetStatus = value;
			}
		}

		private class Group2DaylightSwitchingMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group2DaylightSwitchingDecorator.StatusMessage = value;
			}
		}

		private class Group3DaylightReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 3's daylight switching box.
				Checked = Owner.chkGroup3DaylightSwitching.Checked;
			}
		}

		private class Group3DaylightSwitchingCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup3DaylightSwitching.Checked = value;
			}
		}

		private class Group3DaylightSwitchingStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup3DaylightSwitching.WidgetStatus = value;
			}
		}

		private class Group3DaylightSwitchingMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group3DaylightSwitchingDecorator.StatusMessage = value;
			}
		}

		private class Group4DaylightReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 4's daylight switching box.
				Checked = Owner.chkGroup4DaylightSwitching.Checked;
			}
		}

		private class Group4DaylightSwitchingCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				Owner.chkGroup4DaylightSwitching.Checked = value;
			}
		}

		private class Group4DaylightSwitchingStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				Owner.chkGroup4DaylightSwitching.WidgetStatus = value;
			}
		}

		private class Group4DaylightSwitchingMessageUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public string value;
			
			internal void UpdateMessage()
			{
				Owner._group4DaylightSwitchingDecorator.StatusMessage = value;
			}
		}

		private class Group5DaylightReader
		{
			public bool Checked;
			public ZentevikActiLumeModeControl Owner;
			
			internal void ReadChecked()
			{
				// Reads group 5's daylight switching box.
				Checked = Owner.chkGroup5DaylightSwitching.Checked;
			}
		}

		private class Group5DaylightSwitchingCheckedWriter
		{
			public ZentevikActiLumeModeControl Owner;
			public bool value;
			
			internal void WriteChecked()
			{
				// Sets group 5's daylight switching box.
				Owner.chkGroup5DaylightSwitching.Checked = value;
			}
		}

		private class Group5DaylightSwitchingStatusUpdater
		{
			public ZentevikActiLumeModeControl Owner;
			public BorderStatus value;
			
			internal void UpdateStatus()
			{
				// Sets the border status of group 5's daylight switching box.
				Owner.chkGroup5DaylightSwitching.WidgetStatus = value;
			}
		}

		private partial class Group5DaylightSwitchingMessageUpdater
		{
			/// <summary>
			/// The control that owns the group 5 daylight switching controls, assigned by the
			/// caller like every other Owner field here.
			/// </summary>
			public ZentevikActiLumeModeControl Owner;
			/// <summary>
			/// Status text meant for group 5's daylight switching message; this class declares no
			/// method that reads the field.
			/// </summary>
			public string value;
		}
    }
}
