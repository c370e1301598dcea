/*
 * Edits a dimming schedule: a DataTable of time, fade time and output level shown in a grid, plus
 * a midnight-line number and checkboxes for enabling, time-based mode and override. Data flows
 * both ways: a host assigns DynadimmerSchedule, which is copied into _values and copied again by
 * Update into the grid's data source. Grid edits flow back through GetDataGridValues into _values
 * and raise ValuesChanged. The add-scene and new-schedule buttons only raise events for the host.
 * The midnight line lives in the LocationViewModel's Width, mirrored in the numeric box. Every
 * property accessor calls CheckDisposedStatus first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LordeMex.Properties;
using Utility;
using System.Runtime.InteropServices;


namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDynadimmerTableControl : UserControl, IDynadimmerCommon
    {
        /// <summary>
        /// These names serve both as DataTable column names and as grid column keys;
        /// UpdateFadeTimeColumn finds the fade column by SCENE_FADE_TIME.
        /// </summary>
        public const string SCENE_TIME = "Time (hh:mm)";
        public const string SCENE_FADE_TIME = "Fade time (s)";
        public const string SCENE_DIM_LEVEL = "Output level (%)";
        protected ZentevikDataGridView zentevikDataGridView1;

        /// <summary>
        /// Each decorator wraps one group box and holds its status message; both are disposed in
        /// Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _tableDecorator;
        private readonly ZentevikStatusDecorator _locationDecorator;
        private readonly ToolTip _toolTip;
        /// <summary>
        /// Width holds the midnight-line value that MidnightLine reads; Scores is refilled by
        /// SetMidnightCountries.
        /// </summary>
        private LocationViewModel _locationVm;
        /// <summary>
        /// Holds the schedule reported to the host; the grid is bound to a separate copy, and
        /// GetDataGridValues rewrites this table from the grid.
        /// </summary>
        private DataTable _values;

        private bool _showTimeBased;
        private bool _showEnabled;
        private bool _showFadeTime;
        private bool _dynadimOverride;
        private bool _overrideHandledByInterfaceSelection;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        /// <summary>
        /// Left at 0 unless set, and Update enables the add button only while Rows.Count &lt; this,
        /// so with 0 the button stays disabled.
        /// </summary>
        private int _maxNumberOfScenes;

        private TableLayoutPanel tableLayoutPanelOne;
        private ZentevikCheckBox chkEnabled;
        private ZentevikGroupBox locationGroupBox;
        private TableLayoutPanel tableLayoutPanelFive;
        private ZentevikButton btnCustomCalculation;
        private ZentevikGroupBox scheduleGroupBox;
        private TableLayoutPanel tableLayoutPanelTwo;
        private ZentevikButton btnNewSchedule;
        private ZentevikButton btnAddScene;
        private ZentevikButton btnDeleteScene;
        private ZentevikCheckBox chkTimeBased;
        private ZentevikLabel zentevikLabel1;
        private ZentevikNumericUpDown zentevikNumericUpDown1;
        private ZentevikCheckBox chkOverride;
        private TableLayoutPanel tlpOverrideNote;
        private PictureBox pictureBoxOverrideNote;
        private ZentevikLabel lblOverrideNote;

        public ZentevikDynadimmerTableControl()
        {
            _toolTip = new ToolTip();
            // _values and the grid each get their own empty table with the three-column schema, so
            // they never share rows.
            _values = GetDimmingScheduleTable();
            _showTimeBased = false;
            _showEnabled = false;
            _showFadeTime = false;
            _dynadimOverride = false;
            _enablingAllowed = false;
            _configuringAllowed = false;
            InitializeComponent();

            // Runs after InitializeComponent because the tooltips and decorators need the controls
            // it creates.
            _toolTip.SetToolTip(btnNewSchedule, ZentevikDynadimmerStrings.mcf);
            _tableDecorator = new ZentevikStatusDecorator(scheduleGroupBox);
            _locationDecorator = new ZentevikStatusDecorator(locationGroupBox);
            _locationVm = new LocationViewModel();
            zentevikDataGridView1.DataSource = GetDimmingScheduleTable();
            _toolTip.SetToolTip(btnCustomCalculation, ZentevikDynadimmerStrings.mcg);
            _toolTip.SetToolTip(btnDeleteScene, ZentevikDynadimmerStrings.mch);
            _toolTip.SetToolTip(btnAddScene, ZentevikDynadimmerStrings.mce);
        }
        
        #region Events

        public event EventHandler AddSceneEvent;
        public event EventHandler NewScheduleEvent;
        public event EventHandler ValuesChanged;
        public event EventHandler FeatureEnabledChanged;
        public event EventHandler<EventArgs> MidnightLineChanged;
        public event EventHandler TimeBasedChanged;
        public event EventHandler OverrideChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The getter reads the view model's Width, not the numeric box.
        /// </summary>
        public int MidnightLine
        {
            get
            {
                CheckDisposedStatus();
                return _locationVm.Width;
            }
            set
            {
                // The box's bounds are read through Threading.ExecuteAction and passed with the
                // value to Validation.Clip; the result goes to the box, then Width, then
                // MidnightLineChanged. Writing the box can run
                // zentevikNumericUpDown1_ValueChanged, which calls this setter again.
                CheckDisposedStatus();
                decimal upDownMin = 0,
                    upDownMax = 0;

                Threading.ExecuteAction(() => upDownMin = zentevikNumericUpDown1.Minimum, this);
                Threading.ExecuteAction(() => upDownMax = zentevikNumericUpDown1.Maximum, this);
                int midnightLine = Convert.ToInt32(Validation.Clip(value, upDownMin, upDownMax));
                Threading.ExecuteAction(() => zentevikNumericUpDown1.Value = midnightLine, this);
                LocationVm.Width = midnightLine;
                OnMidnightLineChanged();
            }
        }

        /// <summary>
        /// Only the getter is overridden, so the designer's BackColor assignment still reaches the
        /// base setter, but reads always return the color-scheme background.
        /// </summary>
        [Description("Back Color.")]
        [Category("Appearance")]
        public override Color BackColor
        {
            get
            {
                CheckDisposedStatus();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        /// <summary>
        /// Assigning the same value does nothing; a change refreshes the controls through
        /// UpdateControls on the control's thread.
        /// </summary>
        [Description("Can enable and disable")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool EnablingAllowed
        {
            get
            {
                CheckDisposedStatus();
                return _enablingAllowed;
            }

            set
            {
                CheckDisposedStatus();

                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        [Description("Can configure")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposedStatus();
                return _configuringAllowed;
            }

            set
            {
                CheckDisposedStatus();

                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        public BorderStatus MidnightLineStatus
        {
            get
            {
                CheckDisposedStatus();
                return locationGroupBox.WidgetStatus;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => locationGroupBox.WidgetStatus = value, this);
            }
        }

        public string MidnightLineStatusMessage
        {
            get
            {
                CheckDisposedStatus();
                return _locationDecorator.StatusMessage;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => _locationDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Setting this does not refresh btnAddScene; the limit takes effect at the next Update or
        /// scene deletion.
        /// </summary>
        public int MaxNumberOfScenes
        {
            get
            {
                CheckDisposedStatus();
                return _maxNumberOfScenes;
            }
            set
            {
                CheckDisposedStatus();
                _maxNumberOfScenes = value;
            }
        }

        /// <summary>
        /// The getter returns the internal table itself, so a caller changing it changes _values
        /// directly.
        /// </summary>
        public DataTable DynadimmerSchedule
        {
            get
            {
                CheckDisposedStatus();
                return _values;
            }

            set
            {
                CheckDisposedStatus();

                // An equal table is ignored so the grid is not rebound; otherwise a copy is
                // stored, so later changes to the caller's table do not reach this control.
                if (Validation.DataTablesEqual(value, _values))
                    return;

                _values = value.Copy();
                Threading.ExecuteAction(Update, this);
            }
        }

        public BorderStatus DynadimmerScheduleStatus
        {
            get
            {
                CheckDisposedStatus();
                return scheduleGroupBox.WidgetStatus;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => scheduleGroupBox.WidgetStatus = value, this);
            }
        }

        public string DynadimmerScheduleStatusMessage
        {
            get
            {
                CheckDisposedStatus();
                return _tableDecorator.StatusMessage;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => _tableDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The setter is ignored while ShowEnabled is false; the getter still reports the checkbox
        /// state.
        /// </summary>
        public bool FeatureEnabled
        {
            get
            {
                CheckDisposedStatus();
                return chkEnabled.Checked;
            }

            set
            {
                CheckDisposedStatus();

                if (ShowEnabled && chkEnabled.Checked != value)
                {
                    Threading.ExecuteAction(() => chkEnabled.Checked = value, this);
                }
            }
        }

        public bool ShowEnabled
        {
            get
            {
                CheckDisposedStatus();
                return _showEnabled;
            }

            set
            {
                CheckDisposedStatus();

                if (_showEnabled != value)
                {
                    _showEnabled = value;
                    UpdateControls();
                }
            }
        }

        public bool OverrideEnabled
        {
            get
            {
                CheckDisposedStatus();
                return chkOverride.Checked;
            }

            set
            {
                CheckDisposedStatus();

                if (ShowDynadimOverride && chkOverride.Checked != value)
                {
                    Threading.ExecuteAction(() => chkOverride.Checked = value, this);
                }
            }
        }

        public bool ShowDynadimOverride
        {
            get
            {
                CheckDisposedStatus();
                return _dynadimOverride;
            }

            set
            {
                CheckDisposedStatus();

                if (_dynadimOverride != value)
                {
                    _dynadimOverride = value;
                    UpdateControls();
                }
            }
        }

        public bool OverrideHandledByInterfaceSelection
        {
            get
            {
                CheckDisposedStatus();
                return _overrideHandledByInterfaceSelection;
            }

            set
            {
                CheckDisposedStatus();

                if (_overrideHandledByInterfaceSelection != value)
                {
                    _overrideHandledByInterfaceSelection = value;
                    UpdateControls();
                }
            }
        }

        public bool ShowTimeBased
        {
            get
            {
                CheckDisposedStatus();
                return _showTimeBased;
            }

            set
            {
                CheckDisposedStatus();

                if (_showTimeBased != value)
                {
                    _showTimeBased = value;
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// With the time-based checkbox hidden this reports true regardless of the checkbox; the
        /// setter is ignored in that case.
        /// </summary>
        public bool IsTimeBased
        {
            get
            {
                CheckDisposedStatus();
                return ShowTimeBased ? chkTimeBased.Checked : true;
            }
            set
            {
                CheckDisposedStatus();

                if (ShowTimeBased && chkTimeBased.Checked != value)
                {
                    Threading.ExecuteAction(() => chkTimeBased.Checked = value, this);
                }
            }
        }

        /// <summary>
        /// There is no change check, so each assignment reapplies the fade column's visibility.
        /// </summary>
        public bool ShowFadeTime
        {
            get
            {
                CheckDisposedStatus();
                return _showFadeTime;
            }
            set
            {
                CheckDisposedStatus();

                _showFadeTime = value;
                UpdateFadeTimeColumn();
            }
        }

        /// <summary>
        /// Replacing the model pushes its Width through MidnightLine, which updates the box and
        /// raises MidnightLineChanged, and then rebuilds the grid.
        /// </summary>
        private LocationViewModel LocationVm 
        {
            get
            {
                CheckDisposedStatus();
                return _locationVm;
            }
            set
            {
                CheckDisposedStatus();
                _locationVm = value;
                MidnightLine = _locationVm.Width;
                Threading.ExecuteAction(Update, this);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Returns a new table on each call. Column order is fixed: index 0 time, 1 fade time, 2
        /// output level, and Update, CellValidating and the key filter rely on those indexes.
        /// </summary>
        public static DataTable GetDimmingScheduleTable()
        {
            DataTable values = new DataTable();

            values.Columns.Add(SCENE_TIME, typeof(DateTime));
            values.Columns.Add(SCENE_FADE_TIME, typeof(int));
            values.Columns.Add(SCENE_DIM_LEVEL, typeof(int));

            return values;
        }

        /// <summary>
        /// The old entries are cleared, one fixed entry with score 0 is put first, and the given
        /// pairs are appended. ToDictionary throws ArgumentException if a key repeats, including a
        /// key equal to the fixed entry.
        /// </summary>
        public void SetMidnightCountries(Dictionary<string, int> value)
        {
            CheckDisposedStatus();
            LocationVm.Scores.Clear();
            LocationVm.Scores.Add(StringConstants.ltg(37734), 0);
            LocationVm.Scores = LocationVm.Scores.Concat(value)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// Unlike the properties, these write the box directly rather than through
        /// Threading.ExecuteAction, so they must be called on the control's thread.
        /// </summary>
        public void SetMidnightLineMax(int value)
        {
            CheckDisposedStatus();
            zentevikNumericUpDown1.Maximum = value;
        }

        public void SetMidnightLineMin(int value)
        {
            CheckDisposedStatus();
            zentevikNumericUpDown1.Minimum = value;
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// The tooltip and both decorators are released before the base class disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _toolTip.Dispose();
            _tableDecorator.Dispose();
            _locationDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Throws ObjectDisposedException naming the runtime type once the control is disposed.
        /// </summary>
        protected void CheckDisposedStatus()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Rebuilds the grid from _values. EndEdit commits a pending cell edit first; the bound
        /// table is cleared, and if _values is null the grid is left empty.
        /// </summary>
        private void Update()
        {
            DataTable values;

            zentevikDataGridView1.EndEdit();

            if (zentevikDataGridView1.DataSource == null)
                zentevikDataGridView1.DataSource = GetDimmingScheduleTable();

            values = (DataTable)zentevikDataGridView1.DataSource;
            values.Rows.Clear();

            if (_values == null)
                return;

            // The grid gets a fresh copy, so edits change _values only via GetDataGridValues.
            values = _values.Copy();

            zentevikDataGridView1.DataSource = values;

            // Output levels show with at least two digits, so 5 displays as 05.
            zentevikDataGridView1.Columns[2].DefaultCellStyle.Format = "00";
            // For example, with MaxNumberOfScenes 8 and 8 rows the add button is disabled; at 7
            // rows it is enabled.
            btnAddScene.Enabled = zentevikDataGridView1.Rows.Count < MaxNumberOfScenes;

            // Rebinding can recreate the grid columns, so the fade column's visibility is applied
            // again.
            UpdateFadeTimeColumn();
        }

        /// <summary>
        /// Skipped in the designer; the name lookup yields null when no bound column matches, and
        /// then nothing changes.
        /// </summary>
        private void UpdateFadeTimeColumn()
        {
            if (DesignMode)
                return;

            DataGridViewColumn fadeColumn = zentevikDataGridView1.Columns[SCENE_FADE_TIME];

            if (fadeColumn != null)
                fadeColumn.Visible = _showFadeTime;
        }

        /// <summary>
        /// Clears _values and refills it row by row from the grid's table. The integers are parsed
        /// from their string form and the time is cast, so every row needs all three cells filled;
        /// an empty cell makes the parse or cast throw.
        /// </summary>
        private void GetDataGridValues()
        {
            DataRow newRow;

            _values.Clear();

            foreach (DataRow row in ((DataTable)zentevikDataGridView1.DataSource).Rows)
            {
                newRow = _values.NewRow();
                newRow[SCENE_TIME] = (DateTime)row[SCENE_TIME];
                newRow[SCENE_FADE_TIME] = int.Parse(Convert.ToString(row[SCENE_FADE_TIME]));
                newRow[SCENE_DIM_LEVEL] = int.Parse(Convert.ToString(row[SCENE_DIM_LEVEL]));

                _values.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// The dialog works on a new LocationViewModel built from the current one. OK with
        /// IsEnabled adopts the dialog's model; Cancel copies back only its visibility. Any other
        /// result leaves the model unchanged.
        /// </summary>
        private void btnCustomCalculation_Click(object sender, EventArgs e)
        {
            using (LocationSelectorForm locationForm = new LocationSelectorForm(new LocationViewModel(LocationVm)))
            {

                // The box text is compared with a fixed string; any other text counts as a manual
                // edit, and the current model is marked visible before the dialog opens.
                bool manuallyEditedMidnight = zentevikNumericUpDown1.Text != StringConstants.ltg(37705);
                
                if (manuallyEditedMidnight)
                {
                    LocationVm.IsVisible = true;
                }

                DialogResult locationFormDialogResult = locationForm.ShowDialog();

                if (locationFormDialogResult == DialogResult.OK && locationForm.ViewModel.IsEnabled)
                {
                    // Going through the LocationVm setter updates the box, raises
                    // MidnightLineChanged and rebuilds the grid; IsEnabled is then cleared on the
                    // adopted model.
                    LocationVm = locationForm.ViewModel;
                    LocationVm.IsEnabled = false;
                }
                else if (locationFormDialogResult == DialogResult.Cancel)
                {
                    LocationVm.IsVisible = locationForm.ViewModel.IsVisible;
                    LocationVm.IsEnabled = false;
                }
            }
        }

        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e)
        {
            OnFeatureEnabledChanged();
        }

        private void btnNewSchedule_Click(object sender, EventArgs e)
        {
            OnNewScheduleEvent();
        }

        /// <summary>
        /// Commits the edit in progress, removes the selected rows from the grid, then rebuilds
        /// _values from the rows left and raises ValuesChanged.
        /// </summary>
        private void btnDeleteScene_Click(object sender, EventArgs e)
        {
            zentevikDataGridView1.EndEdit();
            // _values is emptied here and refilled by GetDataGridValues below, once the rows are
            // removed.
            _values.Clear();

            foreach (DataGridViewRow row in zentevikDataGridView1.SelectedRows)
            {
                DataGridViewRow tempRow = row;
                zentevikDataGridView1.Rows.Remove(tempRow);
            }

            // Deleting can bring the row count back under MaxNumberOfScenes, so the add button is
            // re-evaluated.
            btnAddScene.Enabled = zentevikDataGridView1.Rows.Count < MaxNumberOfScenes;
            
            // Select the last scene of the previous list.
            if (zentevikDataGridView1.Rows.Count > 0 && zentevikDataGridView1.SelectedRows.Count == 0)
            {
                zentevikDataGridView1.Rows[zentevikDataGridView1.Rows.Count - 1].Selected = true;
            }

            GetDataGridValues();
            OnValuesChanged();
        }

        /// <summary>
        /// The delete button is usable only while at least one row is selected.
        /// </summary>
        private void zentevikDataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            btnDeleteScene.Enabled = (zentevikDataGridView1.SelectedRows.Count > 0);
        }

        /// <summary>
        /// An unparsable entry is not cancelled; the editor text is reset to the cell's current
        /// value, so the edit reverts. For example, "abc" in the output level column puts back the
        /// stored number.
        /// </summary>
        private void zentevikDataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case 0 /*Time*/:
                    DateTime temp;
                    if (!DateTime.TryParse(Convert.ToString(e.FormattedValue), out temp))
                    {
                        // The stored time is shown again in short-time format, the "t" pattern of
                        // the current culture.
                        zentevikDataGridView1.EditingControl.Text = ((DateTime) zentevikDataGridView1[e.ColumnIndex, e.RowIndex].Value).ToString("t");
                    }

                    break;
                default:
                    int integerCheck;
                    if (!Int32.TryParse(Convert.ToString(e.FormattedValue), out integerCheck))
                    {
                        zentevikDataGridView1.EditingControl.Text = zentevikDataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
                    }

                    break;
            }
        }

        /// <summary>
        /// Each committed cell change resyncs the whole of _values from the grid and notifies the
        /// host.
        /// </summary>
        private void zentevikDataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GetDataGridValues();
            OnValuesChanged();
        }

        /// <summary>
        /// UpdateControls runs before the event, so TimeBasedChanged handlers see the refreshed
        /// controls.
        /// </summary>
        private void chkTimeBased_CheckChangedEvent(object sender, EventArgs e)
        {
            UpdateControls();
            OnTimeBasedChanged();
        }

        private void btnAddScene_Click(object sender, EventArgs e)
        {
            OnAddScene();
        }

        private void chkOverride_CheckChangedEvent(object sender, EventArgs e)
        {
            OnOverrideChanged();
        }

        /// <summary>
        /// Blank text in the box is replaced by the stored Width, written with invariant culture.
        /// </summary>
        private void midnightLine_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(zentevikNumericUpDown1.Text))
            {
                zentevikNumericUpDown1.Text = _locationVm.Width.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The grid can reuse its editing control, so the handler is removed before it is added,
        /// which keeps a single subscription.
        /// </summary>
        private void zentevikDataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= zentevikDataGridView1_KeyPress;
            e.Control.KeyPress += zentevikDataGridView1_KeyPress;

        }

        #region Event Functions

        /// <summary>
        /// Each raiser copies the event to a local before the null test, so an unsubscribe between
        /// the test and the call cannot lead to a null invocation.
        /// </summary>
        private void OnMidnightLineChanged()
        {
            EventHandler<EventArgs> handler = MidnightLineChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnNewScheduleEvent()
        {
            EventHandler handler = NewScheduleEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnAddScene()
        {
            EventHandler handler = AddSceneEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        private void OnValuesChanged()
        {
            EventHandler handler = ValuesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnFeatureEnabledChanged()
        {
            EventHandler handler = FeatureEnabledChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnTimeBasedChanged()
        {
            EventHandler handler = TimeBasedChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnOverrideChanged()
        {
            EventHandler handler = OverrideChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Enter validates the focused control; then only digits and backspace get through, and ':'
        /// too in column 0. Typing "12:30" in the time column is accepted, while ':' in a numeric
        /// column is dropped.
        /// </summary>
        private void zentevikDataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            var actionChar = e.KeyChar;
            const char RETURN_KEY = '\r';
            const char BACK_KEY = '\b';

            if (actionChar == RETURN_KEY)
            {
                this.Validate();
            }

            e.Handled = !(char.IsDigit(e.KeyChar) || (e.KeyChar == BACK_KEY));
            if (zentevikDataGridView1.CurrentCell != null)
            {
                int colIndex = zentevikDataGridView1.CurrentCell.ColumnIndex;

                if ((colIndex == 0) && e.KeyChar == ':')
                {
                    e.Handled = false;
                }
            }

            // Tab is also a non-digit and is marked handled; an empty text box gets "0" so the
            // cell is not left blank.
            if (e.KeyChar == (char)Keys.Tab)
            {
                TextBox txtBox = sender as TextBox;

                if (txtBox != null)
                {
                    if (string.IsNullOrEmpty(txtBox.Text))
                    {
                        txtBox.Text = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Removes the subscription made in the Load handler when the parent form closes.
        /// </summary>
        private void ZentevikDynadimmerTableControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            RemoveFormEventHandler();
        }

        private void RemoveFormEventHandler()
        {
            var parent = ParentForm;
            if (parent != null)
            {
                parent.FormClosing -= ZentevikDynadimmerTableControl_FormClosing;
            }
        }

        /// <summary>
        /// Subscribes to the parent form's closing at load; no subscription is made if the control
        /// has no parent form yet.
        /// </summary>
        private void ZentevikDynadimmerTableControl_Load(object sender, EventArgs e)
        {
            var parent = ParentForm;
            if (parent != null)
            {
                parent.FormClosing += ZentevikDynadimmerTableControl_FormClosing;
            }
        }

        /// <summary>
        /// The box value goes through the MidnightLine setter, which re-applies the bounds and
        /// raises MidnightLineChanged. While the model is not enabled it is marked visible and its
        /// Height set to 0.
        /// </summary>
        private void zentevikNumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            int midnightLine = (int)zentevikNumericUpDown1.Value;
            MidnightLine = midnightLine;

            if (!LocationVm.IsEnabled)
            {
                LocationVm.IsVisible = true;
                LocationVm.Height = 0;
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds and lays out the child controls from values in NumericConstants and
        /// StringConstants, and wires the checkbox, button, grid, numeric box and Load handlers
        /// that drive the rest of this class.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZentevikDynadimmerTableControl));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            tableLayoutPanelOne = new TableLayoutPanel();
            chkTimeBased = new ZentevikCheckBox();
            chkEnabled = new ZentevikCheckBox();
            locationGroupBox = new ZentevikGroupBox();
            tableLayoutPanelFive = new TableLayoutPanel();
            zentevikLabel1 = new ZentevikLabel();
            zentevikNumericUpDown1 = new ZentevikNumericUpDown();
            btnCustomCalculation = new ZentevikButton();
            scheduleGroupBox = new ZentevikGroupBox();
            tableLayoutPanelTwo = new TableLayoutPanel();
            btnNewSchedule = new ZentevikButton();
            btnAddScene = new ZentevikButton();
            btnDeleteScene = new ZentevikButton();
            zentevikDataGridView1 = new ZentevikDataGridView();
            chkOverride = new ZentevikCheckBox();
            tlpOverrideNote = new TableLayoutPanel();
            pictureBoxOverrideNote = new PictureBox();
            lblOverrideNote = new ZentevikLabel();
            tableLayoutPanelOne.SuspendLayout();
            locationGroupBox.SuspendLayout();
            tableLayoutPanelFive.SuspendLayout();
            ((ISupportInitialize)zentevikNumericUpDown1).BeginInit();
            scheduleGroupBox.SuspendLayout();
            tableLayoutPanelTwo.SuspendLayout();
            ((ISupportInitialize)zentevikDataGridView1).BeginInit();
            tlpOverrideNote.SuspendLayout();
            ((ISupportInitialize)pictureBoxOverrideNote).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanelOne
            // 
            tableLayoutPanelOne.BackColor = Color.Transparent;
            tableLayoutPanelOne.ColumnCount = NumericConstants.ltj(0);
            tableLayoutPanelOne.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(5)));
            tableLayoutPanelOne.Controls.Add(chkTimeBased, NumericConstants.ltj(2), NumericConstants.ltj(10));
            tableLayoutPanelOne.Controls.Add(chkEnabled, NumericConstants.ltj(2), NumericConstants.ltj(2));
            tableLayoutPanelOne.Controls.Add(locationGroupBox, NumericConstants.ltj(2), NumericConstants.ltj(11));
            tableLayoutPanelOne.Controls.Add(scheduleGroupBox, NumericConstants.ltj(2), NumericConstants.ltj(1));
            tableLayoutPanelOne.Controls.Add(chkOverride, NumericConstants.ltj(2), NumericConstants.ltj(0));
            tableLayoutPanelOne.Controls.Add(tlpOverrideNote, NumericConstants.ltj(2), NumericConstants.ltj(3));
            tableLayoutPanelOne.Dock = (DockStyle)NumericConstants.ltj(1);
            tableLayoutPanelOne.Location = new Point(NumericConstants.ltj(2), NumericConstants.ltj(2));
            tableLayoutPanelOne.Name = StringConstants.ltg(37341);
            tableLayoutPanelOne.RowCount = NumericConstants.ltj(14);
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(23)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(23)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(31)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(23)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(96)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(194)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(5)));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(60)));
            tableLayoutPanelOne.Size = new Size(NumericConstants.ltj(199), NumericConstants.ltj(218));
            tableLayoutPanelOne.TabIndex = NumericConstants.ltj(73);
            // 
            // chkTimeBased
            // 
            chkTimeBased.AutoSize = NumericConstants.ltj(0) != 0;
            chkTimeBased.BackColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            chkTimeBased.Checked = NumericConstants.ltj(2) != 0;
            chkTimeBased.ChildTag = null;
            chkTimeBased.Dock = (DockStyle)NumericConstants.ltj(1);
            chkTimeBased.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            chkTimeBased.LabelText = StringConstants.ltg(37565);
            chkTimeBased.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(84));
            chkTimeBased.Name = StringConstants.ltg(37536);
            chkTimeBased.ParentTag = null;
            chkTimeBased.Size = new Size(NumericConstants.ltj(57), NumericConstants.ltj(83));
            chkTimeBased.TabIndex = NumericConstants.ltj(0);
            chkTimeBased.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            chkTimeBased.CheckChangedEvent += chkTimeBased_CheckChangedEvent;
            // 
            // chkEnabled
            // 
            chkEnabled.AutoSize = NumericConstants.ltj(0) != 0;
            chkEnabled.BackColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            chkEnabled.Checked = NumericConstants.ltj(2) != 0;
            chkEnabled.ChildTag = null;
            chkEnabled.Dock = (DockStyle)NumericConstants.ltj(1);
            chkEnabled.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            chkEnabled.LabelText = StringConstants.ltg(37519);
            chkEnabled.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(10));
            chkEnabled.Name = StringConstants.ltg(37622);
            chkEnabled.ParentTag = null;
            chkEnabled.Size = new Size(NumericConstants.ltj(57), NumericConstants.ltj(83));
            chkEnabled.TabIndex = NumericConstants.ltj(2);
            chkEnabled.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            chkEnabled.CheckChangedEvent += chkEnabled_CheckChangedEvent;
            // 
            // locationGroupBox
            // 
            locationGroupBox.BackColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            locationGroupBox.Controls.Add(tableLayoutPanelFive);
            locationGroupBox.Dock = (DockStyle)NumericConstants.ltj(1);
            locationGroupBox.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2), (FontStyle)NumericConstants.ltj(0));
            locationGroupBox.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(433));
            locationGroupBox.Name = StringConstants.ltg(37466);
            locationGroupBox.Size = new Size(NumericConstants.ltj(57), NumericConstants.ltj(20));
            locationGroupBox.TabIndex = NumericConstants.ltj(184);
            locationGroupBox.TabStop = NumericConstants.ltj(2) != 0;
            locationGroupBox.Text = StringConstants.ltg(37451);
            locationGroupBox.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            // 
            // tableLayoutPanelFive
            // 
            tableLayoutPanelFive.BackColor = Color.Transparent;
            tableLayoutPanelFive.ColumnCount = NumericConstants.ltj(10);
            tableLayoutPanelFive.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(67)));
            tableLayoutPanelFive.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(5)));
            tableLayoutPanelFive.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(68)));
            tableLayoutPanelFive.Controls.Add(zentevikLabel1, NumericConstants.ltj(2), NumericConstants.ltj(2));
            tableLayoutPanelFive.Controls.Add(zentevikNumericUpDown1, NumericConstants.ltj(0), NumericConstants.ltj(2));
            tableLayoutPanelFive.Controls.Add(btnCustomCalculation, NumericConstants.ltj(3), NumericConstants.ltj(2));
            tableLayoutPanelFive.Dock = (DockStyle)NumericConstants.ltj(1);
            tableLayoutPanelFive.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(5));
            tableLayoutPanelFive.Name = StringConstants.ltg(37270);
            tableLayoutPanelFive.RowCount = NumericConstants.ltj(0);
            tableLayoutPanelFive.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(31)));
            tableLayoutPanelFive.Size = new Size(NumericConstants.ltj(245), NumericConstants.ltj(185));
            tableLayoutPanelFive.TabIndex = NumericConstants.ltj(2);
            // 
            // zentevikLabel1
            // 
            zentevikLabel1.Anchor = (AnchorStyles)NumericConstants.ltj(2);
            zentevikLabel1.AutoSize = NumericConstants.ltj(0) != 0;
            zentevikLabel1.BackColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            zentevikLabel1.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            zentevikLabel1.ForeColor = Color.FromArgb(NumericConstants.ltj(28), NumericConstants.ltj(28), NumericConstants.ltj(28));
            zentevikLabel1.Location = new Point(NumericConstants.ltj(11), NumericConstants.ltj(15));
            zentevikLabel1.Name = StringConstants.ltg(37625);
            zentevikLabel1.Size = new Size(NumericConstants.ltj(48), NumericConstants.ltj(87));
            zentevikLabel1.TabIndex = NumericConstants.ltj(11);
            zentevikLabel1.Text = StringConstants.ltg(37615);
            zentevikLabel1.TextAlign = (ContentAlignment)NumericConstants.ltj(5);
            // 
            // zentevikNumericUpDown1
            // 
            zentevikNumericUpDown1.Anchor = (AnchorStyles)NumericConstants.ltj(2);
            zentevikNumericUpDown1.BackColor = Color.White;
            zentevikNumericUpDown1.Location = new Point(NumericConstants.ltj(246), NumericConstants.ltj(1));
            zentevikNumericUpDown1.Name = StringConstants.ltg(37584);
            zentevikNumericUpDown1.Size = new Size(NumericConstants.ltj(22), NumericConstants.ltj(21));
            zentevikNumericUpDown1.TabIndex = NumericConstants.ltj(1);
            zentevikNumericUpDown1.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            zentevikNumericUpDown1.ValueChanged += zentevikNumericUpDown1_ValueChanged;
            zentevikNumericUpDown1.Validating += midnightLine_Validating;
            // 
            // btnCustomCalculation
            // 
            btnCustomCalculation.Anchor = (AnchorStyles)NumericConstants.ltj(2);
            btnCustomCalculation.BackColor = Color.FromArgb(NumericConstants.ltj(55), NumericConstants.ltj(88), NumericConstants.ltj(33));
            btnCustomCalculation.BorderColor = Color.Transparent;
            btnCustomCalculation.FocusRectangleEnabled = NumericConstants.ltj(0) != 0;
            btnCustomCalculation.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            btnCustomCalculation.ForeColor = Color.White;
            btnCustomCalculation.ImageBorderColor = Color.Transparent;
            btnCustomCalculation.ImageBorderEnabled = NumericConstants.ltj(2) != 0;
            btnCustomCalculation.ImageDropShadow = NumericConstants.ltj(2) != 0;
            btnCustomCalculation.ImageFocused = null;
            btnCustomCalculation.ImageInactive = null;
            btnCustomCalculation.ImageMouseOver = null;
            btnCustomCalculation.ImageNormal = (Image)resources.GetObject(StringConstants.ltg(37372));
            btnCustomCalculation.ImagePressed = null;
            btnCustomCalculation.InnerBorderColor = Color.LightGray;
            btnCustomCalculation.InnerBorderColor_Focus = Color.LightBlue;
            btnCustomCalculation.InnerBorderColor_MouseOver = Color.Gold;
            btnCustomCalculation.Location = new Point(NumericConstants.ltj(299), NumericConstants.ltj(10));
            btnCustomCalculation.Margin = new Padding(NumericConstants.ltj(3));
            btnCustomCalculation.Name = StringConstants.ltg(37413);
            btnCustomCalculation.OffsetPressedContent = NumericConstants.ltj(0) != 0;
            btnCustomCalculation.Pressed = NumericConstants.ltj(2) != 0;
            btnCustomCalculation.Size = new Size(NumericConstants.ltj(186), NumericConstants.ltj(89));
            btnCustomCalculation.StretchImage = NumericConstants.ltj(2) != 0;
            btnCustomCalculation.TabIndex = NumericConstants.ltj(10);
            btnCustomCalculation.TextDropShadow = NumericConstants.ltj(2) != 0;
            btnCustomCalculation.UseVisualStyleBackColor = NumericConstants.ltj(0) != 0;
            btnCustomCalculation.Click += btnCustomCalculation_Click;
            // 
            // scheduleGroupBox
            // 
            scheduleGroupBox.BackColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            scheduleGroupBox.Controls.Add(tableLayoutPanelTwo);
            scheduleGroupBox.Dock = (DockStyle)NumericConstants.ltj(1);
            scheduleGroupBox.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2), (FontStyle)NumericConstants.ltj(0));
            scheduleGroupBox.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(513));
            scheduleGroupBox.Name = StringConstants.ltg(37525);
            tableLayoutPanelOne.SetRowSpan(scheduleGroupBox, NumericConstants.ltj(10));
            scheduleGroupBox.Size = new Size(NumericConstants.ltj(57), NumericConstants.ltj(506));
            scheduleGroupBox.TabIndex = NumericConstants.ltj(119);
            scheduleGroupBox.TabStop = NumericConstants.ltj(2) != 0;
            scheduleGroupBox.Text = StringConstants.ltg(37510);
            scheduleGroupBox.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            // 
            // tableLayoutPanelTwo
            // 
            tableLayoutPanelTwo.BackColor = Color.Transparent;
            tableLayoutPanelTwo.ColumnCount = NumericConstants.ltj(10);
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(37)));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(38)));
            tableLayoutPanelTwo.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(38)));
            tableLayoutPanelTwo.Controls.Add(btnNewSchedule, NumericConstants.ltj(3), NumericConstants.ltj(2));
            tableLayoutPanelTwo.Controls.Add(btnAddScene, NumericConstants.ltj(2), NumericConstants.ltj(2));
            tableLayoutPanelTwo.Controls.Add(btnDeleteScene, NumericConstants.ltj(0), NumericConstants.ltj(2));
            tableLayoutPanelTwo.Controls.Add(zentevikDataGridView1, NumericConstants.ltj(2), NumericConstants.ltj(0));
            tableLayoutPanelTwo.Dock = (DockStyle)NumericConstants.ltj(1);
            tableLayoutPanelTwo.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(5));
            tableLayoutPanelTwo.Name = StringConstants.ltg(37306);
            tableLayoutPanelTwo.RowCount = NumericConstants.ltj(3);
            tableLayoutPanelTwo.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(15)));
            tableLayoutPanelTwo.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(5)));
            tableLayoutPanelTwo.Size = new Size(NumericConstants.ltj(245), NumericConstants.ltj(258));
            tableLayoutPanelTwo.TabIndex = NumericConstants.ltj(2);
            // 
            // btnNewSchedule
            // 
            btnNewSchedule.BackColor = Color.FromArgb(NumericConstants.ltj(55), NumericConstants.ltj(88), NumericConstants.ltj(33));
            btnNewSchedule.BorderColor = Color.Transparent;
            btnNewSchedule.Dock = (DockStyle)NumericConstants.ltj(1);
            btnNewSchedule.FocusRectangleEnabled = NumericConstants.ltj(0) != 0;
            btnNewSchedule.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            btnNewSchedule.ForeColor = Color.FromArgb(NumericConstants.ltj(4), NumericConstants.ltj(108), NumericConstants.ltj(109));
            btnNewSchedule.ImageBorderColor = Color.DarkBlue;
            btnNewSchedule.ImageBorderEnabled = NumericConstants.ltj(2) != 0;
            btnNewSchedule.ImageDropShadow = NumericConstants.ltj(2) != 0;
            btnNewSchedule.ImageFocused = null;
            btnNewSchedule.ImageInactive = null;
            btnNewSchedule.ImageMouseOver = null;
            btnNewSchedule.ImageNormal = (Image)resources.GetObject(StringConstants.ltg(37321));
            btnNewSchedule.ImagePressed = null;
            btnNewSchedule.InnerBorderColor = Color.LightGray;
            btnNewSchedule.InnerBorderColor_Focus = Color.LightBlue;
            btnNewSchedule.InnerBorderColor_MouseOver = Color.Gold;
            btnNewSchedule.Location = new Point(NumericConstants.ltj(29), NumericConstants.ltj(10));
            btnNewSchedule.Name = StringConstants.ltg(37164);
            btnNewSchedule.OffsetPressedContent = NumericConstants.ltj(0) != 0;
            btnNewSchedule.Pressed = NumericConstants.ltj(2) != 0;
            btnNewSchedule.Size = new Size(NumericConstants.ltj(182), NumericConstants.ltj(89));
            btnNewSchedule.StretchImage = NumericConstants.ltj(2) != 0;
            btnNewSchedule.TabIndex = NumericConstants.ltj(3);
            btnNewSchedule.TextDropShadow = NumericConstants.ltj(2) != 0;
            btnNewSchedule.UseVisualStyleBackColor = NumericConstants.ltj(0) != 0;
            btnNewSchedule.Click += btnNewSchedule_Click;
            // 
            // btnAddScene
            // 
            btnAddScene.AutoSize = NumericConstants.ltj(0) != 0;
            btnAddScene.BackColor = Color.FromArgb(NumericConstants.ltj(55), NumericConstants.ltj(88), NumericConstants.ltj(33));
            btnAddScene.BorderColor = Color.Transparent;
            btnAddScene.Dock = (DockStyle)NumericConstants.ltj(1);
            btnAddScene.FocusRectangleEnabled = NumericConstants.ltj(0) != 0;
            btnAddScene.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            btnAddScene.ForeColor = Color.FromArgb(NumericConstants.ltj(4), NumericConstants.ltj(108), NumericConstants.ltj(109));
            btnAddScene.ImageBorderColor = Color.DarkBlue;
            btnAddScene.ImageBorderEnabled = NumericConstants.ltj(0) != 0;
            btnAddScene.ImageDropShadow = NumericConstants.ltj(0) != 0;
            btnAddScene.ImageFocused = null;
            btnAddScene.ImageInactive = null;
            btnAddScene.ImageMouseOver = null;
            btnAddScene.ImageNormal = null;
            btnAddScene.ImagePressed = null;
            btnAddScene.InnerBorderColor = Color.LightGray;
            btnAddScene.InnerBorderColor_Focus = Color.LightBlue;
            btnAddScene.InnerBorderColor_MouseOver = Color.Gold;
            btnAddScene.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(10));
            btnAddScene.Name = StringConstants.ltg(37394);
            btnAddScene.OffsetPressedContent = NumericConstants.ltj(0) != 0;
            btnAddScene.Pressed = NumericConstants.ltj(2) != 0;
            btnAddScene.Size = new Size(NumericConstants.ltj(48), NumericConstants.ltj(89));
            btnAddScene.StretchImage = NumericConstants.ltj(2) != 0;
            btnAddScene.TabIndex = NumericConstants.ltj(2);
            btnAddScene.Text = StringConstants.ltg(37382);
            btnAddScene.TextDropShadow = NumericConstants.ltj(2) != 0;
            btnAddScene.UseVisualStyleBackColor = NumericConstants.ltj(0) != 0;
            btnAddScene.Click += btnAddScene_Click;
            // 
            // btnDeleteScene
            // 
            btnDeleteScene.AutoSize = NumericConstants.ltj(0) != 0;
            btnDeleteScene.BackColor = Color.FromArgb(NumericConstants.ltj(55), NumericConstants.ltj(88), NumericConstants.ltj(33));
            btnDeleteScene.BorderColor = Color.Transparent;
            btnDeleteScene.Dock = (DockStyle)NumericConstants.ltj(1);
            btnDeleteScene.Enabled = NumericConstants.ltj(2) != 0;
            btnDeleteScene.FocusRectangleEnabled = NumericConstants.ltj(0) != 0;
            btnDeleteScene.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            btnDeleteScene.ForeColor = Color.FromArgb(NumericConstants.ltj(4), NumericConstants.ltj(108), NumericConstants.ltj(109));
            btnDeleteScene.ImageBorderColor = Color.DarkBlue;
            btnDeleteScene.ImageBorderEnabled = NumericConstants.ltj(0) != 0;
            btnDeleteScene.ImageDropShadow = NumericConstants.ltj(0) != 0;
            btnDeleteScene.ImageFocused = null;
            btnDeleteScene.ImageInactive = null;
            btnDeleteScene.ImageMouseOver = null;
            btnDeleteScene.ImageNormal = null;
            btnDeleteScene.ImagePressed = null;
            btnDeleteScene.InnerBorderColor = Color.LightGray;
            btnDeleteScene.InnerBorderColor_Focus = Color.LightBlue;
            btnDeleteScene.InnerBorderColor_MouseOver = Color.Gold;
            btnDeleteScene.Location = new Point(NumericConstants.ltj(7), NumericConstants.ltj(10));
            btnDeleteScene.Name = StringConstants.ltg(37251);
            btnDeleteScene.OffsetPressedContent = NumericConstants.ltj(0) != 0;
            btnDeleteScene.Pressed = NumericConstants.ltj(2) != 0;
            btnDeleteScene.Size = new Size(NumericConstants.ltj(48), NumericConstants.ltj(89));
            btnDeleteScene.StretchImage = NumericConstants.ltj(2) != 0;
            btnDeleteScene.TabIndex = NumericConstants.ltj(0);
            btnDeleteScene.Text = StringConstants.ltg(37362);
            btnDeleteScene.TextDropShadow = NumericConstants.ltj(2) != 0;
            btnDeleteScene.UseVisualStyleBackColor = NumericConstants.ltj(0) != 0;
            btnDeleteScene.Click += btnDeleteScene_Click;
            // 
            // zentevikDataGridView1
            // 
            zentevikDataGridView1.AllowUserToAddRows = NumericConstants.ltj(2) != 0;
            zentevikDataGridView1.AllowUserToDeleteRows = NumericConstants.ltj(2) != 0;
            zentevikDataGridView1.AllowUserToResizeRows = NumericConstants.ltj(2) != 0;
            zentevikDataGridView1.AutoSizeColumnsMode = (DataGridViewAutoSizeColumnsMode)NumericConstants.ltj(5);
            dataGridViewCellStyle1.Alignment = (DataGridViewContentAlignment)NumericConstants.ltj(5);
            dataGridViewCellStyle1.BackColor = Color.FromArgb(NumericConstants.ltj(29), NumericConstants.ltj(29), NumericConstants.ltj(29));
            dataGridViewCellStyle1.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2), (FontStyle)NumericConstants.ltj(0));
            dataGridViewCellStyle1.ForeColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(NumericConstants.ltj(34), NumericConstants.ltj(33), NumericConstants.ltj(2));
            dataGridViewCellStyle1.SelectionForeColor = Color.FromArgb(NumericConstants.ltj(27), NumericConstants.ltj(27), NumericConstants.ltj(27));
            dataGridViewCellStyle1.WrapMode = (DataGridViewTriState)NumericConstants.ltj(0);
            zentevikDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            zentevikDataGridView1.ColumnHeadersHeightSizeMode = (DataGridViewColumnHeadersHeightSizeMode)NumericConstants.ltj(3);
            tableLayoutPanelTwo.SetColumnSpan(zentevikDataGridView1, NumericConstants.ltj(10));
            dataGridViewCellStyle2.Alignment = (DataGridViewContentAlignment)NumericConstants.ltj(5);
            dataGridViewCellStyle2.BackColor = Color.FromArgb(NumericConstants.ltj(31), NumericConstants.ltj(31), NumericConstants.ltj(31));
            dataGridViewCellStyle2.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2), (FontStyle)NumericConstants.ltj(0));
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(NumericConstants.ltj(28), NumericConstants.ltj(28), NumericConstants.ltj(28));
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(NumericConstants.ltj(34), NumericConstants.ltj(33), NumericConstants.ltj(2));
            dataGridViewCellStyle2.SelectionForeColor = Color.FromArgb(NumericConstants.ltj(27), NumericConstants.ltj(27), NumericConstants.ltj(27));
            dataGridViewCellStyle2.WrapMode = (DataGridViewTriState)NumericConstants.ltj(3);
            zentevikDataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            zentevikDataGridView1.Dock = (DockStyle)NumericConstants.ltj(1);
            zentevikDataGridView1.GridColor = Color.FromArgb(NumericConstants.ltj(19), NumericConstants.ltj(19), NumericConstants.ltj(19));
            zentevikDataGridView1.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(154));
            zentevikDataGridView1.Name = StringConstants.ltg(37376);
            dataGridViewCellStyle3.Alignment = (DataGridViewContentAlignment)NumericConstants.ltj(5);
            dataGridViewCellStyle3.BackColor = Color.FromArgb(NumericConstants.ltj(29), NumericConstants.ltj(29), NumericConstants.ltj(29));
            dataGridViewCellStyle3.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2), (FontStyle)NumericConstants.ltj(0));
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(NumericConstants.ltj(34), NumericConstants.ltj(33), NumericConstants.ltj(2));
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(NumericConstants.ltj(27), NumericConstants.ltj(27), NumericConstants.ltj(27));
            dataGridViewCellStyle3.WrapMode = (DataGridViewTriState)NumericConstants.ltj(0);
            zentevikDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            zentevikDataGridView1.RowHeadersVisible = NumericConstants.ltj(2) != 0;
            zentevikDataGridView1.RowHeadersWidthSizeMode = (DataGridViewRowHeadersWidthSizeMode)NumericConstants.ltj(0);
            zentevikDataGridView1.RowTemplate.Height = NumericConstants.ltj(89);
            zentevikDataGridView1.SelectionMode = (DataGridViewSelectionMode)NumericConstants.ltj(0);
            zentevikDataGridView1.Size = new Size(NumericConstants.ltj(233), NumericConstants.ltj(464));
            zentevikDataGridView1.TabIndex = NumericConstants.ltj(83);
            zentevikDataGridView1.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            zentevikDataGridView1.CellValidating += zentevikDataGridView1_CellValidating;
            zentevikDataGridView1.CellValueChanged += zentevikDataGridView1_CellValueChanged;
            zentevikDataGridView1.EditingControlShowing += zentevikDataGridView1_EditingControlShowing;
            zentevikDataGridView1.SelectionChanged += zentevikDataGridView1_SelectionChanged;
            // 
            // chkOverride
            // 
            chkOverride.Checked = NumericConstants.ltj(2) != 0;
            chkOverride.ChildTag = null;
            chkOverride.Dock = (DockStyle)NumericConstants.ltj(1);
            chkOverride.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            chkOverride.LabelText = StringConstants.ltg(37501);
            chkOverride.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(125));
            chkOverride.Name = StringConstants.ltg(37478);
            chkOverride.ParentTag = null;
            chkOverride.Size = new Size(NumericConstants.ltj(57), NumericConstants.ltj(83));
            chkOverride.TabIndex = NumericConstants.ltj(91);
            chkOverride.WidgetStatus = (BorderStatus)NumericConstants.ltj(3);
            chkOverride.CheckChangedEvent += chkOverride_CheckChangedEvent;
            // 
            // tlpOverrideNote
            // 
            tlpOverrideNote.ColumnCount = NumericConstants.ltj(3);
            tlpOverrideNote.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(0), NumericConstants.mvf(6)));
            tlpOverrideNote.ColumnStyles.Add(new ColumnStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(5)));
            tlpOverrideNote.Controls.Add(pictureBoxOverrideNote, NumericConstants.ltj(2), NumericConstants.ltj(2));
            tlpOverrideNote.Controls.Add(lblOverrideNote, NumericConstants.ltj(0), NumericConstants.ltj(2));
            tlpOverrideNote.Dock = (DockStyle)NumericConstants.ltj(1);
            tlpOverrideNote.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(269));
            tlpOverrideNote.Name = StringConstants.ltg(37482);
            tlpOverrideNote.RowCount = NumericConstants.ltj(0);
            tlpOverrideNote.RowStyles.Add(new RowStyle((SizeType)NumericConstants.ltj(3), NumericConstants.mvf(5)));
            tlpOverrideNote.Size = new Size(NumericConstants.ltj(57), NumericConstants.ltj(62));
            tlpOverrideNote.TabIndex = NumericConstants.ltj(94);
            // 
            // pictureBoxOverrideNote
            // 
            pictureBoxOverrideNote.Dock = (DockStyle)NumericConstants.ltj(1);
            pictureBoxOverrideNote.Image = (Image)Resources.lxk;
            pictureBoxOverrideNote.Location = new Point(NumericConstants.ltj(10), NumericConstants.ltj(10));
            pictureBoxOverrideNote.Name = StringConstants.ltg(37582);
            pictureBoxOverrideNote.Size = new Size(NumericConstants.ltj(69), NumericConstants.ltj(125));
            pictureBoxOverrideNote.SizeMode = (PictureBoxSizeMode)NumericConstants.ltj(10);
            pictureBoxOverrideNote.TabIndex = NumericConstants.ltj(2);
            pictureBoxOverrideNote.TabStop = NumericConstants.ltj(2) != 0;
            pictureBoxOverrideNote.Visible = NumericConstants.ltj(2) != 0;
            // 
            // lblOverrideNote
            // 
            lblOverrideNote.AutoSize = NumericConstants.ltj(0) != 0;
            lblOverrideNote.BackColor = Color.FromArgb(NumericConstants.ltj(33), NumericConstants.ltj(33), NumericConstants.ltj(33));
            lblOverrideNote.Dock = (DockStyle)NumericConstants.ltj(1);
            lblOverrideNote.Font = new Font(StringConstants.ltg(37557), NumericConstants.mvf(2));
            lblOverrideNote.ForeColor = Color.FromArgb(NumericConstants.ltj(28), NumericConstants.ltj(28), NumericConstants.ltj(28));
            lblOverrideNote.Location = new Point(NumericConstants.ltj(98), NumericConstants.ltj(2));
            lblOverrideNote.Name = StringConstants.ltg(37139);
            lblOverrideNote.Size = new Size(NumericConstants.ltj(129), NumericConstants.ltj(62));
            lblOverrideNote.TabIndex = NumericConstants.ltj(0);
            lblOverrideNote.Text = StringConstants.ltg(37123);
            lblOverrideNote.TextAlign = (ContentAlignment)NumericConstants.ltj(5);
            lblOverrideNote.Visible = NumericConstants.ltj(2) != 0;
            // 
            // ZentevikDynadimmerTableControl
            // 
            AutoScaleDimensions = new SizeF(NumericConstants.mvf(8), NumericConstants.mvf(9));
            AutoScaleMode = (AutoScaleMode)NumericConstants.ltj(0);
            BackColor = Color.Transparent;
            Controls.Add(tableLayoutPanelOne);
            Name = StringConstants.ltg(37189);
            Size = new Size(NumericConstants.ltj(199), NumericConstants.ltj(218));
            Load += ZentevikDynadimmerTableControl_Load;
            tableLayoutPanelOne.ResumeLayout(NumericConstants.ltj(2) != 0);
            tableLayoutPanelOne.PerformLayout();
            locationGroupBox.ResumeLayout(NumericConstants.ltj(2) != 0);
            tableLayoutPanelFive.ResumeLayout(NumericConstants.ltj(2) != 0);
            tableLayoutPanelFive.PerformLayout();
            ((ISupportInitialize)zentevikNumericUpDown1).EndInit();
            scheduleGroupBox.ResumeLayout(NumericConstants.ltj(2) != 0);
            tableLayoutPanelTwo.ResumeLayout(NumericConstants.ltj(2) != 0);
            tableLayoutPanelTwo.PerformLayout();
            ((ISupportInitialize)zentevikDataGridView1).EndInit();
            tlpOverrideNote.ResumeLayout(NumericConstants.ltj(2) != 0);
            tlpOverrideNote.PerformLayout();
            ((ISupportInitialize)pictureBoxOverrideNote).EndInit();
            ResumeLayout(NumericConstants.ltj(2) != 0);
        }

        #endregion
    }
}
