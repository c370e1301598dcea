/*
 * Holds the state of a wired-mode settings panel built on ZentevikActiLumeParentControl. Numeric
 * settings such as hold and prolong time are cached in private fields, while text boxes, combo
 * boxes and check boxes display them and ZentevikStatusDecorator fields carry status messages.
 * Every public property first calls EnsureNotDisposed, then either returns a cached field or reads
 * a widget directly. Setters that write to a widget or decorator pass the write to
 * Threading.ExecuteAction together with this control instead of assigning it inline. The three
 * linking and group flags share UpdateLinkingRows, so changing any one of them triggers the same
 * row update.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Languages;
using FeatureGenerics;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Zentevik ActiLume Wired mode control
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        #region constants.

        /// <summary>
        /// Delete key pressed value.
        /// </summary>
        private const char DELETE = (char)8;

        /// <summary>
        /// Row index and height for group-based linking, paired with a thin spacer row at index 17
        /// that is 8 high against the main row's 80.
        /// </summary>
        private const int ROW_INDEX_GROUP_BASED_LINKING = 19;
        private const int ROW_INDEX_GROUP_BASED_LINKING_SPACER = 17;
        private const int ROW_HEIGHT_GROUP_BASED_LINKING = 80;
        private const int ROW_HEIGHT_GROUP_BASED_LINKING_SPACER = 8;

        /// <summary>
        /// Mode-based linking uses row 18, which sits between the group-based spacer row (17) and
        /// the group-based row (19).
        /// </summary>
        private const int ROW_INDEX_MODE_BASED_LINKING = 18;
        private const int ROW_HEIGHT_MODE_BASED_LINKING = 129;

        /// <summary>
        /// Only heights are defined for the grace timer and retention time rows; no row index
        /// constant accompanies them.
        /// </summary>
        private const int ROW_HEIGHT_GRACE_TIMER = 25;
        private const int ROW_HEIGHT_RETENTION_TIME = 25;

        #endregion constants.

        #region fields.

        /// <summary>
        /// Combo boxes keyed by an integer. The field is readonly, so the dictionary reference is
        /// fixed, but its entries can still be added or removed.
        /// </summary>
        private readonly Dictionary<int, ComboBox> _modeBasedLinkingComboBoxes;
        private readonly List<string> _actiLumeWiredModesList;
        private readonly ZentevikStatusDecorator _holdTimeDecorator, _prolongTimeDecorator, _smartTimeDecorator;
        private readonly ZentevikStatusDecorator _lightStatusDecorator;
        private readonly ZentevikStatusDecorator _backgroundLevelDecorator, _dwellTimeDecorator;
        private readonly ZentevikStatusDecorator _calibratedSetpointDecorator, _daylightRegulationCutoffDecorator;
        private readonly ZentevikStatusDecorator _group1OccupancyModeDecorator, _group2OccupancyModeDecorator,
            _group3OccupancyModeDecorator, _group4OccupancyModeDecorator, _group5OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _group1DaylightOverrideDecorator, _group2DaylightOverrideDecorator,
            _group3DaylightOverrideDecorator, _group4DaylightOverrideDecorator, _group5DaylightOverrideDecorator;
        private readonly ZentevikStatusDecorator _group1DaylightSwitchingDecorator, _group2DaylightSwitchingDecorator,
            _group3DaylightSwitchingDecorator, _group4DaylightSwitchingDecorator, _group5DaylightSwitchingDecorator;
        private readonly ZentevikStatusDecorator _group1DaylightRegulationDecorator, _group2DaylightRegulationDecorator,
            _group3DaylightRegulationDecorator, _group4DaylightRegulationDecorator, _group5DaylightRegulationDecorator;
        /// <summary>
        /// Daylight offset decorators start at group 2; there is no group 1 decorator here, which
        /// matches the offset combo boxes existing only for groups 2 to 5.
        /// </summary>
        private readonly ZentevikStatusDecorator _group2DaylightOffsetDecorator, _group3DaylightOffsetDecorator,
            _group4DaylightOffsetDecorator, _group5DaylightOffsetDecorator;
        private readonly ZentevikStatusDecorator _group1SwitchOnLevelDecorator, _group2SwitchOnLevelDecorator,
            _group3SwitchOnLevelDecorator, _group4SwitchOnLevelDecorator, _group5SwitchOnLevelDecorator;
        private readonly ZentevikStatusDecorator _modeBasedLinkingDecorator, _groupBasedLinkingDecorator,
            _graceTimerDecorator, _graceFadingDecorator, _retentionTimeDecorator;

        #endregion fields.

        #region fields for properties.

        /// <summary>
        /// Readonly, so it can only be assigned during construction; the other backing fields below
        /// change through their property setters.
        /// </summary>
        private readonly bool _fullFunctionality;
        private int _holdTime;
        private int _prolongTime;
        private int _smartTime;
        private int _backgroundLevel;
        private int _dwellTime;
        private int _calibratedSetpoint;
        /// <summary>
        /// Stored as a byte, so it is limited to 0–255, unlike the other numeric settings, which
        /// are ints.
        /// </summary>
        private byte _daylightRegulationCutoff;
        private int _group1SwitchOnLevel, _group2SwitchOnLevel, _group3SwitchOnLevel,
            _group4SwitchOnLevel, _group5SwitchOnLevel;
        /// <summary>
        /// Backing field for a property with no getter or setter in this part of the class.
        /// </summary>
        private bool _configuringAllowed;
        private bool _hasGroupBasedLinking, _hasModeBasedLinking, _hasGroup5;

        #endregion fields for properties.

        #region controls.

        private ZentevikComboBox cboLightStatus;
        private ZentevikComboBox cboGroup4OccupancyMode;
        private ZentevikComboBox cboGroup3OccupancyMode;
        private ZentevikComboBox cboGroup2OccupancyMode;
        private ZentevikComboBox cboGroup1OccupancyMode;
        private ZentevikCheckBox chkGroup1DaylightOverride;
        private ZentevikCheckBox chkGroup2DaylightOverride;
        private ZentevikCheckBox chkGroup3DaylightOverride;
        private ZentevikCheckBox chkGroup4DaylightOverride;
        private ZentevikCheckBox chkGroup5DaylightOverride;
        private ZentevikCheckBox chkGroup5DaylightSwitching;
        private ZentevikCheckBox chkGroup4DaylightSwitching;
        private ZentevikCheckBox chkGroup3DaylightSwitching;
        private ZentevikCheckBox chkGroup2DaylightSwitching;
        private ZentevikCheckBox chkGroup1DaylightSwitching;
        private ZentevikCheckBox chkGroup5DaylightRegulation;
        private ZentevikCheckBox chkGroup4DaylightRegulation;
        private ZentevikCheckBox chkGroup3DaylightRegulation;
        private ZentevikCheckBox chkGroup2DaylightRegulation;
        private ZentevikCheckBox chkGroup1DaylightRegulation;
        private ZentevikComboBox cboGroup4DaylightOffset;
        private ZentevikComboBox cboGroup3DaylightOffset;
        private ZentevikComboBox cboGroup2DaylightOffset;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private ZentevikTextBox tbCalibratedSetpoint;
        private ZentevikTextBox tbDwellTime;
        private ZentevikTextBox tbGroup1SwitchOnLevel;
        private ZentevikTextBox tbGroup2SwitchOnLevel;
        private ZentevikTextBox tbGroup3SwitchOnLevel;
        private ZentevikTextBox tbGroup4SwitchOnLevel;
        private ZentevikTextBox tbHoldTime;
        private ZentevikTextBox tbBackgroundLevel;
        private ZentevikTextBox tbProlongTime;
        private ZentevikTextBox tbSmartTime;
        private ZentevikCheckBox chkProlongTimeInfinite;
        private System.Windows.Forms.TableLayoutPanel tlpGroupBasedLinking;
        private ZentevikComboBox cboBaseGroup;
        private ZentevikComboBox cboSecondaryGroup;
        private ZentevikGroupBox gbGroupBasedLinking;
        private ZentevikTextBox tbGroup5SwitchOnLevel;
        private ZentevikComboBox cboGroup5DaylightOffset;
        private ZentevikComboBox cboGroup5OccupancyMode;
        private ZentevikGroupBox gbModeBasedLink;
        private System.Windows.Forms.TableLayoutPanel tableModeBasedLinking;
        private ZentevikLabel zentevikLabel1;
        private ZentevikLabel lblGroup5;
        private ZentevikLabel lblGroup5DaylightOffsetUnit;
        private ZentevikLabel lblGroup5SwitchOnLevelUnit;
        private ZentevikLabel lblGraceTimer;
        private ZentevikLabel lblRetentionTime;
        private ZentevikComboBox cboGraceTimer;
        private ZentevikLabel lblGraceTimerUnit;
        private ZentevikCheckBox chkGraceFading;
        private ZentevikComboBox cboRetentionTime;
        private ZentevikLabel lblRetentionTimeUnit;
        private ZentevikTextBox tbDaylightRegulationCutoff;

        #endregion controls.

        #region properties.

        /// <summary>
        /// When this value actually changes, the setter calls UpdateLinkingRows; setting the same
        /// value again does nothing.
        /// </summary>
        public bool HasGroupBasedLinking
        {
            get
            {
                EnsureNotDisposed();
                return _hasGroupBasedLinking;
            }
            set
            {
                EnsureNotDisposed();
                if (_hasGroupBasedLinking != value)
                {
                    _hasGroupBasedLinking = value;
                    // Called only after the field is updated, so UpdateLinkingRows sees the new
                    // flag value.
                    UpdateLinkingRows();
                }
            }
        }

        public bool HasModeBasedLinking
        {
            get
            {
                EnsureNotDisposed();
                return _hasModeBasedLinking;
            }
            set
            {
                EnsureNotDisposed();
                if (_hasModeBasedLinking != value)
                {
                    _hasModeBasedLinking = value;
                    UpdateLinkingRows();
                }
            }
        }

        /// <summary>
        /// Shares UpdateLinkingRows with the two linking flags, so toggling group 5 runs the same
        /// row update as toggling either linking mode.
        /// </summary>
        public bool HasGroup5
        {
            get
            {
                EnsureNotDisposed();
                return _hasGroup5;
            }
            set
            {
                EnsureNotDisposed();
                if (_hasGroup5 != value)
                {
                    _hasGroup5 = value;
                    UpdateLinkingRows();
                }
            }
        }

        /// <summary>
        /// The getter returns the last value set through this property, not the current text of
        /// tbHoldTime. Text typed into the box is not parsed back into _holdTime here.
        /// </summary>
        public int HoldTimer
        {
            get
            {
                EnsureNotDisposed();
                return _holdTime;
            }
            set
            {
                EnsureNotDisposed();
                // Repeated sets are ignored. For example, setting 30 twice writes "30" to
                // tbHoldTime only once, because the second call finds _holdTime already equal to
                // 30.
                if (_holdTime != value)
                {
                    _holdTime = value;
                    // The lambda captures value rather than reading _holdTime, so the text shown
                    // is the value passed to this particular set call.
                    Threading.ExecuteAction(() => tbHoldTime.Text = value.ToString(), this);
                }
            }
        }

        /// <summary>
        ///     Forwards this value to the <see cref="tbHoldTime" />.
        /// </summary>
        public BorderStatus HoldTimerStatus
        {
            // The getter reads WidgetStatus straight from the text box without going through
            // Threading.ExecuteAction, whereas the setter does use it.
            get
            {
                EnsureNotDisposed();
                return tbHoldTime.WidgetStatus;
            }
            // No equality check here: every set forwards the status, even if it is unchanged.
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => tbHoldTime.WidgetStatus = value, this);
            }
        }

        /// <summary>
        ///     Forwards this value to the <see cref="_holdTimeDecorator" />.
        /// </summary>
        public string HoldTimerStatusMessage
        {
            // The message lives only in the decorator; the control keeps no copy of it, so reads
            // always reflect the decorator's current StatusMessage.
            get
            {
                EnsureNotDisposed();
                return _holdTimeDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => _holdTimeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        ///     Determines if the <see cref="chkProlongTimeInfinite" /> is checked.
        /// </summary>
        public bool ProlongTimerInfiniteChecked
        {
            // Reads and writes the check box state directly, with no backing field. In this class
            // it is independent of ProlongTimer, so checking it does not change _prolongTime.
            get
            {
                EnsureNotDisposed();
                return chkProlongTimeInfinite.Checked;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkProlongTimeInfinite.Checked = value, this);
            }
        }

        public int ProlongTimer
        {
            get
            {
                EnsureNotDisposed();
                return _prolongTime;
            }
            set
            {
                EnsureNotDisposed();
                // Uses the same pattern as HoldTimer: the field is updated first and the text box
                // is refreshed only on an actual change.
                if (_prolongTime != value)
                {
                    _prolongTime = value;
                    // The value is formatted with int.ToString(), so tbProlongTime receives a
                    // plain decimal string such as "120".
                    Threading.ExecuteAction(() => tbProlongTime.Text = value.ToString(), this);
                }
            }
        }

        #endregion
    }
}
