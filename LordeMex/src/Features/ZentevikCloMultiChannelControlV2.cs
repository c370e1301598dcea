/*
 * Provides a Windows Forms user control that edits schedules for up to two channels, each shown as
 * a 16-column grid whose row 0 holds working hours and row 1 holds dim levels. Callers read and
 * write the schedule through CloChannelValues, which converts between lists of DataGridScene and
 * those grid rows, and they drive visibility, the enable check box and edit permissions through
 * the other properties. Most setters store a field first and then pass a private update method,
 * with this control, to Threading.ExecuteAction, so the child controls are refreshed from the
 * fields. User actions on the check box, combo box and grids flow the other way: they update the
 * fields and raise the three public events unless SuspendEvents is in effect. Three parallel lists
 * tie channel number i+1 to index i in labels and grids, and to index i+1 in decorators, after the
 * combo box entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features {
    [ComVisible(false)]
    public partial class ZentevikCloMultiChannelControlV2 : UserControl {
        #region Event Initializations
        /// <summary>
        /// Raised after the user toggles chkEnable, once _enabledValue already holds the new check
        /// state; suppressed while _suspendUpdate is set.
        /// </summary>
        public event EventHandler EnabledChangedEvent;
        /// <summary>
        /// Raised after a combo box selection change has been written into _numberOfActiveChannels;
        /// suppressed while _suspendUpdate is set.
        /// </summary>
        public event EventHandler NumberOfActiveChannelsChangedEvent;
        /// <summary>
        /// Raised for cell value changes and column name changes in either grid; suppressed while
        /// _suspendUpdate is set.
        /// </summary>
        public event EventHandler ValuesDataGridChangedEvent;
        #endregion

        #region Global Variables
        /// <summary>
        /// Channel caption labels in channel order, so index 0 is channel 1; SetVisibility indexes
        /// this list with the grid index, so both lists must stay the same length.
        /// </summary>
        private readonly List<ZentevikLabel> _labels;
        /// <summary>
        /// Channel grids in channel order; every loop over channels indexes this list, so
        /// _maxNumberOfChannels must not exceed its two entries.
        /// </summary>
        private readonly List<ZentevikDataGridView> _dataGridViews;
        /// <summary>
        /// Status decorators in a fixed order: index 0 wraps the combo box and indices 1 and 2 wrap
        /// the channel grids; SetStatusMessages depends on this order.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _decorators;

        /// <summary>
        /// Backing value for IsEnabled, written by the setter and by the check box handler so both
        /// directions stay in step.
        /// </summary>
        private bool _enabledValue;
        /// <summary>
        /// When true, the three event-raising handlers return early, so programmatic bulk changes
        /// do not echo back to listeners; toggled only by SuspendEvents and ResumeEvents.
        /// </summary>
        private bool _suspendUpdate;

        /// <summary>
        /// Count of channels shown; grids with index below this value are visible, so 1 shows only
        /// channel 1 and 0 hides both.
        /// </summary>
        private int _numberOfActiveChannels;
        private int _minNumberOfChannels;
        /// <summary>
        /// Upper bound for the channel loops in GetDataGrids and SetDataGrids, and the single item
        /// offered by the combo box.
        /// </summary>
        private int _maxNumberOfChannels;

        /// <summary>
        /// Controls whether the user can click chkEnable; applied by UpdateAllowedEditDelegate.
        /// </summary>
        private bool _enablingAllowed;
        /// <summary>
        /// Controls whether the user can edit the channel grids; applied by
        /// UpdateAllowedEditDelegate and by SynchEnabledStatesDelegate.
        /// </summary>
        private bool _configuringAllowed;
        #endregion

        #region Controls
        private TableLayoutPanel tlpCloMultiChannel;
        private ZentevikLabel lblChannel1;
        private ZentevikLabel lblChannel2;
        private ZentevikDataGridView dgrChannel1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewTextBoxColumn Column11;
        private DataGridViewTextBoxColumn Column12;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column14;
        private DataGridViewTextBoxColumn Column15;
        private DataGridViewTextBoxColumn Column96;
        private ZentevikDataGridView dgrChannel2;
        private DataGridViewTextBoxColumn Column16;
        private DataGridViewTextBoxColumn Column17;
        private DataGridViewTextBoxColumn Column18;
        private DataGridViewTextBoxColumn Column19;
        private DataGridViewTextBoxColumn Column20;
        private DataGridViewTextBoxColumn Column21;
        private DataGridViewTextBoxColumn Column22;
        private DataGridViewTextBoxColumn Column23;
        private DataGridViewTextBoxColumn Column24;
        private DataGridViewTextBoxColumn Column25;
        private DataGridViewTextBoxColumn Column26;
        private DataGridViewTextBoxColumn Column27;
        private DataGridViewTextBoxColumn Column28;
        private DataGridViewTextBoxColumn Column29;
        private DataGridViewTextBoxColumn Column30;
        private DataGridViewTextBoxColumn Column31;
        private ZentevikComboBox cboNumberOfChannels;
        private ZentevikLabel lblNumberOfChannels;
        private ZentevikCheckBox chkEnable;
        #endregion

        #region Constructor
        public ZentevikCloMultiChannelControlV2() {
            // Defaults are written to the fields directly, not through the properties, because the
            // child controls do not exist until InitializeComponents runs.
            _numberOfActiveChannels = 2;
            _minNumberOfChannels = 1;
            _maxNumberOfChannels = 2;

            _enablingAllowed = true;
            _configuringAllowed = true;

            this.InitializeComponents();

            // The lists are built only after InitializeComponents, since before that call every
            // control field is still null.
            _labels = new List<ZentevikLabel> {lblChannel1, lblChannel2};
            _dataGridViews = new List<ZentevikDataGridView> {dgrChannel1, dgrChannel2};
            _decorators = new List<ZentevikStatusDecorator>();

            // Makes each grid span both table columns so it takes the full width under the
            // 130-pixel label column.
            this.SetChildenColumnSpans();
            // Must run after _dataGridViews is filled, because it wraps each grid in a decorator
            // in list order.
            this.AddStatusDecorators();
            // Fills the combo box with its single item and selects it; this happens before the
            // handler below is attached, so the initial selection does not raise
            // NumberOfActiveChannelsChangedEvent.
            this.AddMaxNumberOfChannelsDelegate();
            cboNumberOfChannels.SelectedIndexChanged += cboNumberOfChannels_IndexChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the user may toggle the enable check box; the control must not be
        /// disposed.
        /// </summary>
        public bool EnablingAllowed {
            get {
                CheckDisposedState();
                return _enablingAllowed;
            }
            set {
                this.CheckDisposedState();

                // Skipping an unchanged value avoids queuing a redundant UI update.
                if (_enablingAllowed == value) {
                    return;
                }

                _enablingAllowed = value;
                // UpdateAllowedEditDelegate reapplies both permission flags at once, so this
                // setter and ConfiguringAllowed share it.
                Threading.ExecuteAction(UpdateAllowedEditDelegate, this);
            }
        }

        /// <summary>
        /// Gets or sets whether the user may edit the channel grids; an unchanged value returns
        /// without touching the UI.
        /// </summary>
        public bool ConfiguringAllowed {
            get {
                CheckDisposedState();
                return _configuringAllowed;
            }
            set {
                this.CheckDisposedState();

                if (_configuringAllowed == value) {
                    return;
                }

                _configuringAllowed = value;
                Threading.ExecuteAction(UpdateAllowedEditDelegate, this);
            }
        }

        /// <summary>
        /// Gets or sets the enable state shown by chkEnable; unlike the permission setters, every
        /// assignment queues both updates even when the value is unchanged.
        /// </summary>
        public bool IsEnabled {
            get {
                CheckDisposedState();
                return _enabledValue;
            }
            set {
                this.CheckDisposedState();
                _enabledValue = value;
                // First mirrors the value into the check box, then reapplies the grid enable state
                // from _configuringAllowed, which this setter does not change.
                Threading.ExecuteAction(SetEnabledDelegate, this);
                Threading.ExecuteAction(SynchEnabledStatesDelegate, this);
            }
        }

        /// <summary>
        /// Gets or sets how many channels are shown; no range check is made, so 0 hides both
        /// channels and any value of 2 or more shows both.
        /// </summary>
        public int NumberOfActiveChannels {
            get {
                CheckDisposedState();
                return _numberOfActiveChannels;
            }
            set {
                this.CheckDisposedState();
                _numberOfActiveChannels = value;
                // SetVisibility reads the field written just above, so the field must be assigned
                // before the update is queued.
                Threading.ExecuteAction(SetVisibility, this);
            }
        }

        /// <summary>
        /// Gets or sets the largest channel count; lowering it also lowers the active count and
        /// rebuilds the combo box.
        /// </summary>
        public int MaxNumberOfChannels {
            get {
                CheckDisposedState();
                return _maxNumberOfChannels;
            }
            set {
                this.CheckDisposedState();

                _maxNumberOfChannels = value;

                // Assigning through the property, not the field, also queues SetVisibility: for
                // example, with max set to 1 and two channels active, the active count drops to 1
                // and channel 2 is hidden.
                if (_maxNumberOfChannels < NumberOfActiveChannels) {
                    NumberOfActiveChannels = _maxNumberOfChannels;
                }

                // Replaces the combo box contents with one item holding the new maximum and
                // selects it.
                Threading.ExecuteAction(AddMaxNumberOfChannelsDelegate, this);
            }
        }

        public int MinNumberOfChannels {
            get {
                CheckDisposedState();
                return _minNumberOfChannels;
            }
            set {
                this.CheckDisposedState();
                _minNumberOfChannels = value;
            }
        }

        /// <summary>
        /// Gets or sets the schedule as one list of DataGridScene per channel, each list holding
        /// one entry per grid column.
        /// </summary>
        public List<List<DataGridScene>> CloChannelValues {
            get {
                CheckDisposedState();
                // Reads the grids directly on the calling thread; it needs the grid rows written
                // by an earlier set, since the grids start with no rows.
                return GetDataGrids();
            }
            set {
                CheckDisposedState();
                // The lambda captures the caller's list, so changes the caller makes to it before
                // the queued update runs are still seen.
                Threading.ExecuteAction(delegate {SetDataGrids(value);}, this);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Suppresses EnabledChangedEvent, NumberOfActiveChannelsChangedEvent and
        /// ValuesDataGridChangedEvent until ResumeEvents is called; calls do not nest, so one
        /// ResumeEvents ends any number of suspends.
        /// </summary>
        public void SuspendEvents() {
            CheckDisposedState();
            _suspendUpdate = true;
        }

        /// <summary>
        /// Clears the suppression flag; changes made while suspended are not replayed as events.
        /// </summary>
        public void ResumeEvents() {
            CheckDisposedState();
            _suspendUpdate = false;
        }

        /// <summary>
        /// Expects one message per decorator in decorator order: index 0 for the combo box, 1 for
        /// channel 1, 2 for channel 2.
        /// </summary>
        public void SetStatusMessage(List<string> statusMessage) {
            CheckDisposedState();
            Threading.ExecuteAction(delegate {SetStatusMessages(statusMessage);}, this);
        }

        /// <summary>
        /// Expects one status per channel grid, index 0 for channel 1; the combo box border is not
        /// touched here.
        /// </summary>
        public void SetBorderStatus(List<BorderStatus> borderStatus) {
            CheckDisposedState();
            Threading.ExecuteAction(delegate {SetBorderStatuses(borderStatus);}, this);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Disposes the status decorators before the base class disposes the child controls they
        /// wrap.
        /// </summary>
        protected override void  Dispose(bool disposing) {
            _decorators.ForEach(x => x.Dispose());
            // Emptying the list means a second Dispose call finds no decorators to dispose again.
            _decorators.Clear();

            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        #region Event Handlers
        /// <summary>
        /// Attached to each grid's EditingControlShowing; it routes key presses of the cell editor
        /// to the digit filter overload below.
        /// </summary>
        private void cboNumberOfChannels_DropDown(object sender, DataGridViewEditingControlShowingEventArgs e) {
            // The grid can hand out the same editing control again, so the handler is detached
            // first to keep it from being attached more than once.
            e.Control.KeyPress -= cboNumberOfChannels_DropDown;
            TextBox tb = e.Control as TextBox;
            if (tb != null) {
                // Only text box editors get the filter; any other editor keeps no handler.
                tb.KeyPress += cboNumberOfChannels_DropDown;
            }
        }

        /// <summary>
        /// Key filter for grid cell editors: digits and control characters such as backspace pass,
        /// anything else is swallowed.
        /// </summary>
        private void cboNumberOfChannels_DropDown(object sender, KeyPressEventArgs e) {
            // For example '7' and backspace reach the cell, while '-', '.' or 'a' are dropped, so
            // a minus sign cannot be typed.
            if ((!char.IsControl(e.KeyChar)) && (!char.IsDigit(e.KeyChar))) {
                e.Handled = true;
            }
        }
        #endregion

        #region Update Methods
        /// <summary>
        /// Applies both permission flags: the check box follows _enablingAllowed and each channel
        /// grid follows _configuringAllowed.
        /// </summary>
        private void UpdateAllowedEditDelegate() {
            chkEnable.Enabled = _enablingAllowed;
            foreach (var dgv in _dataGridViews) {
                dgv.Enabled = _configuringAllowed;
            }
        }
        #endregion

        #region Events Raised By The Control
        /// <summary>
        /// Handles the user toggling chkEnable: copies the new state into _enabledValue and raises
        /// EnabledChangedEvent.
        /// </summary>
        private void chkEnable_CheckChangedEvent(object sender, EventArgs e) {
            // While suspended, _enabledValue is left as it was as well, so the field can differ
            // from the check box until the next IsEnabled assignment.
            if (_suspendUpdate) {
                return;
            }

            _enabledValue = chkEnable.Checked;

            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null call.
            EventHandler tmp = EnabledChangedEvent;
            if (tmp == null) {
                return;
            }

            tmp(this, e);

        }

        /// <summary>
        /// Handles a combo box selection change by storing the new count and raising
        /// NumberOfActiveChannelsChangedEvent; it does not call SetVisibility itself.
        /// </summary>
        private void cboNumberOfChannels_IndexChanged(object sender, EventArgs e) {
            if (_suspendUpdate) {
                return;
            }

            // The count comes from the selected position, not from the item text: position 0 gives
            // 1, so with the single item the result is 1 whatever maximum that item shows.
            _numberOfActiveChannels = (byte)(this.GetComboBoxIntValue(cboNumberOfChannels));

            EventHandler tmp = NumberOfActiveChannelsChangedEvent;
            if (tmp == null) {
                return;
            }

            tmp(this, e);
        }

        /// <summary>
        /// Shared handler for CellValueChanged and ColumnNameChanged on both grids; it forwards the
        /// original event args to ValuesDataGridChangedEvent listeners.
        /// </summary>
        private void OnDataGrid_CellValueChanged(object sender, EventArgs e) {
            if (_suspendUpdate) {
                return;
            }

            EventHandler tmp = ValuesDataGridChangedEvent;
            if (tmp == null) {
                return;
            }

            tmp(this, e);
        }
        #endregion

        /// <summary>
        /// Parameterless wrapper so the combo rebuild can be passed to Threading.ExecuteAction and
        /// called from the constructor.
        /// </summary>
        private void AddMaxNumberOfChannelsDelegate() {
            this.AddMaxNumberOfChannels(cboNumberOfChannels, _maxNumberOfChannels);
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Guard at the top of every public member: once the control is disposed, each call throws
        /// ObjectDisposedException carrying the type name.
        /// </summary>
        private void CheckDisposedState() {
            if (this.IsDisposed) {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Replaces all items with the single value maxNumberOfChannels and selects it, so the
        /// drop-down list offers exactly one choice.
        /// </summary>
        private void AddMaxNumberOfChannels(ComboBox comboBox, int maxNumberOfChannels) {
            comboBox.Items.Clear();
            comboBox.Items.Add(maxNumberOfChannels);
            // Selecting index 0 raises SelectedIndexChanged once the handler is attached, which
            // runs cboNumberOfChannels_IndexChanged.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps a zero-based selection to a one-based count, for example index 0 to 1; with nothing
        /// selected, index -1 gives 0.
        /// </summary>
        private int GetComboBoxIntValue(ComboBox comboBox) {
            return comboBox.SelectedIndex + 1;
        }

        /// <summary>
        /// Sets a two-column span on each grid in _dataGridViews so it covers both table columns.
        /// </summary>
        private void SetChildenColumnSpans() {
            foreach (ZentevikDataGridView dgv in _dataGridViews) {
                this.tlpCloMultiChannel.SetColumnSpan(dgv, 2);
            }
        }

        /// <summary>
        /// Wraps the combo box first and then each grid in list order, fixing the index layout that
        /// SetStatusMessages relies on.
        /// </summary>
        private void AddStatusDecorators() {
            _decorators.Add(new ZentevikStatusDecorator(cboNumberOfChannels));

            foreach (ZentevikDataGridView dgv in _dataGridViews) {
                _decorators.Add(new ZentevikStatusDecorator(dgv));
            }
        }

        /// <summary>
        /// Shows label and grid i when i is below the active count: with 1 active, index 0 is shown
        /// and index 1 hidden; then reselects the single combo item.
        /// </summary>
        private void SetVisibility() {
            for (int i = 0; i < _dataGridViews.Count; i++) {
                bool visible = ((i) < _numberOfActiveChannels);

                _labels[i].Visible = visible;
                _dataGridViews[i].Visible = visible;
            }

            // Resets the combo box to its only item, which may run the index-changed handler and
            // rewrite _numberOfActiveChannels from the combo position.
            cboNumberOfChannels.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies messages to decorators by position; the list must hold at least as many entries
        /// as there are decorators, here three, or indexing throws.
        /// </summary>
        private void SetStatusMessages(List<string> statusMessage) {
            for (int i = 0; i < _decorators.Count; i++) {
                ZentevikStatusDecorator d = _decorators[i];
                string message = statusMessage[i];
                d.StatusMessage = message;
            }
        }

        /// <summary>
        /// Copies border statuses to the grids by position; the list needs at least two entries,
        /// and extra entries are ignored.
        /// </summary>
        private void SetBorderStatuses(List<BorderStatus> status) {
            for (int i = 0; i < _dataGridViews.Count; i++) {
                ZentevikDataGridView dgv = _dataGridViews[i];
                BorderStatus bs = status[i];
                dgv.WidgetStatus = bs;
            }
        }

        /// <summary>
        /// Builds one DataGridScene list per channel up to _maxNumberOfChannels, pairing row 0 and
        /// row 1 of each column.
        /// </summary>
        private List<List<DataGridScene>> GetDataGrids() {
            DataGridViewRow rowDimLevel;
            DataGridViewRow rowWorkHour;
            int columnIndex;

            List<List<DataGridScene>> outputList = new List<List<DataGridScene>>();

            // Covers all channels up to the maximum, including hidden ones, so hidden grids are
            // still read.
            for (int i = 0; i < _maxNumberOfChannels; i++) {
                var scene = new List<DataGridScene>();
                // Row 0 holds working hours and row 1 dim levels, the order SetDataGrids adds them
                // in; a grid with fewer than two rows makes this indexing throw.
                rowWorkHour = _dataGridViews[i].Rows[0];
                rowDimLevel = _dataGridViews[i].Rows[1];

                columnIndex = 0;
                while (columnIndex < rowWorkHour.Cells.Count) {
                    // Each column gives one scene, the first argument from the working-hour cell
                    // and the second from the dim-level cell; a cell text that is not a number
                    // makes Convert.ToInt32 throw FormatException.
                    var temp = new DataGridScene(Convert.ToInt32(rowWorkHour.Cells[columnIndex].Value),
                        Convert.ToInt32(rowDimLevel.Cells[columnIndex].Value));

                    scene.Add(temp);
                    columnIndex += 1;
                }
                
                outputList.Add(scene);
            }
            return outputList;
        }

        /// <summary>
        /// Rewrites each channel grid from data, which must hold at least _maxNumberOfChannels
        /// lists; each list fills the columns left to right.
        /// </summary>
        private void SetDataGrids(List<List<DataGridScene>> data) {
            for (int channelIndex = 0; channelIndex < _maxNumberOfChannels; channelIndex++) {
                // Sixteen slots match the sixteen columns of each grid; a channel list with more
                // than 16 entries overflows these arrays, and a shorter one leaves the remaining
                // cells empty.
                var rowDimLevel = new object[16];
                var rowWorkHour = new object[16];
                int counter;

                // Write the data
                int tempHour = 0;
                // For example, three periods fill columns 0 to 2 of both rows, and columns 3 to 15
                // stay null.
                foreach (var period in data[channelIndex]) {
                    rowDimLevel[tempHour] = period.DimLevel;
                    rowWorkHour[tempHour] = period.WorkingHour;
                    tempHour += 1;
                }

                // Clearing first makes the grid always end with exactly two rows, so repeated sets
                // do not pile up rows that GetDataGrids would ignore.
                _dataGridViews[channelIndex].Rows.Clear();
                // Working hours are added first so they land in row 0, the row GetDataGrids reads
                // as working hours.
                _dataGridViews[channelIndex].Rows.Add(rowWorkHour);
                _dataGridViews[channelIndex].Rows.Add(rowDimLevel);
                // Column headers are hidden, so these row header texts are the only visible
                // captions naming the two rows.
                _dataGridViews[channelIndex].Rows[0].HeaderCell.Value = ZentevikCloMultiChannelControlStrings.WorkHourNoteMessage;
                _dataGridViews[channelIndex].Rows[1].HeaderCell.Value = ZentevikCloMultiChannelControlStrings.DimLevelNoteMessage;

                // Switches from the designer's AllCells sizing to Fill so the sixteen columns
                // share the grid width.
                _dataGridViews[channelIndex].AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                counter = 0;
                while (counter < _dataGridViews[channelIndex].Columns.Count) {
                    // With Fill sizing each column still keeps at least 35 pixels, so the sixteen
                    // columns need at least 560 pixels plus the row header.
                    _dataGridViews[channelIndex].Columns[counter].MinimumWidth = 35;
                    counter += 1;
                }
            }
        }

        /// <summary>
        /// Validation for grid cells: text that does not parse as an int is replaced in the editor
        /// by the cell's stored value.
        /// </summary>
        private void OnDataGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            var dataGrid = (DataGridView)sender;
            int input;
            // The check needs an active editing control; int.TryParse also rejects values beyond
            // the int range, for example "99999999999".
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out input) && dataGrid.EditingControl != null) {
                // Validation is not cancelled, so the restored text is what gets committed; for
                // example, typing over a stored 8 with text that does not parse shows 8 again.
                dataGrid.EditingControl.Text = Convert.ToString(dataGrid[e.ColumnIndex,e.RowIndex].Value);
            }
        }

        /// <summary>
        /// Creates and lays out the child controls and hooks their events; the constructor builds
        /// the channel lists from these fields after this returns.
        /// </summary>
        private void InitializeComponents() {
            #region InitializeComponents
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            tlpCloMultiChannel = new TableLayoutPanel();
            lblChannel1 = new ZentevikLabel();
            lblChannel2 = new ZentevikLabel();
            dgrChannel1 = new ZentevikDataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewTextBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            Column7 = new DataGridViewTextBoxColumn();
            Column8 = new DataGridViewTextBoxColumn();
            Column9 = new DataGridViewTextBoxColumn();
            Column10 = new DataGridViewTextBoxColumn();
            Column11 = new DataGridViewTextBoxColumn();
            Column12 = new DataGridViewTextBoxColumn();
            Column13 = new DataGridViewTextBoxColumn();
            Column14 = new DataGridViewTextBoxColumn();
            Column15 = new DataGridViewTextBoxColumn();
            Column96 = new DataGridViewTextBoxColumn();
            dgrChannel2 = new ZentevikDataGridView();
            Column16 = new DataGridViewTextBoxColumn();
            Column17 = new DataGridViewTextBoxColumn();
            Column18 = new DataGridViewTextBoxColumn();
            Column19 = new DataGridViewTextBoxColumn();
            Column20 = new DataGridViewTextBoxColumn();
            Column21 = new DataGridViewTextBoxColumn();
            Column22 = new DataGridViewTextBoxColumn();
            Column23 = new DataGridViewTextBoxColumn();
            Column24 = new DataGridViewTextBoxColumn();
            Column25 = new DataGridViewTextBoxColumn();
            Column26 = new DataGridViewTextBoxColumn();
            Column27 = new DataGridViewTextBoxColumn();
            Column28 = new DataGridViewTextBoxColumn();
            Column29 = new DataGridViewTextBoxColumn();
            Column30 = new DataGridViewTextBoxColumn();
            Column31 = new DataGridViewTextBoxColumn();
            cboNumberOfChannels = new ZentevikComboBox();
            lblNumberOfChannels = new ZentevikLabel();
            chkEnable = new ZentevikCheckBox();
            // Layout and grid initialization are suspended here and resumed in matching order at
            // the end, so the many property writes below do not each trigger a layout pass.
            tlpCloMultiChannel.SuspendLayout();
            ((ISupportInitialize)dgrChannel1).BeginInit();
            ((ISupportInitialize)dgrChannel2).BeginInit();
            this.SuspendLayout();
            // 
            // tlpCloMultiChannel
            // 
            tlpCloMultiChannel.ColumnCount = 2;
            // Column 0 is a fixed 130 pixels for labels and the check box; column 1 takes the
            // remaining width.
            tlpCloMultiChannel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            tlpCloMultiChannel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // Rows from top: 0 check box, 1 channel-count label and combo box, 2 channel 1 label,
            // 3 channel 1 grid, 4 channel 2 label, 5 channel 2 grid, 6 spacer.
            tlpCloMultiChannel.Controls.Add(lblChannel1, 0, 2);
            tlpCloMultiChannel.Controls.Add(lblChannel2, 0, 4);
            tlpCloMultiChannel.Controls.Add(dgrChannel1, 0, 3);
            tlpCloMultiChannel.Controls.Add(dgrChannel2, 0, 5);
            tlpCloMultiChannel.Controls.Add(cboNumberOfChannels, 1, 1);
            tlpCloMultiChannel.Controls.Add(lblNumberOfChannels, 0, 1);
            tlpCloMultiChannel.Controls.Add(chkEnable, 0, 0);
            tlpCloMultiChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpCloMultiChannel.Location = new Point(0, 0);
            tlpCloMultiChannel.Name = "tlpCloMultiChannel";
            tlpCloMultiChannel.RowCount = 7;
            // Row heights are 30, 30, 30, 90, 30, 90 and 10 pixels, adding up to 310 of the
            // 320-pixel height, so each grid row gets 90 pixels.
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tlpCloMultiChannel.Size = new Size(600, 320);
            tlpCloMultiChannel.TabIndex = 1;
            // 
            // lblChannel1
            // 
            lblChannel1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            lblChannel1.AutoSize = true;
            lblChannel1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            lblChannel1.Font = new Font("Cambria", 9.75F);
            lblChannel1.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            lblChannel1.Location = new Point(3, 77);
            lblChannel1.Name = "lblChannel1";
            lblChannel1.Size = new Size(60, 13);
            lblChannel1.TabIndex = 15;
            lblChannel1.Text = "Channel 1";
            lblChannel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblChannel2
            // 
            lblChannel2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            lblChannel2.AutoSize = true;
            lblChannel2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            lblChannel2.Font = new Font("Cambria", 9.75F);
            lblChannel2.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            lblChannel2.Location = new Point(3, 197);
            lblChannel2.Name = "lblChannel2";
            lblChannel2.Size = new Size(60, 13);
            lblChannel2.TabIndex = 16;
            lblChannel2.Text = "Channel 2";
            lblChannel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgrChannel1
            // 
            dgrChannel1.AllowUserToAddRows = false;
            dgrChannel1.AllowUserToDeleteRows = false;
            dgrChannel1.AllowUserToResizeColumns = false;
            dgrChannel1.AllowUserToResizeRows = false;
            dgrChannel1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dgrChannel1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
            dataGridViewCellStyle4.Font = new Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(250, 224, 0);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgrChannel1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dgrChannel1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Column headers are hidden, so the HeaderText values set on the columns below never
            // show; the row headers carry the captions instead.
            dgrChannel1.ColumnHeadersVisible = false;
            dgrChannel1.Columns.AddRange(new DataGridViewColumn[] {
                Column1,
                Column2,
                Column3,
                Column4,
                Column5,
                Column6,
                Column7,
                Column8,
                Column9,
                Column10,
                Column11,
                Column12,
                Column13,
                Column14,
                Column15,
                Column96});
            tlpCloMultiChannel.SetColumnSpan(dgrChannel1, 2);
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            dataGridViewCellStyle5.Font = new Font("Cambria", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(250, 224, 0);
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgrChannel1.DefaultCellStyle = dataGridViewCellStyle5;
            dgrChannel1.Dock = System.Windows.Forms.DockStyle.Fill;
            dgrChannel1.GridColor = System.Drawing.Color.FromArgb(64, 64, 64);
            dgrChannel1.Location = new Point(3, 93);
            dgrChannel1.Name = "dgrChannel1";
            dgrChannel1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
            dataGridViewCellStyle6.Font = new Font("Cambria", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(250, 224, 0);
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgrChannel1.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            dgrChannel1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgrChannel1.RowTemplate.Height = 24;
            dgrChannel1.Size = new Size(594, 84);
            dgrChannel1.TabIndex = 22;
            dgrChannel1.WidgetStatus = BorderStatus.Default;
            // Validation reverts non-numeric text before the value is committed.
            dgrChannel1.CellValidating += OnDataGrid_CellValidating;
            // Value changes and column name changes both reach the same handler, which raises
            // ValuesDataGridChangedEvent.
            dgrChannel1.CellValueChanged += OnDataGrid_CellValueChanged;
            dgrChannel1.ColumnNameChanged += OnDataGrid_CellValueChanged;
            // Attaches the digit-only key filter to each cell editor as it appears.
            dgrChannel1.EditingControlShowing += cboNumberOfChannels_DropDown;
            // 
            // Column1
            // 
            Column1.HeaderText = "Working Hour";
            Column1.Name = "WorkingHour";
            Column1.Width = 5;
            // 
            // Column2
            // 
            Column2.HeaderText = "Dim Levels";
            Column2.Name = "DimLevels";
            Column2.Width = 5;
            // 
            // Column3
            // 
            Column3.HeaderText = "Hour 1";
            Column3.Name = "Hour1";
            Column3.Width = 5;
            // 
            // Column4
            // 
            Column4.HeaderText = "Hour 2";
            Column4.Name = "Hour2";
            Column4.Width = 5;
            // 
            // Column5
            // 
            Column5.HeaderText = "Hour 3";
            Column5.Name = "Hour3";
            Column5.Width = 5;
            // 
            // Column6
            // 
            Column6.HeaderText = "Hour 4";
            Column6.Name = "Hour4";
            Column6.Width = 5;
            // 
            // Column7
            // 
            Column7.HeaderText = "Hour 5";
            Column7.Name = "Hour5";
            Column7.Width = 5;
            // 
            // Column8
            // 
            Column8.HeaderText = "Hour 6";
            Column8.Name = "Hour6";
            Column8.Width = 5;
            // 
            // Column9
            // 
            Column9.HeaderText = "Hour 7";
            Column9.Name = "Hour7";
            Column9.Width = 5;
            // 
            // Column10
            // 
            Column10.HeaderText = "Hour 8";
            Column10.Name = "Hour8";
            Column10.Width = 5;
            // 
            // Column11
            // 
            Column11.HeaderText = "Hour 9";
            Column11.Name = "Hour9";
            Column11.Width = 5;
            // 
            // Column12
            // 
            Column12.HeaderText = "Hour 10";
            Column12.Name = "Hour10";
            Column12.Width = 5;
            // 
            // Column13
            // 
            Column13.HeaderText = "Hour 11";
            Column13.Name = "Hour11";
            Column13.Width = 5;
            // 
            // Column14
            // 
            Column14.HeaderText = "Hour 12";
            Column14.Name = "Hour12";
            Column14.Width = 5;
            // 
            // Column15
            // 
            Column15.HeaderText = "Hour 13";
            Column15.Name = "Hour13";
            Column15.Width = 5;
            // 
            // Column96
            // 
            Column96.HeaderText = "Hour 14";
            Column96.Name = "Hour14";
            Column96.Width = 5;
            // 
            // dgrChannel2
            // 
            dgrChannel2.AllowUserToAddRows = false;
            dgrChannel2.AllowUserToDeleteRows = false;
            dgrChannel2.AllowUserToResizeColumns = false;
            dgrChannel2.AllowUserToResizeRows = false;
            dgrChannel2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dgrChannel2.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
            dataGridViewCellStyle9.Font = new Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(250, 224, 0);
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgrChannel2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            dgrChannel2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgrChannel2.ColumnHeadersVisible = false;
            // The second grid also gets sixteen columns, matching the 16-slot rows built by
            // SetDataGrids.
            dgrChannel2.Columns.AddRange(new DataGridViewColumn[] {
                Column16,
                Column17,
                Column18,
                Column19,
                Column20,
                Column21,
                Column22,
                Column23,
                Column24,
                Column25,
                Column26,
                Column27,
                Column28,
                Column29,
                Column30,
                Column31});
            tlpCloMultiChannel.SetColumnSpan(dgrChannel2, 2);
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            dataGridViewCellStyle7.Font = new Font("Cambria", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(250, 224, 0);
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgrChannel2.DefaultCellStyle = dataGridViewCellStyle7;
            dgrChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
            dgrChannel2.GridColor = System.Drawing.Color.FromArgb(64, 64, 64);
            dgrChannel2.Location = new Point(3, 213);
            dgrChannel2.Name = "dgrChannel2";
            dgrChannel2.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(96, 96, 96);
            dataGridViewCellStyle8.Font = new Font("Cambria", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(250, 224, 0);
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgrChannel2.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            dgrChannel2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgrChannel2.RowTemplate.Height = 24;
            dgrChannel2.Size = new Size(594, 84);
            dgrChannel2.TabIndex = 20;
            dgrChannel2.WidgetStatus = BorderStatus.Default;
            // Same event wiring as the first grid, so both channels validate, filter keys and
            // report changes the same way.
            dgrChannel2.CellValidating += OnDataGrid_CellValidating;
            dgrChannel2.CellValueChanged += OnDataGrid_CellValueChanged;
            dgrChannel2.ColumnNameChanged += OnDataGrid_CellValueChanged;
            dgrChannel2.EditingControlShowing += cboNumberOfChannels_DropDown;
            // 
            // Column16
            // 
            Column16.HeaderText = "Hour 14";
            Column16.Name = "Hour14";
            Column16.Width = 5;
            // 
            // Column17
            // 
            Column17.HeaderText = "Dim Levels";
            Column17.Name = "DimLevels";
            Column17.Width = 5;
            // 
            // Column18
            // 
            Column18.HeaderText = "Hour 1";
            Column18.Name = "Hour1";
            Column18.Width = 5;
            // 
            // Column19
            // 
            Column19.HeaderText = "Hour 2";
            Column19.Name = "Hour2";
            Column19.Width = 5;
            // 
            // Column20
            // 
            Column20.HeaderText = "Hour 3";
            Column20.Name = "Hour3";
            Column20.Width = 5;
            // 
            // Column21
            // 
            Column21.HeaderText = "Hour 4";
            Column21.Name = "Hour4";
            Column21.Width = 5;
            // 
            // Column22
            // 
            Column22.HeaderText = "Hour 5";
            Column22.Name = "Hour5";
            Column22.Width = 5;
            // 
            // Column23
            // 
            Column23.HeaderText = "Hour 6";
            Column23.Name = "Hour6";
            Column23.Width = 5;
            // 
            // Column24
            // 
            Column24.HeaderText = "Hour 7";
            Column24.Name = "Hour7";
            Column24.Width = 5;
            // 
            // Column25
            // 
            Column25.HeaderText = "Hour 8";
            Column25.Name = "Hour8";
            Column25.Width = 5;
            // 
            // Column26
            // 
            Column26.HeaderText = "Hour 9";
            Column26.Name = "Hour9";
            Column26.Width = 5;
            // 
            // Column27
            // 
            Column27.HeaderText = "Hour 10";
            Column27.Name = "Hour10";
            Column27.Width = 5;
            // 
            // Column28
            // 
            Column28.HeaderText = "Hour 11";
            Column28.Name = "Hour11";
            Column28.Width = 5;
            // 
            // Column29
            // 
            Column29.HeaderText = "Hour 12";
            Column29.Name = "Hour12";
            Column29.Width = 5;
            // 
            // Column30
            // 
            Column30.HeaderText = "Hour 13";
            Column30.Name = "Hour13";
            Column30.Width = 5;
            // 
            // Column31
            // 
            Column31.HeaderText = "Hour 14";
            Column31.Name = "Hour14";
            Column31.Width = 5;
            // 
            // cboNumberOfChannels
            // 
            cboNumberOfChannels.Anchor = AnchorStyles.Left;
            cboNumberOfChannels.BackColor = System.Drawing.Color.White;
            // DropDownList stops free text entry, so the selection can only be an item placed
            // there by AddMaxNumberOfChannels.
            cboNumberOfChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboNumberOfChannels.Font = new Font("Cambria", 9.75F);
            cboNumberOfChannels.ForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            cboNumberOfChannels.FormattingEnabled = true;
            cboNumberOfChannels.Location = new Point(133, 33);
            cboNumberOfChannels.Name = "cboNumberOfChannels";
            cboNumberOfChannels.Size = new Size(121, 22);
            cboNumberOfChannels.TabIndex = 8;
            cboNumberOfChannels.WidgetStatus = BorderStatus.Default;
            // 
            // lblNumberOfChannels
            // 
            lblNumberOfChannels.AutoSize = true;
            lblNumberOfChannels.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            lblNumberOfChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            lblNumberOfChannels.Font = new Font("Cambria", 9.75F);
            lblNumberOfChannels.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            lblNumberOfChannels.Location = new Point(3, 30);
            lblNumberOfChannels.Name = "lblNumberOfChannels";
            lblNumberOfChannels.Size = new Size(124, 30);
            lblNumberOfChannels.TabIndex = 17;
            lblNumberOfChannels.Text = "Number Of Channels";
            lblNumberOfChannels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEnable
            // 
            chkEnable.Checked = false;
            chkEnable.ChildTag = null;
            chkEnable.Font = new Font("Cambria", 9.75F);
            chkEnable.LabelText = "Channels Enable";
            chkEnable.Location = new Point(3, 3);
            chkEnable.Name = "chkEnable";
            chkEnable.ParentTag = null;
            chkEnable.Size = new Size(124, 21);
            chkEnable.TabIndex = 18;
            chkEnable.WidgetStatus = BorderStatus.Default;
            // The only link from the check box back to this control; the handler updates
            // _enabledValue and raises EnabledChangedEvent.
            chkEnable.CheckChangedEvent += chkEnable_CheckChangedEvent;
            // 
            // ZentevikCloMultiChannelControlV2
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(tlpCloMultiChannel);
            this.Name = "cloMultiChannelControl";
            this.Size = new Size(600, 320);
            // Resumes the layout suspended at the start, then forces one layout pass with all
            // settings in place.
            tlpCloMultiChannel.ResumeLayout(false);
            tlpCloMultiChannel.PerformLayout();
            ((ISupportInitialize)dgrChannel1).EndInit();
            ((ISupportInitialize)dgrChannel2).EndInit();
            this.ResumeLayout(false);
            #endregion
        }

        /// <summary>
        /// Writes the stored flag into the check box; user toggles travel the other way through
        /// chkEnable_CheckChangedEvent.
        /// </summary>
        private void SetEnabledDelegate() {
            chkEnable.Checked = _enabledValue;
        }

        /// <summary>
        /// As in the dual channel control, setting IsEnabled sets every channel grid to what
        /// ConfiguringAllowed holds.
        /// </summary>
        private void SynchEnabledStatesDelegate() {
            // Reads _configuringAllowed rather than _enabledValue, so this step reapplies the edit
            // permission and leaves the grids' enabled state unrelated to the check box.
            foreach (var dgv in _dataGridViews) {
                dgv.Enabled = _configuringAllowed;
            }
        }
        #endregion
    }
}
