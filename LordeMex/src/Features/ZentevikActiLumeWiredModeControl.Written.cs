using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Members the ZentevikActiLumeWiredModeControl pieces call and no piece holds, written from
    /// their callers: the constructor (no piece has one), the mode section that fills the combo
    /// boxes for the Set* methods of piece 15, the row and state updates, and the reader and
    /// writer helpers pieces 6 and 7 hand to Threading.ExecuteAction.
    /// </summary>
    public partial class ZentevikActiLumeWiredModeControl
    {
        private readonly ModeSection _modeSection;

        private Dictionary<int, string> _lightStatusValues, _occupancyModes, _daylightRegulationOffsets, _options, _graceTimerValues;

        /// <summary>
        /// Builds the control for the given wired modes (their numbers as text, as the mode-based
        /// linking table reads them); every combo box starts with a single "not set" entry.
        /// </summary>
        public ZentevikActiLumeWiredModeControl(bool fullFunctionality, List<string> actiLumeWiredModes)
        {
            _fullFunctionality = fullFunctionality;
            _actiLumeWiredModesList = actiLumeWiredModes ?? new List<string>();
            _modeBasedLinkingComboBoxes = new Dictionary<int, ComboBox>();
            _modeSection = new ModeSection { Owner = this };
            _configuringAllowed = true;

            InitializeComponent();
            BuildModeBasedLinkingTable();

            var notSet = new Dictionary<int, string> { { WidgetConstants.NotSetValue, string.Empty } };
            foreach (var comboBox in new ComboBox[] { cboLightStatus, cboGroup1OccupancyMode, cboGroup2OccupancyMode, cboGroup3OccupancyMode,
                cboGroup4OccupancyMode, cboGroup5OccupancyMode, cboGroup2DaylightOffset, cboGroup3DaylightOffset, cboGroup4DaylightOffset,
                cboGroup5DaylightOffset, cboBaseGroup, cboSecondaryGroup, cboGraceTimer, cboRetentionTime })
            {
                InitializeComboBox(comboBox, notSet);
            }
            foreach (var comboBox in _modeBasedLinkingComboBoxes.Values)
            {
                InitializeComboBox(comboBox, notSet);
            }

            _holdTimeDecorator = new ZentevikStatusDecorator(tbHoldTime);
            _prolongTimeDecorator = new ZentevikStatusDecorator(tbProlongTime);
            _smartTimeDecorator = new ZentevikStatusDecorator(tbSmartTime);
            _lightStatusDecorator = new ZentevikStatusDecorator(cboLightStatus);
            _backgroundLevelDecorator = new ZentevikStatusDecorator(tbBackgroundLevel);
            _dwellTimeDecorator = new ZentevikStatusDecorator(tbDwellTime);
            _calibratedSetpointDecorator = new ZentevikStatusDecorator(tbCalibratedSetpoint);
            _daylightRegulationCutoffDecorator = new ZentevikStatusDecorator(tbDaylightRegulationCutoff);
            _group1OccupancyModeDecorator = new ZentevikStatusDecorator(cboGroup1OccupancyMode);
            _group2OccupancyModeDecorator = new ZentevikStatusDecorator(cboGroup2OccupancyMode);
            _group3OccupancyModeDecorator = new ZentevikStatusDecorator(cboGroup3OccupancyMode);
            _group4OccupancyModeDecorator = new ZentevikStatusDecorator(cboGroup4OccupancyMode);
            _group5OccupancyModeDecorator = new ZentevikStatusDecorator(cboGroup5OccupancyMode);
            _group1DaylightOverrideDecorator = new ZentevikStatusDecorator(chkGroup1DaylightOverride);
            _group2DaylightOverrideDecorator = new ZentevikStatusDecorator(chkGroup2DaylightOverride);
            _group3DaylightOverrideDecorator = new ZentevikStatusDecorator(chkGroup3DaylightOverride);
            _group4DaylightOverrideDecorator = new ZentevikStatusDecorator(chkGroup4DaylightOverride);
            _group5DaylightOverrideDecorator = new ZentevikStatusDecorator(chkGroup5DaylightOverride);
            _group1DaylightSwitchingDecorator = new ZentevikStatusDecorator(chkGroup1DaylightSwitching);
            _group2DaylightSwitchingDecorator = new ZentevikStatusDecorator(chkGroup2DaylightSwitching);
            _group3DaylightSwitchingDecorator = new ZentevikStatusDecorator(chkGroup3DaylightSwitching);
            _group4DaylightSwitchingDecorator = new ZentevikStatusDecorator(chkGroup4DaylightSwitching);
            _group5DaylightSwitchingDecorator = new ZentevikStatusDecorator(chkGroup5DaylightSwitching);
            _group1DaylightRegulationDecorator = new ZentevikStatusDecorator(chkGroup1DaylightRegulation);
            _group2DaylightRegulationDecorator = new ZentevikStatusDecorator(chkGroup2DaylightRegulation);
            _group3DaylightRegulationDecorator = new ZentevikStatusDecorator(chkGroup3DaylightRegulation);
            _group4DaylightRegulationDecorator = new ZentevikStatusDecorator(chkGroup4DaylightRegulation);
            _group5DaylightRegulationDecorator = new ZentevikStatusDecorator(chkGroup5DaylightRegulation);
            _group2DaylightOffsetDecorator = new ZentevikStatusDecorator(cboGroup2DaylightOffset);
            _group3DaylightOffsetDecorator = new ZentevikStatusDecorator(cboGroup3DaylightOffset);
            _group4DaylightOffsetDecorator = new ZentevikStatusDecorator(cboGroup4DaylightOffset);
            _group5DaylightOffsetDecorator = new ZentevikStatusDecorator(cboGroup5DaylightOffset);
            _group1SwitchOnLevelDecorator = new ZentevikStatusDecorator(tbGroup1SwitchOnLevel);
            _group2SwitchOnLevelDecorator = new ZentevikStatusDecorator(tbGroup2SwitchOnLevel);
            _group3SwitchOnLevelDecorator = new ZentevikStatusDecorator(tbGroup3SwitchOnLevel);
            _group4SwitchOnLevelDecorator = new ZentevikStatusDecorator(tbGroup4SwitchOnLevel);
            _group5SwitchOnLevelDecorator = new ZentevikStatusDecorator(tbGroup5SwitchOnLevel);
            _modeBasedLinkingDecorator = new ZentevikStatusDecorator(gbModeBasedLink);
            _groupBasedLinkingDecorator = new ZentevikStatusDecorator(gbGroupBasedLinking);
            _graceTimerDecorator = new ZentevikStatusDecorator(cboGraceTimer);
            _graceFadingDecorator = new ZentevikStatusDecorator(chkGraceFading);
            _retentionTimeDecorator = new ZentevikStatusDecorator(cboRetentionTime);

            UpdateLinkingRows();
            UpdateControlStates();
        }

        /// <summary>
        /// Shows the linking rows and group 5 only where the mode has them, at their designer
        /// heights (the row constants).
        /// </summary>
        private void UpdateLinkingRows()
        {
            tableLayoutPanel.RowStyles[ROW_INDEX_GROUP_BASED_LINKING].Height = _hasGroupBasedLinking ? ROW_HEIGHT_GROUP_BASED_LINKING : 0;
            tableLayoutPanel.RowStyles[ROW_INDEX_GROUP_BASED_LINKING_SPACER].Height = _hasGroupBasedLinking ? ROW_HEIGHT_GROUP_BASED_LINKING_SPACER : 0;
            tableLayoutPanel.RowStyles[ROW_INDEX_MODE_BASED_LINKING].Height = _hasModeBasedLinking ? ROW_HEIGHT_MODE_BASED_LINKING : 0;
            gbGroupBasedLinking.Visible = _hasGroupBasedLinking;
            gbModeBasedLink.Visible = _hasModeBasedLinking;
            foreach (Control control in new Control[] { lblGroup5, cboGroup5OccupancyMode, chkGroup5DaylightOverride, chkGroup5DaylightSwitching,
                chkGroup5DaylightRegulation, cboGroup5DaylightOffset, lblGroup5DaylightOffsetUnit, tbGroup5SwitchOnLevel, lblGroup5SwitchOnLevelUnit })
            {
                control.Visible = _hasGroup5;
            }
        }

        /// <summary>
        /// A group's daylight offset is open while its daylight regulation is on (group 1 has no
        /// offset).
        /// </summary>
        private void UpdateControlStates()
        {
            cboGroup2DaylightOffset.Enabled = chkGroup2DaylightRegulation.Checked;
            cboGroup3DaylightOffset.Enabled = chkGroup3DaylightRegulation.Checked;
            cboGroup4DaylightOffset.Enabled = chkGroup4DaylightRegulation.Checked;
            cboGroup5DaylightOffset.Enabled = chkGroup5DaylightRegulation.Checked;
        }

        /// <summary>
        /// Shows the background level in its text box.
        /// </summary>
        private void LevelToBackColor(int value)
        {
            tbBackgroundLevel.Text = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills the combo boxes from the lists the Set* methods store. The mode section's
        /// NEMA mode, preset, group linking mode, in-use offset and grand master lists have no
        /// combo box in this control, so those calls fill nothing.
        /// </summary>
        private sealed class ModeSection
        {
            internal ZentevikActiLumeWiredModeControl Owner;

            internal void CreateLightStatusDropdown() { Owner.InitializeComboBox(Owner.cboLightStatus, Owner._lightStatusValues); }

            internal void CreateNemaModeDropdown() { }

            internal void CreateNemaModePresetDropdown() { }

            internal void CreateGroupLinkingModeDropdown() { }

            internal void InstantiateHeaders()
            {
                foreach (var comboBox in new ComboBox[] { Owner.cboGroup1OccupancyMode, Owner.cboGroup2OccupancyMode, Owner.cboGroup3OccupancyMode,
                    Owner.cboGroup4OccupancyMode, Owner.cboGroup5OccupancyMode })
                {
                    Owner.InitializeComboBox(comboBox, Owner._occupancyModes);
                }
            }

            internal void CreateDayLightRegulationOffsetDropdown()
            {
                foreach (var comboBox in new ComboBox[] { Owner.cboGroup2DaylightOffset, Owner.cboGroup3DaylightOffset,
                    Owner.cboGroup4DaylightOffset, Owner.cboGroup5DaylightOffset })
                {
                    Owner.InitializeComboBox(comboBox, Owner._daylightRegulationOffsets);
                }
            }

            internal void CreateDayLightRegulationInuseOffsetDropdown() { }

            internal void CreateGrandMasterOffsetDropdown() { }

            internal void CreateGrandMasterInuseOffsetDropdown() { }

            internal void CreateGroupingModeDropdown()
            {
                Owner.InitializeComboBox(Owner.cboBaseGroup, Owner._options);
                Owner.InitializeComboBox(Owner.cboSecondaryGroup, Owner._options);
            }

            internal void CreateModeLinkingSettingDropdown(ComboBox comboBox) { Owner.InitializeComboBox(comboBox, Owner._options); }

            internal void CreateGraceTimerDropdown() { Owner.InitializeComboBox(Owner.cboGraceTimer, Owner._graceTimerValues); }

            internal void SetGroupLinkingMode(int value) { Owner.SetComboBoxValue(Owner.cboBaseGroup, value); }

            internal int GetGroupLinkingMode() { return Owner.GetComboBoxValue(Owner.cboBaseGroup); }
        }

        /// <summary>
        /// The retention time keys SetRetentionTimes reads. No file gives them: 0, the minimum.
        /// </summary>
        private static class ActiLumeGroupSettings
        {
            internal static class SettingValues
            {
                internal const int RetentionTimeInfinite = 0;
                internal const int RetentionTime2s = 0;
                internal const int RetentionTime10s = 0;
            }
        }

        /// <summary>
        /// Texts of the control; no .resx gives them, so each is its member name.
        /// </summary>
        private static class ZentevikActiLumeWiredStrings
        {
            internal static string IndexOutOfRange => nameof(IndexOutOfRange);
        }

        private sealed class Group4OccupancyModeComboReader
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal int Result;
            internal void ReadComboValue() { Result = Owner.GetComboBoxValue(Owner.cboGroup4OccupancyMode); }
        }

        private sealed class Group4OccupancyModeComboWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal int value;
            internal void WriteComboValue() { Owner.SetComboBoxValue(Owner.cboGroup4OccupancyMode, value); }
        }

        private sealed class Group5OccupancyModeComboReader
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal int Result;
            internal void ReadComboValue() { Result = Owner.GetComboBoxValue(Owner.cboGroup5OccupancyMode); }
        }

        private sealed class Group5OccupancyModeComboWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal int value;
            internal void WriteComboValue() { Owner.SetComboBoxValue(Owner.cboGroup5OccupancyMode, value); }
        }

        private sealed class Group3OccupancyModeStatusWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal BorderStatus value;
            internal void WriteStatus() { Owner.cboGroup3OccupancyMode.WidgetStatus = value; }
        }

        private sealed class Group3OccupancyModeMessageWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal string value;
            internal void WriteMessage() { Owner._group3OccupancyModeDecorator.StatusMessage = value; }
        }

        private sealed class Group4OccupancyModeStatusWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal BorderStatus value;
            internal void WriteStatus() { Owner.cboGroup4OccupancyMode.WidgetStatus = value; }
        }

        private sealed class Group4OccupancyModeMessageWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal string value;
            internal void WriteMessage() { Owner._group4OccupancyModeDecorator.StatusMessage = value; }
        }

        private sealed class Group5OccupancyModeStatusWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal BorderStatus value;
            internal void WriteStatus() { Owner.cboGroup5OccupancyMode.WidgetStatus = value; }
        }

        private sealed class Group5OccupancyModeMessageWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal string value;
            internal void WriteMessage() { Owner._group5OccupancyModeDecorator.StatusMessage = value; }
        }

        private sealed class Group4DaylightOverrideCheckReader
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal bool Checked;
            internal void ReadChecked() { Checked = Owner.chkGroup4DaylightOverride.Checked; }
        }

        private sealed class Group4DaylightOverrideCheckWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal bool value;
            internal void WriteChecked() { Owner.chkGroup4DaylightOverride.Checked = value; }
        }

        private sealed class Group5DaylightOverrideCheckReader
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal bool Checked;
            internal void ReadChecked() { Checked = Owner.chkGroup5DaylightOverride.Checked; }
        }

        private sealed class Group5DaylightOverrideCheckWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal bool value;
            internal void WriteChecked() { Owner.chkGroup5DaylightOverride.Checked = value; }
        }

        private sealed class Group1DaylightSwitchingCheckReader
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal bool Checked;
            internal void ReadChecked() { Checked = Owner.chkGroup1DaylightSwitching.Checked; }
        }

        private sealed class Group1DaylightSwitchingCheckWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal bool value;
            internal void WriteChecked() { Owner.chkGroup1DaylightSwitching.Checked = value; }
        }

        private sealed class Group4DaylightOverrideStatusWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal BorderStatus value;
            internal void WriteStatus() { Owner.chkGroup4DaylightOverride.WidgetStatus = value; }
        }

        private sealed class Group5DaylightOverrideStatusWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal BorderStatus value;
            internal void WriteStatus() { Owner.chkGroup5DaylightOverride.WidgetStatus = value; }
        }

        private sealed class Group3DaylightOverrideMessageWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal string value;
            internal void WriteMessage() { Owner._group3DaylightOverrideDecorator.StatusMessage = value; }
        }

        private sealed class Group4DaylightOverrideMessageWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal string value;
            internal void WriteMessage() { Owner._group4DaylightOverrideDecorator.StatusMessage = value; }
        }

        private sealed class Group5DaylightOverrideMessageWriter
        {
            internal ZentevikActiLumeWiredModeControl Owner;
            internal string value;
            internal void WriteMessage() { Owner._group5DaylightOverrideDecorator.StatusMessage = value; }
        }
    }
}
