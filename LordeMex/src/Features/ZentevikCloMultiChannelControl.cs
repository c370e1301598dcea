using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features {
    /// <summary>
    /// Schedule panel for up to six channels: the same widgets as ZentevikCloMultiChannelControlV2
    /// (enable check box, channel-count combo box, one label and one two-row grid per channel), with
    /// the channel rows built in a loop.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikCloMultiChannelControl : UserControl {
        private const int ChannelCount = 6;
        private const int PeriodCount = 16;

        #region Event Initializations
        public event EventHandler EnabledChangedEvent;
        public event EventHandler NumberOfActiveChannelsChangedEvent;
        public event EventHandler ValuesDataGridChangedEvent;
        #endregion

        #region Global Variables
        private readonly List<ZentevikLabel> _labels = new List<ZentevikLabel>();
        private readonly List<ZentevikDataGridView> _dataGridViews = new List<ZentevikDataGridView>();
        private readonly List<ZentevikStatusDecorator> _decorators = new List<ZentevikStatusDecorator>();

        private bool _enabledValue;
        private bool _suspendUpdate;

        private int _numberOfActiveChannels;
        private int _minNumberOfChannels;
        private int _maxNumberOfChannels;

        private bool _enablingAllowed;
        private bool _configuringAllowed;
        #endregion

        #region Controls
        private TableLayoutPanel tlpCloMultiChannel;
        private ZentevikComboBox cboNumberOfChannels;
        private ZentevikLabel lblNumberOfChannels;
        private ZentevikCheckBox chkEnable;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the panel with all six channels active and selectable, and both enabling and
        /// editing allowed until a caller says otherwise.
        /// </summary>
        public ZentevikCloMultiChannelControl() {
            _numberOfActiveChannels = ChannelCount;
            _minNumberOfChannels = 1;
            _maxNumberOfChannels = ChannelCount;

            _enablingAllowed = true;
            _configuringAllowed = true;

            this.InitializeComponents();

            // Decorator order: the channel-count combo box first, then one per grid in channel
            // order. SetStatusMessage depends on this order.
            _decorators.Add(new ZentevikStatusDecorator(cboNumberOfChannels));
            foreach (ZentevikDataGridView dgv in _dataGridViews) {
                _decorators.Add(new ZentevikStatusDecorator(dgv));
            }

            this.AddMaxNumberOfChannelsDelegate();
        }
        #endregion

        #region Properties
        public bool EnablingAllowed {
            get {
                CheckDisposedState();
                return _enablingAllowed;
            }
            set {
                this.CheckDisposedState();
                if (_enablingAllowed == value) {
                    return;
                }

                _enablingAllowed = value;
                Threading.ExecuteAction(UpdateAllowedEditDelegate, this);
            }
        }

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

        public bool IsEnabled {
            get {
                CheckDisposedState();
                return _enabledValue;
            }
            set {
                this.CheckDisposedState();
                _enabledValue = value;
                Threading.ExecuteAction(SetEnabledDelegate, this);
            }
        }

        /// <summary>
        /// Setting this does not raise NumberOfActiveChannelsChangedEvent; only a change made in
        /// the combo box does.
        /// </summary>
        public int NumberOfActiveChannels {
            get {
                CheckDisposedState();
                return _numberOfActiveChannels;
            }
            set {
                this.CheckDisposedState();
                _numberOfActiveChannels = value;
                Threading.ExecuteAction(SetVisibility, this);
            }
        }

        /// <summary>
        /// The maximum must not exceed the number of grids (six).
        /// </summary>
        public int MaxNumberOfChannels {
            get {
                CheckDisposedState();
                return _maxNumberOfChannels;
            }
            set {
                this.CheckDisposedState();
                _maxNumberOfChannels = value;
                if (_maxNumberOfChannels < NumberOfActiveChannels) {
                    NumberOfActiveChannels = _maxNumberOfChannels;
                }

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
        /// One list of periods per channel up to the maximum, whether or not the channel is shown.
        /// </summary>
        public List<List<DataGridScene>> CloChannelValues {
            get {
                CheckDisposedState();
                return GetDataGrids();
            }
            set {
                CheckDisposedState();
                Threading.ExecuteAction(delegate {SetDataGrids(value);}, this);
            }
        }
        #endregion

        #region Public Methods
        public void SuspendEvents() {
            CheckDisposedState();
            _suspendUpdate = true;
        }

        public void ResumeEvents() {
            CheckDisposedState();
            _suspendUpdate = false;
        }

        /// <summary>
        /// Index 0 is the channel-count combo box, index 1 onward each channel grid.
        /// </summary>
        public void SetStatusMessage(List<string> statusMessage) {
            CheckDisposedState();
            Threading.ExecuteAction(delegate {
                for (int i = 0; i < _decorators.Count; i++) {
                    _decorators[i].StatusMessage = statusMessage[i];
                }
            }, this);
        }

        /// <summary>
        /// Index 0 is the channel-count combo box, index 1 onward each channel grid, as in
        /// SetStatusMessage.
        /// </summary>
        public void SetBorderStatus(List<BorderStatus> borderStatus) {
            CheckDisposedState();
            Threading.ExecuteAction(delegate {
                cboNumberOfChannels.WidgetStatus = borderStatus[0];
                for (int i = 0; i < _dataGridViews.Count; i++) {
                    _dataGridViews[i].WidgetStatus = borderStatus[i + 1];
                }
            }, this);
        }
        #endregion

        #region Protected Methods
        protected override void Dispose(bool disposing) {
            _decorators.ForEach(x => x.Dispose());
            _decorators.Clear();

            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        private void chkEnable_CheckChangedEvent(object sender, EventArgs e) {
            if (_suspendUpdate) {
                return;
            }

            _enabledValue = chkEnable.Checked;

            EventHandler tmp = EnabledChangedEvent;
            if (tmp != null) {
                tmp(this, e);
            }
        }

        private void cboNumberOfChannels_IndexChanged(object sender, EventArgs e) {
            if (_suspendUpdate) {
                return;
            }

            // Item i holds the count i + 1.
            _numberOfActiveChannels = cboNumberOfChannels.SelectedIndex + 1;
            SetVisibility();

            EventHandler tmp = NumberOfActiveChannelsChangedEvent;
            if (tmp != null) {
                tmp(this, e);
            }
        }

        private void OnDataGrid_CellValueChanged(object sender, EventArgs e) {
            if (_suspendUpdate) {
                return;
            }

            EventHandler tmp = ValuesDataGridChangedEvent;
            if (tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Gives text box editors the digit filter, removing it first so it is attached once.
        /// </summary>
        private void OnDataGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            e.Control.KeyPress -= OnDataGrid_KeyPress;
            TextBox tb = e.Control as TextBox;
            if (tb != null) {
                tb.KeyPress += OnDataGrid_KeyPress;
            }
        }

        private void OnDataGrid_KeyPress(object sender, KeyPressEventArgs e) {
            if ((!char.IsControl(e.KeyChar)) && (!char.IsDigit(e.KeyChar))) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Text that does not parse as an int is put back to the cell's stored value.
        /// </summary>
        private void OnDataGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            var dataGrid = (DataGridView)sender;
            int input;
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out input) && dataGrid.EditingControl != null) {
                dataGrid.EditingControl.Text = Convert.ToString(dataGrid[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        private void UpdateAllowedEditDelegate() {
            chkEnable.Enabled = _enablingAllowed;
            foreach (var dgv in _dataGridViews) {
                dgv.Enabled = _configuringAllowed;
            }
        }

        private void SetEnabledDelegate() {
            chkEnable.Checked = _enabledValue;
        }

        /// <summary>
        /// The combo box holds the counts 1 to the maximum.
        /// </summary>
        private void AddMaxNumberOfChannelsDelegate() {
            cboNumberOfChannels.Items.Clear();
            for (int i = 1; i <= _maxNumberOfChannels; i++) {
                cboNumberOfChannels.Items.Add(i);
            }

            SetVisibility();
        }

        /// <summary>
        /// Shows the channels below the active count and selects that count in the combo box.
        /// </summary>
        private void SetVisibility() {
            for (int i = 0; i < _dataGridViews.Count; i++) {
                bool visible = (i < _numberOfActiveChannels);

                _labels[i].Visible = visible;
                _dataGridViews[i].Visible = visible;
            }

            if (_numberOfActiveChannels <= cboNumberOfChannels.Items.Count) {
                cboNumberOfChannels.SelectedIndex = _numberOfActiveChannels - 1;
            }
        }

        private void CheckDisposedState() {
            if (this.IsDisposed) {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Row 0 of each grid holds the working hours, row 1 the dim levels; each column is one
        /// period.
        /// </summary>
        private List<List<DataGridScene>> GetDataGrids() {
            List<List<DataGridScene>> outputList = new List<List<DataGridScene>>();

            for (int i = 0; i < _maxNumberOfChannels; i++) {
                var scene = new List<DataGridScene>();
                DataGridViewRow rowWorkHour = _dataGridViews[i].Rows[0];
                DataGridViewRow rowDimLevel = _dataGridViews[i].Rows[1];

                for (int columnIndex = 0; columnIndex < rowWorkHour.Cells.Count; columnIndex++) {
                    scene.Add(new DataGridScene(Convert.ToInt32(rowWorkHour.Cells[columnIndex].Value),
                        Convert.ToInt32(rowDimLevel.Cells[columnIndex].Value)));
                }

                outputList.Add(scene);
            }
            return outputList;
        }

        /// <summary>
        /// The outer list needs an entry for every channel up to the maximum; each inner list at
        /// most 16 periods.
        /// </summary>
        private void SetDataGrids(List<List<DataGridScene>> data) {
            for (int channelIndex = 0; channelIndex < _maxNumberOfChannels; channelIndex++) {
                var rowDimLevel = new object[PeriodCount];
                var rowWorkHour = new object[PeriodCount];

                int tempHour = 0;
                foreach (var period in data[channelIndex]) {
                    rowDimLevel[tempHour] = period.DimLevel;
                    rowWorkHour[tempHour] = period.WorkingHour;
                    tempHour += 1;
                }

                ZentevikDataGridView dgv = _dataGridViews[channelIndex];
                dgv.Rows.Clear();
                dgv.Rows.Add(rowWorkHour);
                dgv.Rows.Add(rowDimLevel);
                dgv.Rows[0].HeaderCell.Value = ZentevikCloMultiChannelControlStrings.WorkHourNoteMessage;
                dgv.Rows[1].HeaderCell.Value = ZentevikCloMultiChannelControlStrings.DimLevelNoteMessage;

                dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                foreach (DataGridViewColumn column in dgv.Columns) {
                    column.MinimumWidth = 35;
                }
            }
        }

        private void InitializeComponents() {
            #region InitializeComponents
            tlpCloMultiChannel = new TableLayoutPanel();
            cboNumberOfChannels = new ZentevikComboBox();
            lblNumberOfChannels = new ZentevikLabel();
            chkEnable = new ZentevikCheckBox();
            tlpCloMultiChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpCloMultiChannel
            // 
            // Table rows: 0 holds the check box, 1 the count, then a label row and a grid row per
            // channel, and a last spacing row.
            tlpCloMultiChannel.ColumnCount = 2;
            tlpCloMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpCloMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCloMultiChannel.Dock = DockStyle.Fill;
            tlpCloMultiChannel.Location = new Point(0, 0);
            tlpCloMultiChannel.Name = "tlpCloMultiChannel";
            tlpCloMultiChannel.RowCount = 3 + 2 * ChannelCount;
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpCloMultiChannel.Controls.Add(chkEnable, 0, 0);
            tlpCloMultiChannel.Controls.Add(lblNumberOfChannels, 0, 1);
            tlpCloMultiChannel.Controls.Add(cboNumberOfChannels, 1, 1);
            for (int i = 0; i < ChannelCount; i++) {
                tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
                tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 90F));
                ZentevikLabel label = this.CreateChannelLabel(i + 1);
                ZentevikDataGridView dgv = this.CreateChannelGrid(i + 1);
                tlpCloMultiChannel.Controls.Add(label, 0, 2 + 2 * i);
                tlpCloMultiChannel.Controls.Add(dgv, 0, 3 + 2 * i);
                tlpCloMultiChannel.SetColumnSpan(dgv, 2);
                _labels.Add(label);
                _dataGridViews.Add(dgv);
            }
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tlpCloMultiChannel.Size = new Size(600, 70 + 120 * ChannelCount);
            tlpCloMultiChannel.TabIndex = 1;
            // 
            // cboNumberOfChannels
            // 
            cboNumberOfChannels.Anchor = AnchorStyles.Left;
            cboNumberOfChannels.BackColor = Color.White;
            cboNumberOfChannels.DropDownStyle = ComboBoxStyle.DropDownList;
            cboNumberOfChannels.Font = new Font("Cambria", 9.75F);
            cboNumberOfChannels.ForeColor = Color.FromArgb(32, 32, 32);
            cboNumberOfChannels.FormattingEnabled = true;
            cboNumberOfChannels.Location = new Point(133, 33);
            cboNumberOfChannels.Name = "cboNumberOfChannels";
            cboNumberOfChannels.Size = new Size(121, 22);
            cboNumberOfChannels.TabIndex = 8;
            cboNumberOfChannels.WidgetStatus = BorderStatus.Default;
            cboNumberOfChannels.SelectedIndexChanged += cboNumberOfChannels_IndexChanged;
            // 
            // lblNumberOfChannels
            // 
            lblNumberOfChannels.AutoSize = true;
            lblNumberOfChannels.BackColor = Color.FromArgb(224, 224, 224);
            lblNumberOfChannels.Dock = DockStyle.Fill;
            lblNumberOfChannels.Font = new Font("Cambria", 9.75F);
            lblNumberOfChannels.ForeColor = Color.FromArgb(48, 48, 48);
            lblNumberOfChannels.Location = new Point(3, 30);
            lblNumberOfChannels.Name = "lblNumberOfChannels";
            lblNumberOfChannels.Size = new Size(124, 30);
            lblNumberOfChannels.TabIndex = 17;
            lblNumberOfChannels.Text = "Number Of Channels";
            lblNumberOfChannels.TextAlign = ContentAlignment.MiddleLeft;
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
            chkEnable.CheckChangedEvent += chkEnable_CheckChangedEvent;
            // 
            // ZentevikCloMultiChannelControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(tlpCloMultiChannel);
            this.Name = "cloMultiChannelControl";
            this.Size = new Size(600, 70 + 120 * ChannelCount);
            tlpCloMultiChannel.ResumeLayout(false);
            tlpCloMultiChannel.PerformLayout();
            foreach (ZentevikDataGridView dgv in _dataGridViews) {
                ((ISupportInitialize)dgv).EndInit();
            }
            this.ResumeLayout(false);
            #endregion
        }

        private ZentevikLabel CreateChannelLabel(int channel) {
            ZentevikLabel label = new ZentevikLabel();
            label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label.AutoSize = true;
            label.BackColor = Color.FromArgb(224, 224, 224);
            label.Font = new Font("Cambria", 9.75F);
            label.ForeColor = Color.FromArgb(48, 48, 48);
            label.Name = "lblChannel" + channel;
            label.Size = new Size(60, 13);
            label.Text = "Channel " + channel;
            label.TextAlign = ContentAlignment.MiddleLeft;
            return label;
        }

        /// <summary>
        /// A grid of 16 period columns with hidden column headers; the row headers set in
        /// SetDataGrids are the only captions. Left in BeginInit until InitializeComponents ends.
        /// </summary>
        private ZentevikDataGridView CreateChannelGrid(int channel) {
            ZentevikDataGridView dgv = new ZentevikDataGridView();
            ((ISupportInitialize)dgv).BeginInit();
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeColumns = false;
            dgv.AllowUserToResizeRows = false;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgv.ColumnHeadersDefaultCellStyle = CreateCellStyle(Color.FromArgb(96, 96, 96), Color.FromArgb(224, 224, 224), FontStyle.Bold, DataGridViewTriState.True);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.ColumnHeadersVisible = false;
            for (int i = 1; i <= PeriodCount; i++) {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = "Hour " + i;
                column.Name = "Hour" + i;
                column.Width = 5;
                dgv.Columns.Add(column);
            }
            dgv.DefaultCellStyle = CreateCellStyle(Color.FromArgb(255, 255, 255), Color.FromArgb(64, 64, 64), FontStyle.Regular, DataGridViewTriState.False);
            dgv.Dock = DockStyle.Fill;
            dgv.GridColor = Color.FromArgb(64, 64, 64);
            dgv.Name = "dgrChannel" + channel;
            dgv.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgv.RowHeadersDefaultCellStyle = CreateCellStyle(Color.FromArgb(96, 96, 96), Color.FromArgb(224, 224, 224), FontStyle.Regular, DataGridViewTriState.True);
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv.RowTemplate.Height = 24;
            dgv.Size = new Size(594, 84);
            dgv.WidgetStatus = BorderStatus.Default;
            dgv.CellValidating += OnDataGrid_CellValidating;
            dgv.CellValueChanged += OnDataGrid_CellValueChanged;
            dgv.EditingControlShowing += OnDataGrid_EditingControlShowing;
            return dgv;
        }

        private static DataGridViewCellStyle CreateCellStyle(Color backColor, Color foreColor, FontStyle fontStyle, DataGridViewTriState wrapMode) {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = backColor;
            style.Font = new Font("Cambria", 9.75F, fontStyle, GraphicsUnit.Point, ((byte)(0)));
            style.ForeColor = foreColor;
            style.SelectionBackColor = Color.FromArgb(250, 224, 0);
            style.SelectionForeColor = Color.FromArgb(32, 32, 32);
            style.WrapMode = wrapMode;
            return style;
        }
        #endregion
    }
}
