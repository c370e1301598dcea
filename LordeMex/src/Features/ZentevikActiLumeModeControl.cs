/*
 * Builds a Windows Forms editor of combo boxes and check boxes for timers, light status,
 * background level, retention time, per-group settings for five groups, and two linking group
 * boxes. The constructor first creates the designer widgets, then wraps each editable widget in a
 * ZentevikStatusDecorator, populates them, and shows or hides most of them while collapsing table
 * rows and columns according to fullFunctionality. Last, it loads one placeholder entry into each
 * list through the same setters used for real values. Public properties such as HoldTimer expose
 * one editor's selected value, border status and status message. Each property checks disposal
 * first and sends widget writes through Threading.ExecuteAction with this control. Widgets,
 * decorators and visibility lines are paired one to one, so adding a setting means adding all
 * three together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Created empty in the constructor, before InitializeComponent runs; maps an int key to a
        /// ComboBox.
        /// </summary>
        private readonly Dictionary<int, ComboBox> _linkingBoxes;
        /// <summary>
        /// Each decorator field is given exactly one designer widget in the constructor and is
        /// read-only afterwards. As HoldTimerStatusMessage shows, status messages are kept on the
        /// decorator rather than on the widget.
        /// </summary>
        private readonly ZentevikStatusDecorator _holdTimerDecorator;
        private readonly ZentevikStatusDecorator _prolongTimerDecorator;
        private readonly ZentevikStatusDecorator _smartTimerDecorator;
        private readonly ZentevikStatusDecorator _graceTimerDecorator;
        private readonly ZentevikStatusDecorator _lightStatusDecorator;
        private readonly ZentevikStatusDecorator _backgroundLevelDecorator;
        private readonly ZentevikStatusDecorator _graceFadingDecorator;
        private readonly ZentevikStatusDecorator _retentionTimeDecorator;
        /// <summary>
        /// The per-group decorators come in sets of five, one for each group column of the table.
        /// </summary>
        private readonly ZentevikStatusDecorator _group1OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _group2OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _group3OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _group4OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _group5OccupancyModeDecorator;
        private readonly ZentevikStatusDecorator _group1DaylightOverrideDecorator;
        private readonly ZentevikStatusDecorator _group2DaylightOverrideDecorator;
        private readonly ZentevikStatusDecorator _group3DaylightOverrideDecorator;
        private readonly ZentevikStatusDecorator _group4DaylightOverrideDecorator;
        private readonly ZentevikStatusDecorator _group5DaylightOverrideDecorator;
        private readonly ZentevikStatusDecorator _group1ActivateRegulationDecorator;
        private readonly ZentevikStatusDecorator _group2ActivateRegulationDecorator;
        private readonly ZentevikStatusDecorator _group3ActivateRegulationDecorator;
        private readonly ZentevikStatusDecorator _group4ActivateRegulationDecorator;
        private readonly ZentevikStatusDecorator _group5ActivateRegulationDecorator;
        private readonly ZentevikStatusDecorator _group1DaylightSwitchingDecorator;
        private readonly ZentevikStatusDecorator _group2DaylightSwitchingDecorator;
        private readonly ZentevikStatusDecorator _group3DaylightSwitchingDecorator;
        private readonly ZentevikStatusDecorator _group4DaylightSwitchingDecorator;
        private readonly ZentevikStatusDecorator _group5DaylightSwitchingDecorator;
        private readonly ZentevikStatusDecorator _group1DaylightRegulationDecorator;
        private readonly ZentevikStatusDecorator _group2DaylightRegulationDecorator;
        private readonly ZentevikStatusDecorator _group3DaylightRegulationDecorator;
        private readonly ZentevikStatusDecorator _group4DaylightRegulationDecorator;
        private readonly ZentevikStatusDecorator _group5DaylightRegulationDecorator;
        /// <summary>
        /// Only groups 2 to 5 have a daylight offset editor, so there is no group 1 offset
        /// decorator, combo box or unit label.
        /// </summary>
        private readonly ZentevikStatusDecorator _group2DaylightOffsetDecorator;
        private readonly ZentevikStatusDecorator _group3DaylightOffsetDecorator;
        private readonly ZentevikStatusDecorator _group4DaylightOffsetDecorator;
        private readonly ZentevikStatusDecorator _group5DaylightOffsetDecorator;
        /// <summary>
        /// These two wrap the linking group boxes themselves, not a widget inside them.
        /// </summary>
        private readonly ZentevikStatusDecorator _modeBasedLinkingDecorator;
        private readonly ZentevikStatusDecorator _groupBasedLinkingDecorator;
        /// <summary>
        /// Not assigned in the constructor, so it starts at the default 0.
        /// </summary>
        private int _prolongTimerValue;
        /// <summary>
        /// True unless CommonStrings.ConfiguringAllowed equals the string "0". It is computed once
        /// at construction, so a later change to that setting does not update this field.
        /// </summary>
        private bool _configuringAllowed;
        /// <summary>
        /// Designer widgets are assigned by InitializeComponent, not where they are declared, so
        /// they stay null until that call returns.
        /// </summary>
        private ZentevikLabel lblHoldTimer;
        private ZentevikLabel lblProlongTimer;
        private ZentevikLabel lblSmartTimer;
        private ZentevikLabel lblGraceTimer;
        private ZentevikLabel lblLightStatus;
        private ZentevikComboBox cboHoldTimer;
        private ZentevikComboBox cboProlongTimer;
        private ZentevikComboBox cboSmartTimer;
        private ZentevikComboBox cboGraceTimer;
        private ZentevikComboBox cboLightStatus;
        private ZentevikLabel lblGroup1;
        private ZentevikLabel lblGroup2;
        private ZentevikLabel lblGroup3;
        private ZentevikLabel lblGroup4;
        private ZentevikComboBox cboGroup4OccupancyMode;
        private ZentevikComboBox cboGroup3OccupancyMode;
        private ZentevikComboBox cboGroup2OccupancyMode;
        private ZentevikComboBox cboGroup1OccupancyMode;
        private ZentevikLabel lblOccupancyMode;
        private ZentevikLabel lblDaylightOverride;
        private ZentevikLabel lblDaylightSwitching;
        private ZentevikLabel lblDaylightRegulation;
        private ZentevikCheckBox chkGroup1DaylightOverride;
        private ZentevikCheckBox chkGroup2DaylightOverride;
        private ZentevikCheckBox chkGroup3DaylightOverride;
        private ZentevikCheckBox chkGroup4DaylightOverride;
        private ZentevikCheckBox chkGroup4DaylightSwitching;
        private ZentevikCheckBox chkGroup3DaylightSwitching;
        private ZentevikCheckBox chkGroup2DaylightSwitching;
        private ZentevikCheckBox chkGroup1DaylightSwitching;
        private ZentevikCheckBox chkGroup4DaylightRegulation;
        private ZentevikCheckBox chkGroup3DaylightRegulation;
        private ZentevikCheckBox chkGroup2DaylightRegulation;
        private ZentevikCheckBox chkGroup1DaylightRegulation;
        private ZentevikLabel lblDaylightOffset;
        private ZentevikComboBox cboGroup4DaylightOffset;
        private ZentevikComboBox cboGroup3DaylightOffset;
        private ZentevikComboBox cboGroup2DaylightOffset;
        private ZentevikLabel lblHoldTimerUnit;
        private ZentevikLabel lblProlongTimerUnit;
        private ZentevikLabel lblSmartTimerUnit;
        private ZentevikLabel lblGraceTimerUnit;
        /// <summary>
        /// The main grid. The constructor indexes its RowStyles and ColumnStyles by position, so
        /// inserting or removing a row or column in the designer shifts which band gets collapsed.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel;
        private ZentevikLabel lblGroup4DaylightOffsetUnit;
        private ZentevikLabel lblGroup3DaylightOffsetUnit;
        private ZentevikLabel lblGroup2DaylightOffsetUnit;
        private ZentevikCheckBox chkGraceFading;
        private ZentevikLabel lblBackgroundLevel;
        private ZentevikComboBox cboBackgroundLevel;
        private ZentevikLabel lblBackgroundLevelUnit;
        private ZentevikLabel lblRetentionTime;
        private ZentevikLabel lblRetentionTimeUnit;
        private ZentevikComboBox cboRetentionTime;
        private ZentevikLabel lblActivate;
        private ZentevikCheckBox chkGroup1Activate;
        private ZentevikCheckBox chkGroup2Activate;
        private ZentevikCheckBox chkGroup3Activate;
        private ZentevikCheckBox chkGroup4Activate;
        private ZentevikComboBox cboGroup5OccupancyMode;
        private ZentevikLabel lblGroup5;
        private ZentevikCheckBox chkGroup5DaylightOverride;
        private ZentevikCheckBox chkGroup5Activate;
        private ZentevikCheckBox chkGroup5DaylightSwitching;
        private ZentevikCheckBox chkGroup5DaylightRegulation;
        private ZentevikComboBox cboGroup5DaylightOffset;
        private ZentevikLabel lblGroup5DaylightOffsetUnit;
        /// <summary>
        /// Both linking group boxes have their own tables and are hidden together with the other
        /// full-only widgets.
        /// </summary>
        private ZentevikGroupBox gbModeBasedLink;
        private TableLayoutPanel tableModeBasedLinking;
        private ZentevikGroupBox gbGroupBasedLinking;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel zentevikLabel1;
        private ZentevikLabel zentevikLabel2;
        private ZentevikComboBox cboBaseGroup;
        private ZentevikComboBox cboSecondaryGroup;
        private ZentevikLabel zentevikLabel3;

        /// <summary>
        /// fullFunctionality chooses between the full editor and a reduced view. It is applied only
        /// in this constructor, by setting Visible flags and table sizes once.
        /// </summary>
        public ZentevikActiLumeModeControl(bool fullFunctionality)
        {
            _linkingBoxes = new Dictionary<int, ComboBox>();
            _configuringAllowed = !CommonStrings.ConfiguringAllowed.Equals("0");

            // This call must come before the decorators are built. The widget fields are assigned
            // only inside it, so building a decorator earlier would pass it null.
            InitializeComponent();

            // One decorator per editable widget, built in the same order as the field declarations
            // and each given its own widget.
            _holdTimerDecorator = new ZentevikStatusDecorator(cboHoldTimer);
            _prolongTimerDecorator = new ZentevikStatusDecorator(cboProlongTimer);
            _smartTimerDecorator = new ZentevikStatusDecorator(cboSmartTimer);
            _graceTimerDecorator = new ZentevikStatusDecorator(cboGraceTimer);
            _lightStatusDecorator = new ZentevikStatusDecorator(cboLightStatus);
            _backgroundLevelDecorator = new ZentevikStatusDecorator(cboBackgroundLevel);
            _graceFadingDecorator = new ZentevikStatusDecorator(chkGraceFading);
            _retentionTimeDecorator = new ZentevikStatusDecorator(cboRetentionTime);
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
            _group1ActivateRegulationDecorator = new ZentevikStatusDecorator(chkGroup1Activate);
            _group2ActivateRegulationDecorator = new ZentevikStatusDecorator(chkGroup2Activate);
            _group3ActivateRegulationDecorator = new ZentevikStatusDecorator(chkGroup3Activate);
            _group4ActivateRegulationDecorator = new ZentevikStatusDecorator(chkGroup4Activate);
            _group5ActivateRegulationDecorator = new ZentevikStatusDecorator(chkGroup5Activate);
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
            // The linking decorators receive group boxes, not input widgets, so a status here
            // covers a whole panel.
            _modeBasedLinkingDecorator = new ZentevikStatusDecorator(gbModeBasedLink);
            _groupBasedLinkingDecorator = new ZentevikStatusDecorator(gbGroupBasedLinking);

            // Runs after every decorator exists and before the visibility and default-value steps,
            // so whatever it loads is in place before widgets are hidden.
            PopulateControls();

            // With fullFunctionality false, every widget switched from here on is hidden; with
            // true, they stay visible. Labels, combo boxes and unit labels are switched together
            // so that no row keeps a caption without its input.
            lblHoldTimer.Visible = fullFunctionality;
            cboHoldTimer.Visible = fullFunctionality;
            lblHoldTimerUnit.Visible = fullFunctionality;
            lblProlongTimer.Visible = fullFunctionality;
            cboProlongTimer.Visible = fullFunctionality;
            lblProlongTimerUnit.Visible = fullFunctionality;
            lblSmartTimer.Visible = fullFunctionality;
            cboSmartTimer.Visible = fullFunctionality;
            lblSmartTimerUnit.Visible = fullFunctionality;
            lblGraceTimer.Visible = fullFunctionality;
            cboGraceTimer.Visible = fullFunctionality;
            lblGraceTimerUnit.Visible = fullFunctionality;
            chkGraceFading.Visible = fullFunctionality;
            lblLightStatus.Visible = fullFunctionality;
            cboLightStatus.Visible = fullFunctionality;
            lblBackgroundLevel.Visible = fullFunctionality;
            cboBackgroundLevel.Visible = fullFunctionality;
            lblBackgroundLevelUnit.Visible = fullFunctionality;
            lblRetentionTime.Visible = fullFunctionality;
            cboRetentionTime.Visible = fullFunctionality;
            lblRetentionTimeUnit.Visible = fullFunctionality;
            // Hiding controls alone would leave empty bands in the TableLayoutPanel, so in reduced
            // mode rows 9 and 11 get height 0. In full mode each is set back to 25, for example
            // RowStyles[9].Height = 25.
            tableLayoutPanel.RowStyles[9].Height = fullFunctionality ? 25 : 0;
            tableLayoutPanel.RowStyles[11].Height = fullFunctionality ? 25 : 0;
            // The group header labels and occupancy mode combo boxes follow the same flag, so the
            // whole per-group grid disappears in reduced mode.
            lblGroup1.Visible = fullFunctionality;
            lblGroup2.Visible = fullFunctionality;
            lblGroup3.Visible = fullFunctionality;
            lblGroup4.Visible = fullFunctionality;
            lblGroup5.Visible = fullFunctionality;
            cboGroup1OccupancyMode.Visible = fullFunctionality;
            cboGroup2OccupancyMode.Visible = fullFunctionality;
            cboGroup3OccupancyMode.Visible = fullFunctionality;
            cboGroup4OccupancyMode.Visible = fullFunctionality;
            cboGroup5OccupancyMode.Visible = fullFunctionality;
            // Columns are handled the same way as rows. In full mode column 14 gets width 20 and
            // column 15 width 26; in reduced mode both become 0.
            tableLayoutPanel.ColumnStyles[14].Width = fullFunctionality ? 20 : 0;
            tableLayoutPanel.ColumnStyles[15].Width = fullFunctionality ? 26 : 0;
            lblActivate.Visible = fullFunctionality;
            chkGroup1Activate.Visible = fullFunctionality;
            chkGroup2Activate.Visible = fullFunctionality;
            chkGroup3Activate.Visible = fullFunctionality;
            chkGroup4Activate.Visible = fullFunctionality;
            chkGroup5Activate.Visible = fullFunctionality;
            lblDaylightOverride.Visible = fullFunctionality;
            chkGroup1DaylightOverride.Visible = fullFunctionality;
            chkGroup2DaylightOverride.Visible = fullFunctionality;
            chkGroup3DaylightOverride.Visible = fullFunctionality;
            chkGroup4DaylightOverride.Visible = fullFunctionality;
            chkGroup5DaylightOverride.Visible = fullFunctionality;
            lblDaylightSwitching.Visible = fullFunctionality;
            chkGroup1DaylightSwitching.Visible = fullFunctionality;
            chkGroup2DaylightSwitching.Visible = fullFunctionality;
            chkGroup3DaylightSwitching.Visible = fullFunctionality;
            chkGroup4DaylightSwitching.Visible = fullFunctionality;
            chkGroup5DaylightSwitching.Visible = fullFunctionality;
            lblDaylightRegulation.Visible = fullFunctionality;
            chkGroup1DaylightRegulation.Visible = fullFunctionality;
            chkGroup2DaylightRegulation.Visible = fullFunctionality;
            chkGroup3DaylightRegulation.Visible = fullFunctionality;
            chkGroup4DaylightRegulation.Visible = fullFunctionality;
            chkGroup5DaylightRegulation.Visible = fullFunctionality;
            lblDaylightOffset.Visible = fullFunctionality;
            // Group 1 has no offset widget, so this block covers groups 2 to 5 only.
            cboGroup2DaylightOffset.Visible = fullFunctionality;
            cboGroup3DaylightOffset.Visible = fullFunctionality;
            cboGroup4DaylightOffset.Visible = fullFunctionality;
            cboGroup5DaylightOffset.Visible = fullFunctionality;
            lblGroup2DaylightOffsetUnit.Visible = fullFunctionality;
            lblGroup3DaylightOffsetUnit.Visible = fullFunctionality;
            lblGroup4DaylightOffsetUnit.Visible = fullFunctionality;
            lblGroup5DaylightOffsetUnit.Visible = fullFunctionality;
            // In full mode, row 17 returns to 25 and row 67 is set to 333, the largest band the
            // constructor resizes. In reduced mode both are 0.
            tableLayoutPanel.RowStyles[17].Height = fullFunctionality ? 25 : 0;
            tableLayoutPanel.RowStyles[67].Height = fullFunctionality ? 333 : 0;
            // Both linking group boxes are hidden as whole units, so their inner tables need no
            // separate handling.
            gbModeBasedLink.Visible = fullFunctionality;
            gbGroupBasedLinking.Visible = fullFunctionality;

            // Populate with default values
            SetHoldTimerValues(new Dictionary<int, string> { { 2, string.Empty } });
            // These calls run after the visibility step, so hidden widgets still receive their
            // entries. Each setter, including the hold timer call above, gets its own new
            // one-entry dictionary with key 2 and empty text, so no two lists share one instance.
            SetProlongTimerValues(new Dictionary<int, string> { { 2, string.Empty } });
            SetSmartTimerValues(new Dictionary<int, string> { { 2, string.Empty } });
            SetGraceTimerValues(new Dictionary<int, string> { { 2, string.Empty } });
            SetLightStatusValues(new Dictionary<int, string> { { 2, string.Empty } });
            SetBackgroundLevels(new Dictionary<int, string> { { 2, string.Empty } });
            SetRetentionTimes(new Dictionary<int, string> { { 2, string.Empty } });
            SetOccupancyModes(new Dictionary<int, string> { { 2, string.Empty } });
            SetDaylightRegulationOffsets(new Dictionary<int, string> { { 2, string.Empty } });
            SetModeBasedLinkingOptions(new Dictionary<int, string> { { 2, string.Empty } });
            SetGroupBasedLinkingOptions(new Dictionary<int, string> { { 2, string.Empty } });
        }

        /// <summary>
        /// Selected hold timer value as an int, read from and written to cboHoldTimer.
        /// </summary>
        public int HoldTimer
        {
            // ThrowIfDisposed runs before anything else, so a read after disposal fails instead of
            // touching a disposed combo box.
            get
            {
                ThrowIfDisposed();
                // -1 is both the starting value and the value used when SelectedValue is null.
                // Callers cannot tell "no selection" apart from the action not having assigned a
                // value.
                var value = -1;
                // The (int?) cast unboxes SelectedValue. A boxed int such as 30 gives 30, and null
                // falls through ?? to -1. A value of any other type throws InvalidCastException
                // inside the action. The lambda writes the captured local, and the getter returns
                // whatever that local holds when ExecuteAction returns.
                Threading.ExecuteAction(() => value = (int?)cboHoldTimer.SelectedValue ?? -1, this);
                return value;
            }
            set
            {
                ThrowIfDisposed();
                // The int is boxed and assigned to SelectedValue. Which item becomes selected
                // depends on how the combo box maps its items to values.
                Threading.ExecuteAction(() => cboHoldTimer.SelectedValue = value, this);
            }

        }

        /// <summary>
        /// Border status of the hold timer combo box, stored on the widget through WidgetStatus and
        /// kept separately from the message held by the decorator.
        /// </summary>
        public BorderStatus HoldTimerStatus
        {
            get
            {
                ThrowIfDisposed();
                // Read directly from the widget, while the setter goes through
                // Threading.ExecuteAction.
                return cboHoldTimer.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                // Only the widget's border status changes here; the decorator's StatusMessage is
                // left as it was.
                Threading.ExecuteAction(() => cboHoldTimer.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Text attached to the hold timer's decorator. Setting it leaves HoldTimerStatus
        /// unchanged, and setting HoldTimerStatus leaves it unchanged.
        /// </summary>
        public string HoldTimerStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // Returned straight from the decorator without going through
                // Threading.ExecuteAction.
                return _holdTimerDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                // Follows the same pattern as the other setters: check disposal, then hand the
                // assignment to Threading.ExecuteAction with this control.
                Threading.ExecuteAction(() => _holdTimerDecorator.StatusMessage = value, this);
            }
        }
    }
}
