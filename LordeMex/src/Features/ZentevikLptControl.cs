/*
 * Shows a test id, an execution state and a test result in a table, and exposes them to a host as
 * byte and string properties. Each combo box is bound to a list of byte-to-text pairs: the byte
 * key is the value and the text is what is shown. Each combo box also has a status decorator that
 * holds its message, while the combo box itself holds its border status. Selection changes are
 * re-raised as this control's own events unless they are suspended. Both combo boxes are enabled
 * only while ConfiguringAllowed is true, and every public property first checks that the control
 * is not disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Hides the control from COM callers.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikLptControl : UserControl
    {
        /// <summary>
        /// Holds the status message shown for the execution state combo box. It is disposed in
        /// Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _executionStatusDecorator;
        private readonly ZentevikStatusDecorator _testIdDecorator;

        /// <summary>
        /// Starts false, so the constructor's call to ConfigureChildControls leaves both combo
        /// boxes disabled.
        /// </summary>
        private bool _configuringAllowed;
        /// <summary>
        /// While true, selection changes are dropped rather than queued. Resuming does not replay
        /// them.
        /// </summary>
        private bool _suspendEvents;

        #region GUI

        private TableLayoutPanel tlpLpt;
        private ZentevikLabel lblTestId;
        private ZentevikComboBox cboTestId;
        private ZentevikLabel lblDescriptionTestId;
        private ZentevikLabel lblExecutionState;
        private ZentevikLabel lblTestResultValue;
        private ZentevikLabel lblTestResult;
        private ZentevikComboBox cboExecutionState;

        /// <summary>
        /// Raised from the combo box's SelectedIndexChanged with this control as sender. It is not
        /// raised while events are suspended.
        /// </summary>
        public event EventHandler ExecutorStateValueChanged;
        public event EventHandler TestIdValueChanged;

        /// <summary>
        /// No file held the constructor. The combo boxes start locked, as configuring is not
        /// allowed until the host sets ConfiguringAllowed.
        /// </summary>
        public ZentevikLptControl()
        {
            InitializeComponent();
            // The decorators wrap controls made by InitializeComponent, so they are created after it.
            _executionStatusDecorator = new ZentevikStatusDecorator(cboExecutionState);
            _testIdDecorator = new ZentevikStatusDecorator(cboTestId);
            ConfigureChildControls();
        }

        public byte ExecutionState
        {
            get
            {
                CheckDiposed();
                // Unboxes SelectedValue straight to byte, so an item must be selected.
                return (byte) cboExecutionState.SelectedValue;
            }

            set
            {
                CheckDiposed();
                // Selects by key rather than by index. An unknown key clears the selection, as
                // SetComboBoxItemByValue explains.
                Threading.ExecuteAction(() => SetComboBoxItemByValue(cboExecutionState, value), this);
            }
        }

        public string ExecutionStateMessage
        {
            get
            {
                CheckDiposed();
                return _executionStatusDecorator.StatusMessage;
            }

            set
            {
                CheckDiposed();
                Threading.ExecuteAction(() => _executionStatusDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus ExecutionStateStatus
        {
            get
            {
                CheckDiposed();
                return cboExecutionState.WidgetStatus;
            }

            set
            {
                CheckDiposed();
                Threading.ExecuteAction(() => cboExecutionState.WidgetStatus = value, this);
            }
        }

        public byte TestId
        {
            get
            {
                CheckDiposed();
                return (byte) cboTestId.SelectedValue;
            }

            set
            {
                CheckDiposed();
                Threading.ExecuteAction(() => SetComboBoxItemByValue(cboTestId, value), this);
            }
        }

        public string TestIdMessage
        {
            get
            {
                CheckDiposed();
                return _testIdDecorator.StatusMessage;
            }

            set
            {
                CheckDiposed();
                Threading.ExecuteAction(() => _testIdDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus TestIdStatus
        {
            get
            {
                CheckDiposed();
                return cboTestId.WidgetStatus;
            }

            set
            {
                CheckDiposed();
                Threading.ExecuteAction(() => cboTestId.WidgetStatus = value, this);
            }
        }

        public string TestResult
        {
            get
            {
                CheckDiposed();
                return lblTestResultValue.Text;
            }

            set
            {
                CheckDiposed();
                Threading.ExecuteAction(() => lblTestResultValue.Text = value, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckDiposed();
                return _configuringAllowed;
            }

            set
            {
                CheckDiposed();
                // Comparing first skips re-applying Enabled when the value has not changed.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(ConfigureChildControls, this);
                }
            }
        }

        /// <summary>
        /// Binds the execution state options and leaves the test id combo box empty until
        /// SetTestIdOptions supplies its list. A null argument throws before the test id combo box
        /// is touched.
        /// </summary>
        public void InitializeComboBoxes(Dictionary<byte, string> executionStateOptions)
        {
            InitializeComboBox(cboExecutionState, executionStateOptions);
            InitializeComboBox(cboTestId, new Dictionary<byte, string>());
        }

        public void SetTestIdOptions(Dictionary<byte, string> testIdOptions)
        {
            Threading.ExecuteAction(() => InitializeComboBox(cboTestId, testIdOptions), this);
        }

        public void SuspendEvents()
        {
            CheckDiposed();
            _suspendEvents = true;
        }

        public void ResumeEvents()
        {
            CheckDiposed();
            _suspendEvents = false;
        }

        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed before the base control that owns the combo boxes they
            // wrap.
            _executionStatusDecorator.Dispose();
            _testIdDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void CheckDiposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void ExecutionStateComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            if (_suspendEvents)
            {
                return;
            }

            EventHandler handler = ExecutorStateValueChanged;

            handler?.Invoke(this, new EventArgs());
        }

        private void TestIdComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            if (_suspendEvents)
            {
                return;
            }

            EventHandler handler = TestIdValueChanged;

            handler?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Enabled mirrors _configuringAllowed, so this must run again after every change to that
        /// field.
        /// </summary>
        private void ConfigureChildControls()
        {
            cboExecutionState.Enabled = _configuringAllowed;
            cboTestId.Enabled = _configuringAllowed;
        }

        private void InitializeComboBox(ComboBox comboBox, Dictionary<byte, string> dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }

            // ToList yields a List<KeyValuePair<byte, string>>. SetComboBoxItemByValue depends on
            // this exact type, so another source type would make its selection a no-op.
            comboBox.DataSource = dataSource.ToList();

            // The members name the pair's properties, so Key becomes SelectedValue and Value is
            // the displayed text.
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
        }

        /// <summary>
        /// Example: with keys {1, 2}, value 2 selects that item and value 5 sets index -1. An empty
        /// list leaves the combo box untouched.
        /// </summary>
        private void SetComboBoxItemByValue(ComboBox comboBox, byte value)
        {
            if (comboBox.DataSource == null)
            {
                return;
            }

            // A data source of any other type is ignored.
            if (comboBox.DataSource is List<KeyValuePair<byte, string>> peskyList)
            {
                if (peskyList.Any(x => x.Key == value))
                {
                    comboBox.SelectedValue = value;
                }
                else if (peskyList.Any())
                {
                    // Clearing the selection means SelectedValue is no longer a byte, so the
                    // ExecutionState and TestId getters need a valid selection again before they
                    // are read.
                    comboBox.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Places each caption label in column 2 and its combo box or value label in column 0 of
        /// the same row. The test id is on row 2, the execution state on row 3, the result on row
        /// 10, and the description label at column 0, row 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpLpt = new System.Windows.Forms.TableLayoutPanel();
            this.lblTestId = new ZentevikLabel();
            this.cboTestId = new ZentevikComboBox();
            this.lblDescriptionTestId = new ZentevikLabel();
            this.lblExecutionState = new ZentevikLabel();
            this.cboExecutionState = new ZentevikComboBox();
            this.lblTestResultValue = new ZentevikLabel();
            this.lblTestResult = new ZentevikLabel();
            this.tlpLpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpLpt
            // 
            this.tlpLpt.ColumnCount = 3;
            this.tlpLpt.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpLpt.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpLpt.Controls.Add(this.lblTestId, 2, 2);
            this.tlpLpt.Controls.Add(this.cboTestId, 0, 2);
            this.tlpLpt.Controls.Add(this.lblExecutionState, 2, 3);
            this.tlpLpt.Controls.Add(this.lblTestResultValue, 0, 10);
            this.tlpLpt.Controls.Add(this.lblTestResult, 2, 10);
            this.tlpLpt.Controls.Add(this.cboExecutionState, 0, 3);
            this.tlpLpt.Controls.Add(this.lblDescriptionTestId, 0, 0);
            this.tlpLpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLpt.Location = new System.Drawing.Point(2, 2);
            this.tlpLpt.Name = "tlpLpt";
            this.tlpLpt.RowCount = 1;
            this.tlpLpt.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLpt.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLpt.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLpt.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpLpt.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpLpt.Size = new System.Drawing.Size(328, 54);
            this.tlpLpt.TabIndex = 2;
            // 
            // lblTestId
            // 
            this.lblTestId.AutoSize = false;
            this.lblTestId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblTestId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTestId.Font = new System.Drawing.Font("Arial", 12F);
            this.lblTestId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblTestId.Location = new System.Drawing.Point(10, 2);
            this.lblTestId.Name = "lblTestId";
            this.lblTestId.Size = new System.Drawing.Size(103, 119);
            this.lblTestId.TabIndex = 2;
            this.lblTestId.Text = "Test Id";
            this.lblTestId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboTestId
            // 
            this.cboTestId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboTestId.BackColor = System.Drawing.Color.White;
            this.cboTestId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTestId.Font = new System.Drawing.Font("Arial", 12F);
            this.cboTestId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboTestId.FormattingEnabled = false;
            this.cboTestId.Location = new System.Drawing.Point(231, 13);
            this.cboTestId.Name = "cboTestId";
            this.cboTestId.Size = new System.Drawing.Size(167, 76);
            this.cboTestId.TabIndex = 0;
            this.cboTestId.WidgetStatus = LordeMex.BorderStatus.Green;
            this.cboTestId.SelectedIndexChanged += new System.EventHandler(this.TestIdComboBoxSelectedValueChanged);
            // 
            // lblDescriptionTestId
            // 
            this.lblDescriptionTestId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescriptionTestId.AutoSize = false;
            this.lblDescriptionTestId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblDescriptionTestId.Font = new System.Drawing.Font("Arial", 12F);
            this.lblDescriptionTestId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDescriptionTestId.Location = new System.Drawing.Point(231, 93);
            this.lblDescriptionTestId.Name = "lblDescriptionTestId";
            this.lblDescriptionTestId.Size = new System.Drawing.Size(331, 186);
            this.lblDescriptionTestId.TabIndex = 3;
            this.lblDescriptionTestId.Text = "Test Description";
            this.lblDescriptionTestId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblExecutionState
            // 
            this.lblExecutionState.AutoSize = false;
            this.lblExecutionState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblExecutionState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExecutionState.Font = new System.Drawing.Font("Arial", 12F);
            this.lblExecutionState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblExecutionState.Location = new System.Drawing.Point(10, 28);
            this.lblExecutionState.Name = "lblExecutionState";
            this.lblExecutionState.Size = new System.Drawing.Size(103, 119);
            this.lblExecutionState.TabIndex = 10;
            this.lblExecutionState.Text = "Execution State";
            this.lblExecutionState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboExecutionState
            // 
            this.cboExecutionState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboExecutionState.BackColor = System.Drawing.Color.White;
            this.cboExecutionState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExecutionState.Font = new System.Drawing.Font("Arial", 12F);
            this.cboExecutionState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.cboExecutionState.FormattingEnabled = false;
            this.cboExecutionState.Location = new System.Drawing.Point(231, 330);
            this.cboExecutionState.Name = "cboExecutionState";
            this.cboExecutionState.Size = new System.Drawing.Size(167, 76);
            this.cboExecutionState.TabIndex = 12;
            this.cboExecutionState.WidgetStatus = LordeMex.BorderStatus.Green;
            this.cboExecutionState.SelectedIndexChanged += new System.EventHandler(this.ExecutionStateComboBoxSelectedValueChanged);
            // 
            // lblTestResultValue
            // 
            this.lblTestResultValue.AutoSize = false;
            this.lblTestResultValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblTestResultValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTestResultValue.Font = new System.Drawing.Font("Arial", 12F);
            this.lblTestResultValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblTestResultValue.Location = new System.Drawing.Point(231, 103);
            this.lblTestResultValue.Name = "lblTestResultValue";
            this.lblTestResultValue.Size = new System.Drawing.Size(329, 119);
            this.lblTestResultValue.TabIndex = 11;
            this.lblTestResultValue.Text = "Not Available";
            this.lblTestResultValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTestResult
            // 
            this.lblTestResult.AutoSize = false;
            this.lblTestResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblTestResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTestResult.Font = new System.Drawing.Font("Arial", 12F);
            this.lblTestResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblTestResult.Location = new System.Drawing.Point(10, 103);
            this.lblTestResult.Name = "lblTestResult";
            this.lblTestResult.Size = new System.Drawing.Size(103, 119);
            this.lblTestResult.TabIndex = 1;
            this.lblTestResult.Text = "Test Result";
            this.lblTestResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ZentevikLptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpLpt);
            this.Name = "ZentevikLptControl";
            this.Size = new System.Drawing.Size(328, 54);
            this.tlpLpt.ResumeLayout(false);
            this.tlpLpt.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
