using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
	{
		/// <summary>
		/// Sets the value of the ModeBasedLinkingComboBox identified by index.
		/// </summary>
		/// <param name="index">The index of the ModeBasedLinkingComboBox.</param>
		/// <param name="value">The value to set to the ModeBasedLinkingComboBox.</param>
		public void SetModeBasedLinkingValue(int index, int value)
		{
			EnsureNotDisposed();
			// Both bounds come from ValueLookup, so an out-of-range index throws here on the
			// calling thread before anything is dispatched.
			if (index < ValueLookup.GetValue(2) || index > ValueLookup.GetValue(66)) throw new ArgumentOutOfRangeException("index", "ArgumentOutOfRange_Index");

			// The combo box dictionary is keyed by mode number, which is the index shifted by
			// ValueLookup.GetValue(0).
			var modeNr = index + ValueLookup.GetValue(0);
			Threading.ExecuteAction(new Action(() => _modeBasedLinkingComboBoxes[modeNr].SelectedValue = value), this);
		}

		/// <summary>
		/// Gets the value of the ModeBasedLinkingComboBox identified by index.
		/// </summary>
		/// <param name="index">The index of the ModeBasedLinkingComboBox.</param>
		/// <returns>The selected value of the ModeBasedLinkingComboBox.</returns>
		public int GetModeBasedLinkingValue(int index)
		{
			EnsureNotDisposed();
			if (index < ValueLookup.GetValue(2) || index > ValueLookup.GetValue(66)) throw new ArgumentOutOfRangeException("index", "ArgumentOutOfRange_Index");

			var modeNr = index + ValueLookup.GetValue(0);
			// The lambda captures value, so the assignment made inside ExecuteAction is what gets
			// returned.
			var value = ValueLookup.GetValue(2);
			// SelectedValue must hold a boxed int; a null selection or another type makes the cast
			// throw.
			Threading.ExecuteAction(new Action(() => value = (int)_modeBasedLinkingComboBoxes[modeNr].SelectedValue), this);

			return value;
		}

		/// <summary>
		/// Sets the value of the GroupBasedLinkingComboBox identified by index.
		/// </summary>
		/// <param name="index">The index of the GroupBasedLinkingComboBox.</param>
		/// <param name="value">The value to set to the GroupBasedLinkingComboBox.</param>
		public void SetGroupBasedLinkingValue(int index, int value)
		{
			EnsureNotDisposed();
			// Only index 0 is accepted because there is a single group linking setting.
			if (index != 0) throw new ArgumentOutOfRangeException("index", ZentevikActiLumeWiredStrings.IndexOutOfRange);

			Threading.ExecuteAction(new Action(() => _modeSection.SetGroupLinkingMode(value)), this);
		}

		/// <summary>
		/// Gets the value of the GroupBasedLinkingComboBox identified by index.
		/// </summary>
		/// <param name="index">The index of the GroupBasedLinkingComboBox.</param>
		public int GetGroupBasedLinkingValue(int index)
		{
			EnsureNotDisposed();
			if (index != 0) throw new ArgumentOutOfRangeException("index", ZentevikActiLumeWiredStrings.IndexOutOfRange);

			// -1 is returned only if the action never assigns value.
			int value = -1;
			Threading.ExecuteAction(new Action(() => value = _modeSection.GetGroupLinkingMode()), this);
			return value;
		}

		/// <summary>
		/// Sets the light status options of the ActiLyte
		/// </summary>
		/// <param name="lightStatusValues">List of light status values</param>
		public void SetLightStatusValues(Dictionary<int, string> lightStatusValues)
		{
			EnsureNotDisposed();
			Threading.ExecuteAction(new Action(() =>
			{
				// The field is stored first, inside the same action, so CreateLightStatusDropdown
				// runs after the new values are in place.
				_lightStatusValues = lightStatusValues;
				_modeSection.CreateLightStatusDropdown();
			}), this);
		}

		/// <summary>
		/// Populates occupancy modes combo boxes
		/// </summary>
		/// <param name="occupancyModes">List of occupancy mode values</param>
		public void SetOccupancyModes(Dictionary<int, string> occupancyModes)
		{
			EnsureNotDisposed();
			// The new modes are stored first, so the three dropdowns and InstantiateHeaders are
			// all built from them.
			Threading.ExecuteAction(new Action(() => _occupancyModes = occupancyModes), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateNemaModeDropdown()), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateNemaModePresetDropdown()), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateGroupLinkingModeDropdown()), this);
			Threading.ExecuteAction(new Action(() => _modeSection.InstantiateHeaders()), this);
		}

		/// <summary>
		/// Populates the daylight regulation offsets combo box
		/// </summary>
		/// <param name="daylightRegulationOffsets">List of daylight regulation offset values</param>
		public void SetDaylightRegulationOffsets(Dictionary<int, string> daylightRegulationOffsets)
		{
			EnsureNotDisposed();
			Threading.ExecuteAction(new Action(() =>
			{
				_daylightRegulationOffsets = daylightRegulationOffsets;
				_modeSection.CreateDayLightRegulationOffsetDropdown();
			}), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateDayLightRegulationInuseOffsetDropdown()), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateGrandMasterOffsetDropdown()), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateGrandMasterInuseOffsetDropdown()), this);
		}

		/// <summary>
		/// Populates the group-based linking value combo boxes
		/// </summary>
		/// <param name="options">List of group-based linking options</param>
		public void SetGroupBasedLinkingOptions(Dictionary<int, string> options)
		{
			EnsureNotDisposed();
			// _options is replaced before CreateGroupingModeDropdown builds the group boxes from it.
			Threading.ExecuteAction(new Action(() => _options = options), this);
			Threading.ExecuteAction(new Action(() => _modeSection.CreateGroupingModeDropdown()), this);
		}

		/// <summary>
		/// Populates the mode-based linking value combo boxes
		/// </summary>
		/// <param name="options">List of mode-based linking options</param>
		public void SetModeBasedLinkingOptions(Dictionary<int, string> options)
		{
			EnsureNotDisposed();

			// If there are no mode-based combo boxes, nothing is dispatched and _options keeps its
			// old value.
			foreach (var box in _modeBasedLinkingComboBoxes.Values)
			{
				// Each iteration captures its own box, and every dispatch stores the same options
				// before that box's dropdown is built.
				Threading.ExecuteAction(new Action(() =>
				{
					_options = options;
					_modeSection.CreateModeLinkingSettingDropdown(box);
				}), this);
			}
		}

		/// <summary>
		/// Populates the grace timer values combo box
		/// </summary>
		/// <param name="graceTimerValues">List of grace timer values</param>
		public void SetGraceTimerValues(Dictionary<int, string> graceTimerValues)
		{
			EnsureNotDisposed();
			Threading.ExecuteAction(new Action(() =>
			{
				_graceTimerValues = graceTimerValues;
				_modeSection.CreateGraceTimerDropdown();
			}), this);
		}
	}
}
