/*
 * Shows a two-column table of PWM labels and RPM values in a bordered grid and lets the user edit
 * only the RPM column. Values are assigned through the Values property, which replaces the grid's
 * bound table with a copy. Edits then flow back in order: key filtering, cell validation, and
 * finally UpdateTableValues, which writes the RPM numbers into the stored table and raises
 * ValuesChanged. Status, status message and enabled state are forwarded through Threading helpers
 * to the group box and its decorator.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Displays information about the values of the active cooling table in a data grid view.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikActiveCoolingTableControl : UserControl
    {
        /// <summary>
        /// Attaches a status message to grpValues; this control owns it and disposes it in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _valuesDecorator;
        /// <summary>
        /// Holds the values handed to callers; the grid is bound to a copy, so edits reach this
        /// table only through UpdateTableValues.
        /// </summary>
        private DataTable _tableValues = new DataTable();
        private bool _configuringAllowed = true;
        private ZentevikGroupBox grpValues;
        private ZentevikDataGridView dgvValues;

        /// <summary>
        /// Column indices of the grid, in the order the columns are added: PWM first, then RPM.
        /// </summary>
        private enum tableValues
        {
            PWM,
            OutputRPM
        }

        /// <summary>
        /// Creates the control with an empty table of values.
        /// </summary>
        public ZentevikActiveCoolingTableControl()
        {
            InitializeComponent();

            _valuesDecorator = new ZentevikStatusDecorator(grpValues);

            DataTable dt = new DataTable();
            dt.Columns.Add("PWM", typeof(string));
            dt.Columns.Add("RPM", typeof(int));
            dgvValues.DataSource = dt;

            dgvValues.Columns[(int)tableValues.PWM].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvValues.Columns[(int)tableValues.PWM].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgvValues.Columns[(int)tableValues.OutputRPM].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvValues.Columns[(int)tableValues.OutputRPM].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvValues.Columns[(int)tableValues.PWM].ReadOnly = true;
        }

        /// <summary>
        /// Called when values of the active cooling table change.
        /// </summary>
        public event EventHandler ValuesChanged;

        /// <summary>
        /// Gets or sets the values of the grid.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The object was disposed.</exception>
        public DataTable Values
        {
            get
            {
                ThrowIfDisposed();
                return _tableValues;
            }
            set
            {
                ThrowIfDisposed();
                // Null or unchanged tables are ignored, so no redraw happens when the same content
                // is assigned again. The new table is stored by reference, and later edits write
                // into it.
                if (value != null && !Validation.DataTablesEqual(_tableValues, value))
                {
                    _tableValues = value;
                    // The grid is refreshed through Threading.ExecuteActionAsync, with the grid as
                    // the target control.
                    Threading.ExecuteActionAsync(() => DisplayValues(), dgvValues);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status of the values of the grid.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The object was disposed.</exception>
        public BorderStatus ValuesStatus
        {
            get
            {
                ThrowIfDisposed();
                return grpValues.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => grpValues.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the status message of the values.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The object was disposed.</exception>
        public string ValuesStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _valuesDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _valuesDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets whether the user is allowed for configuring the grid.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The object was disposed.</exception>
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                ThrowIfDisposed();
                // The grid is enabled or disabled only when the flag actually changes.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateAllowConfiguring, this);
                }
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The status decorator is disposed before the base control and its child controls.
            _valuesDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every public property calls this first, so any access after disposal throws instead of
        /// touching released controls.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void UpdateAllowConfiguring()
        {
            grpValues.Enabled = _configuringAllowed;
            dgvValues.Enabled = _configuringAllowed;
        }

        // only called by data grid view
        private void ValidateOutputRPM(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int valRPM;

            // PWM cells are read-only, so only RPM edits need checking.
            if (e.ColumnIndex == (int)tableValues.PWM)
            {
                return;
            }

            // Text that does not parse as an int is replaced with the cell's current value. The
            // method never sets e.Cancel; it corrects the editor text, and that text is what gets
            // committed.
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out valRPM))
            {
                dgvValues.EditingControl.Text = dgvValues[e.ColumnIndex, e.RowIndex].Value.ToString();
                return;
            }

            // Row 0 may not drop below row 1, and row 1 may not rise above row 0. For example,
            // with 3000 in row 0 and 2000 in row 1, typing 1500 into row 0 becomes 2000. Rows
            // after the second are not compared, and editing row 0 reads row 1, so two rows must
            // exist.
            if (e.RowIndex == 0)
            {
                int nextRPM = int.Parse(dgvValues[e.ColumnIndex, e.RowIndex + 1].Value.ToString());
                if (valRPM < nextRPM)
                    dgvValues.EditingControl.Text = nextRPM.ToString(CultureInfo.InvariantCulture);
            }
            else if (e.RowIndex == 1)
            {
                int prevRPM = int.Parse(dgvValues[e.ColumnIndex, e.RowIndex - 1].Value.ToString());
                if (valRPM > prevRPM)
                    dgvValues.EditingControl.Text = prevRPM.ToString(CultureInfo.InvariantCulture);
            }
        }

        // only called by data grid view
        private void UpdateTableValues(object sender, DataGridViewCellEventArgs e)
        {
            int rowCount = 0;
            // Rows are matched by position, so the bound copy and _tableValues must have the same
            // row count and order. Each RPM value is re-parsed to an int before it is stored.
            foreach (DataRow r in ((DataTable)dgvValues.DataSource).Rows)
            {
                _tableValues.Rows[rowCount][(int)tableValues.OutputRPM] = int.Parse(Convert.ToString(r[(int)tableValues.OutputRPM]));
                rowCount++;
            }
            OnValuesChanged();
        }

        private void KeyPressed(object sender, KeyPressEventArgs e)
        {
            KeyDetected(sender, e.KeyChar);
            // Only digits, Enter and Backspace reach the editor; every other key is marked as
            // handled and dropped.
            e.Handled = IsValidKey(e) == false && e.KeyChar != '\b';
        }

        /// <summary>
        /// Accepts a digit or Enter; Backspace is let through separately in KeyPressed.
        /// </summary>
        private bool IsValidKey(KeyPressEventArgs e)
        {
            if (!IsValidNumber(e))
                return IsValidEnter(e);
            return true;
        }

        private bool IsValidNumber(KeyPressEventArgs e)
        {
            return char.IsDigit(e.KeyChar);
        }

        private bool IsValidEnter(KeyPressEventArgs e)
        {
            return e.KeyChar == '\r';
        }

        private void KeyDetected(object sender, char c)
        {
            // Pressing Enter turns validation on for the sender, so ValidateOutputRPM runs when
            // the edit is committed.
            if (c == '\r')
                ((Control)sender).CausesValidation = true;
        }

        private void EditingControl_Showing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Unsubscribing before subscribing keeps exactly one KeyPressed handler when the grid
            // reuses the same editing control for a later edit.
            e.Control.KeyPress -= new KeyPressEventHandler(this.KeyPressed);
            e.Control.KeyPress += new KeyPressEventHandler(this.KeyPressed);
        }

        /// <summary>
        /// Called by the class itself whenever a value changes.
        /// </summary>
        private void OnValuesChanged()
        {
            ValuesChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Displays the current values.
        /// </summary>
        private void DisplayValues()
        {
            DataTable dt;
            // Any pending edit is committed before the old rows are cleared, so it does not point
            // at a row that no longer exists.
            dgvValues.EndEdit();
            dt = (DataTable)dgvValues.DataSource;
            dt.Rows.Clear();
            // Binding a copy keeps grid edits out of _tableValues until UpdateTableValues copies
            // them back.
            dt = _tableValues.Copy();
            dgvValues.DataSource = dt;
            // Rebinding regenerates the columns, so sort mode and the read-only PWM column must be
            // set again. This is done only when the new table has rows.
            if (dt.Rows.Count > 0)
            {
                dgvValues.Columns[(int)tableValues.PWM].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvValues.Columns[(int)tableValues.OutputRPM].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvValues.Columns[(int)tableValues.PWM].ReadOnly = true;
            }
        }

        /// <summary>
        /// Builds the layout: the grid fills the group box and has no column or row headers. The
        /// four grid events hooked at the end drive the editing path: key filtering, validation and
        /// write-back.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            grpValues = new ZentevikGroupBox();
            dgvValues = new ZentevikDataGridView();
            grpValues.SuspendLayout();
            ((ISupportInitialize)dgvValues).BeginInit();
            SuspendLayout();
            //
            // grpValues
            //
            grpValues.Controls.Add(dgvValues);
            grpValues.Dock = DockStyle.Fill;
            grpValues.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            grpValues.Location = new Point(0, 0);
            grpValues.Name = "grpValues";
            grpValues.Size = new Size(250, 150);
            grpValues.TabIndex = 0;
            grpValues.TabStop = false;
            grpValues.Text = "Active cooling table";
            grpValues.WidgetStatus = BorderStatus.None;
            //
            // dgvValues
            //
            dgvValues.AllowUserToAddRows = false;
            dgvValues.AllowUserToResizeRows = false;
            dgvValues.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = Color.FromArgb(240, 240, 240);
            columnHeadersCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            columnHeadersCellStyle.ForeColor = Color.FromArgb(64, 64, 64);
            columnHeadersCellStyle.SelectionBackColor = Color.FromArgb(192, 64, 0);
            columnHeadersCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            dgvValues.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            dgvValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvValues.ColumnHeadersVisible = false;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.FromArgb(250, 250, 250);
            defaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            defaultCellStyle.ForeColor = Color.FromArgb(32, 32, 32);
            defaultCellStyle.SelectionBackColor = Color.FromArgb(192, 64, 0);
            defaultCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            dgvValues.DefaultCellStyle = defaultCellStyle;
            dgvValues.Dock = DockStyle.Fill;
            dgvValues.GridColor = Color.FromArgb(200, 200, 200);
            dgvValues.Location = new Point(3, 16);
            dgvValues.Name = "dgvValues";
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = Color.FromArgb(240, 240, 240);
            rowHeadersCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            rowHeadersCellStyle.ForeColor = Color.FromArgb(64, 64, 64);
            rowHeadersCellStyle.SelectionBackColor = Color.FromArgb(192, 64, 0);
            rowHeadersCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            dgvValues.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            dgvValues.RowHeadersVisible = false;
            dgvValues.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgvValues.RowTemplate.Height = 24;
            dgvValues.Size = new Size(244, 131);
            dgvValues.TabIndex = 0;
            dgvValues.WidgetStatus = BorderStatus.None;
            dgvValues.CellValidating += new DataGridViewCellValidatingEventHandler(ValidateOutputRPM);
            dgvValues.CellEndEdit += new DataGridViewCellEventHandler(UpdateTableValues);
            dgvValues.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(EditingControl_Showing);
            dgvValues.KeyPress += new KeyPressEventHandler(KeyPressed);
            //
            // ZentevikActiveCoolingTableControl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(grpValues);
            Name = "ZentevikActiveCoolingTableControl";
            Size = new Size(250, 150);
            grpValues.ResumeLayout(false);
            ((ISupportInitialize)dgvValues).EndInit();
            ResumeLayout(false);
        }
    }
}
