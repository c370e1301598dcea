/*
 * A Windows Forms user control that shows two dipswitch grids side by side. The first grid is
 * editable: its first column holds fixed labels and its other columns take whole numbers. The
 * second grid sits beside it, disabled and without borders. Callers assign DataTables through
 * DipswitchSettings and DipswitchUnitSettings, and each setter stores a copy and rebinds its grid
 * to a further copy. Edits in the first grid are filtered key by key, checked on validation and
 * read back into _values, and ValuesChanged is raised only once every value cell holds an integer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Represents a Zentevik Settings control for Dipswitch settings.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikDipswitchSettingsControl : UserControl, IDipswitchCommon
    {
        #region Constants
        public const string DipswitchSetting = "Current at dipswitch setting";
        #endregion Constants

        #region Private fields

        /// <summary>
        /// Disposed in Dispose together with the tool tip and every entry of _combodecorators.
        /// </summary>
        private readonly ZentevikStatusDecorator _tableDecorator;
        private readonly ToolTip _toolTip;
        private readonly System.Collections.Generic.List<ZentevikStatusDecorator> _combodecorators;
        /// <summary>
        /// Backing table for the first grid: column 0 holds labels and the later columns hold
        /// integers. The grid is bound to a copy, so grid edits reach this table only through
        /// InitValuesFromGridChannelOne.
        /// </summary>
        private System.Data.DataTable _values;
        /// <summary>
        /// Backing table for the second grid; like _values, the grid is bound to a copy of it.
        /// </summary>
        private System.Data.DataTable _values1;
        private bool _showEnabled;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        /// <summary>
        /// Caps how many rows InitValuesFromGridChannelOne reads back from the first grid, together
        /// with the fixed limit of 16.
        /// </summary>
        private int _nrOfProgDipswitchSettings;

        protected ZentevikDataGridView zentevikDataGridView1;
        protected ZentevikDataGridView zentevikDataGridView2;
        private ZentevikLabel lblNote;
        private TableLayoutPanel tableLayoutPanelOne;

        #endregion // Private fields.

        #region Public Events

        /// <summary>
        /// Raised when the values have changed.
        /// </summary>
        public event EventHandler ValuesChanged;

        #endregion // Public Events.

        #region Public Properties

        /// <summary>
        /// Gets the back color.
        /// </summary>
        [Description("Back Color.")]
        [Category("Appearance")]
        public override Color BackColor
        {
            get
            {
                this.CheckDisposedStatus();
                // The getter ignores any value stored through the inherited setter, such as the
                // Transparent assigned in InitializeComponent, and always reports the color
                // scheme's background.
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        /// <summary>
        /// Gets or sets whether enabling and disabling is allowed.
        /// </summary>
        /// <value>
        /// True if allowed to be enabled.
        /// </value>
        [Description("Can enable and disable")]
        [Category("Behavior")]
        [DefaultValue(true)]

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
                    // Both this setter and ConfiguringAllowed re-run the layout update, but
                    // ShowOrHideEnabledState reads only ShowEnabled, so the layout itself depends
                    // on that flag alone.
                    Utility.Threading.ExecuteAction(delegate { this.ShowOrHideEnabledState(); }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether configuring is allowed.
        /// </summary>
        /// <value>
        /// True if allowed to be configured.
        /// </value>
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
                    Utility.Threading.ExecuteAction(delegate { this.ShowOrHideEnabledState(); }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the enabled row is shown.
        /// </summary>
        /// <value>
        /// True if the enabled row is shown.
        /// </value>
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
                    // Unlike the two flags above, this calls the layout update directly instead of
                    // through Utility.Threading.ExecuteAction.
                    ShowOrHideEnabledState();
                }
            }
        }

        public int NrOfProgDipswitchSettings
        {
            get
            {
                CheckDisposedStatus();
                return _nrOfProgDipswitchSettings;
            }
            set
            {
                CheckDisposedStatus();
                // Only stores the count; neither grid is rebuilt until the next
                // InitValuesFromGridChannelOne call or table assignment.
                _nrOfProgDipswitchSettings = value;
            }
        }

        public System.Data.DataTable DipswitchSettings
        {
            get
            {
                CheckDisposedStatus();
                return _values;
            }
            set
            {
                CheckDisposedStatus();
                // Rebinding happens only when the content differs, so assigning an equal table
                // neither resets the grid nor drops its selection.
                if (!Utility.Validation.DataTablesEqual(value, _values))
                {
                    // The stored copy keeps later changes to the caller's table from reaching this
                    // control.
                    _values = value.Copy();

                    Utility.Threading.ExecuteAction(delegate { this.AfterDataBinding(); }, this);
                }
            }
        }

        public System.Data.DataTable DipswitchUnitSettings
        {
            get
            {
                CheckDisposedStatus();
                return _values1;
            }
            set
            {
                CheckDisposedStatus();
                if (!Utility.Validation.DataTablesEqual(value, _values1))
                {
                    _values1 = value.Copy();

                    // Same pattern as DipswitchSettings, but for the second grid.
                    Utility.Threading.ExecuteAction(delegate { this.AfterDataBindingChnTwo(); }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the widget status.
        /// </summary>
        public BorderStatus DipswitchStatus
        {
            get
            {
                CheckDisposedStatus();
                return zentevikDataGridView1.WidgetStatus;
            }
            set
            {
                CheckDisposedStatus();
                // ensure thread safety:
                Utility.Threading.ExecuteAction(delegate { zentevikDataGridView1.WidgetStatus = value; }, this);
            }
        }
        #endregion // Public Properties.

        public static System.Data.DataTable GetDipswitchScheduleTable(int nrOfProgDipswitchSettings)
        {
            System.Data.DataTable table;
            int j;
            const int step = 1;
            table = new System.Data.DataTable();

            // Add One Column:
            table.Columns.Add(new System.Data.DataColumn());

            j = 0;

            // For example, an argument of 3 gives three one-cell rows "53240", "53241" and
            // "53242". Zero or a negative count gives a table with one column and no rows.
            while (j < nrOfProgDipswitchSettings)
            {
                table.Rows.Add(("5324" + j));
                j = j + step;
            }

            return table;
        }

        public static System.Data.DataTable GetDipswitchUnitTable(int nrOfProgDipswitchSettings)
        {
            System.Data.DataTable table;
            const int step = 1;
            int i, j;
            const int rowCount = 16;
            table = new System.Data.DataTable();

            // ADD 1 COLUMN:
            table.Columns.Add(new System.Data.DataColumn());

            // NR OF ROWS:
            for (i = 0; i < rowCount; i = i + step)
            {
                // For example, with 3 the first three rows hold "5325" and the next 13 are empty.
                if (i < nrOfProgDipswitchSettings)
                {
                    table.Rows.Add("5325");
                }
                else
                {
                    table.Rows.Add(string.Empty);
                }
            }

            // ADD LAST ROW:
            table.Rows.Add(string.Empty);

            // ADD 2 COLUMN:
            for (i = 0; i < step; i = i + step)
            {
                table.Columns.Add(new System.Data.DataColumn());
            }

            // FILL IN THE REAL PART OF THE GRID:
            j = 0;

            while (j < rowCount)
            {
                // Column index 1 here is the second column just added; step doubles as that index.
                table.Rows[j][step] = string.Empty;
                j = j + step;
            }

            return table;
        }

        #region IDisposable implementation

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, before the base class releases the child
            // controls.
            this._toolTip.Dispose();
            this._tableDecorator.Dispose();
            this._combodecorators.ForEach(x => x.Dispose());
            this._combodecorators.Clear();

            // Call the base class' dispose method:
            base.Dispose(disposing);
        }

        /// <summary>
        /// Exception if the current widget has been disposed.
        /// </summary>
        protected void CheckDisposedStatus()
        {
            //Requires that an object has not been disposed
            if (IsDisposed == true)
            {
                // Every public property calls this first, so touching the control after disposal
                // throws instead of reaching disposed grids.
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        #endregion // IDisposable implementation.

        #region Private methods

        void AfterDataBinding()
        {
            System.Data.DataTable valueTable;

            // Commits any pending cell edit before the data source is replaced.
            zentevikDataGridView1.EndEdit();

            // Clear the columns of the previous data.
            valueTable = (System.Data.DataTable)zentevikDataGridView1.DataSource;
            // Removing the old table's columns makes the grid drop the columns it generated for
            // that table before the new one is bound.
            valueTable.Columns.Clear();

            // sets the data in the grid
            zentevikDataGridView1.DataSource = this._values.Copy();

            // Column 0 holds the labels: it is read-only and fixed at 139 pixels wide.
            zentevikDataGridView1.Columns[0].ReadOnly = true;
            zentevikDataGridView1.Columns[0].Resizable = DataGridViewTriState.False;
            zentevikDataGridView1.Columns[0].Width = 139;
            zentevikDataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            zentevikDataGridView1.Columns[0].DefaultCellStyle.BackColor = System.Drawing.Color.White;

            // Removes the flickering when a cell is click. (Cell highlight)
            zentevikDataGridView1.Columns[0].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;

            zentevikDataGridView1.Columns[0].Selected = false;
            // Expects the bound table to have at least two columns, so the first editable column
            // starts selected.
            zentevikDataGridView1.Columns[1].Selected = true;
        }

        void AfterDataBindingChnTwo()
        {
            System.Data.DataTable valueTable;

            zentevikDataGridView2.EndEdit();

            // Clear the columns of the previous data.
            valueTable = (System.Data.DataTable)zentevikDataGridView2.DataSource;
            valueTable.Columns.Clear();

            // As in AfterDataBinding, the grid edits a copy and never _values1 itself.
            valueTable = this._values1.Copy();
            zentevikDataGridView2.DataSource = valueTable;

            zentevikDataGridView2.Columns[0].ReadOnly = true;
            zentevikDataGridView2.Columns[0].Resizable = DataGridViewTriState.False;
            zentevikDataGridView2.Columns[0].Width = 19;

            zentevikDataGridView2.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;

            zentevikDataGridView2.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            zentevikDataGridView2.BorderStyle = BorderStyle.None;
            zentevikDataGridView2.Columns[0].Selected = false;
            // The second grid is display-only: it is disabled, has no borders or scroll bars, and
            // uses white for both normal and selection backgrounds so selection is not visible.
            zentevikDataGridView2.Enabled = false;

            zentevikDataGridView2.DefaultCellStyle.BackColor = Color.White;
            zentevikDataGridView2.DefaultCellStyle.SelectionBackColor = Color.White;

            zentevikDataGridView2.ScrollBars = ScrollBars.None;

            // A one-column table falls back to selecting the label column.
            if (zentevikDataGridView2.Columns.Count > 1)
            {
                zentevikDataGridView2.Columns[1].Selected = true;
            }
            else
            {
                zentevikDataGridView2.Columns[0].Selected = true;
            }
        }

        void ShowOrHideEnabledState()
        {
            // Only the first row height changes with ShowEnabled (20 or 0). The second row, which
            // holds both grids, is set to 12.5 in either case.
            tableLayoutPanelOne.RowStyles[0].Height = ShowEnabled ? 20 : 0;
            tableLayoutPanelOne.RowStyles[1].Height = 12.5F;
        }
        #endregion // Private methods.

        #region panel one

        public void InitValuesFromGridChannelOne()
        {
            System.Data.DataTable gridTable;
            int column;
            const int maxRows = 16;
            _values.Clear();
            // Rebuilds _values from scratch: a label column with one row per setting, then one
            // value column per grid column after the first.
            _values = ZentevikDipswitchSettingsControl.GetDipswitchScheduleTable(_nrOfProgDipswitchSettings);
            gridTable = (System.Data.DataTable)zentevikDataGridView1.DataSource;

            for (column = 1; column < gridTable.Columns.Count; column++)
            {
                _values.Columns.Add(new System.Data.DataColumn());
                // Reads at most min(16, _nrOfProgDipswitchSettings) rows, and expects the grid to
                // have that many. For example, with 20 settings only rows 0 to 15 are copied.
                for (int row = 0; row < maxRows && row < _nrOfProgDipswitchSettings; row++)
                {
                    int value;
                    // A cell that does not parse as an integer leaves its _values cell DBNull; the
                    // handler below checks for that.
                    if (int.TryParse(Convert.ToString(gridTable.Rows[row][column]), out value))
                    {
                        _values.Rows[row][column] = value;
                    }
                }
            }
        }

        void TextBoxEventChanged(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0 is read-only labels, so only value columns are checked.
            if (e.ColumnIndex > 0)
            {
                int n;
                if (!int.TryParse(Convert.ToString(e.FormattedValue), out n))
                {
                    // The edit is not cancelled. Instead, the editor text is put back to the
                    // cell's stored value, so a non-integer entry is undone when the cell is left.
                    zentevikDataGridView1.EditingControl.Text = zentevikDataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
                }
            }
        }

        void TextBoxEventChanged(object sender, DataGridViewCellEventArgs e)
        {
            InitValuesFromGridChannelOne();
            // A cell left blank or holding no integer stays empty in _values and is not passed on
            // (the view parses every cell), so the settings keep their last values meanwhile.
            for (int row = 0; row < _values.Rows.Count && row < 16; row++)
                for (int column = 1; column < _values.Columns.Count; column++)
                    if (_values.Rows[row][column] is DBNull)
                        return;
            // Reached only when every value cell in the first 16 rows holds an integer.
            OnValuesChanged();
        }

        void TextBoxEventChanged(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid can reuse one editing control across edits, so removing the handler before
            // adding it keeps it attached only once.
            e.Control.KeyPress -= new KeyPressEventHandler(TextBoxEventChanged);
            e.Control.KeyPress += new KeyPressEventHandler(TextBoxEventChanged);
        }

        void OnValuesChanged()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null call.
            EventHandler valuesChanged = ValuesChanged;
            if (valuesChanged == null)
            {
                return;
            }
            valuesChanged(this, EventArgs.Empty);
        }

        void TextBoxEventChanged(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // Enter forces validation of the current edit at once.
                this.Validate();
            }

            // Blocks everything except digits and backspace.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != 8;

            var cell = zentevikDataGridView1.CurrentCell;
            // In row 0 only, a period overrides the earlier rule: it is allowed unless the edited
            // text already contains one. For example, "12" accepts ".", but "1.2" rejects a second
            // one.
            if (cell != null && cell.RowIndex == 0 && e.KeyChar == 46)
            {
                e.Handled = cell.EditedFormattedValue.ToString().Contains(".");
            }

            // Tab on an empty editor fills in "0", so the cell holds an integer and does not stay
            // empty.
            if (e.KeyChar == 9)
            {
                TextBox textBox = sender as TextBox;
                if (textBox != null && string.IsNullOrEmpty(textBox.Text))
                {
                    textBox.Text = "0";
                }
            }
        }
        #endregion panel two

        #region Supporting Event Handlers

        void ZentevikDipswitchSettingsControl_HandleDestroyed(object sender, FormClosingEventArgs e)
        {
            // Subscribed to the owning form's FormClosing event, not HandleDestroyed, despite the
            // name.
            UnSubscribeFormClosing();
        }

        void UnSubscribeFormClosing()
        {
            var owner = this.ParentForm;
            // The loop runs at most once because of the break, so it acts as a null check on
            // ParentForm.
            while (owner != null)
            {
                owner.FormClosing -= new FormClosingEventHandler(ZentevikDipswitchSettingsControl_HandleDestroyed);
                break;
            }
        }

        void ZentevikDipswitchSettingsControl_HandleCreated(object sender, EventArgs e)
        {
            // Runs on Load. If the control is not yet on a form, ParentForm is null and nothing
            // subscribes to FormClosing.
            var owner = this.ParentForm;
            while (owner != null)
            {
                owner.FormClosing += new FormClosingEventHandler(ZentevikDipswitchSettingsControl_HandleDestroyed);
                break;
            }
            // Selects the first value cell when the grid has at least one value column.
            if (zentevikDataGridView1.Columns.Count > 1)
            {
                zentevikDataGridView1.Rows[0].Cells[1].Selected = true;
            }
        }

        void ZentevikDipswitchSettingsControl_HandleCreatedChnTwo(object sender, EventArgs e)
        {
            var owner = this.ParentForm;
            while (owner != null)
            {
                // Both Load handlers add the same FormClosing handler. On closing it therefore
                // runs twice, and each run removes one of the two subscriptions.
                owner.FormClosing += new FormClosingEventHandler(ZentevikDipswitchSettingsControl_HandleDestroyed);
                break;
            }
            if (zentevikDataGridView2.Columns.Count > 1)
            {
                zentevikDataGridView2.Rows[0].Cells[1].Selected = true;
            }
        }
        #endregion Supporting Event Handlers

        #region Component Designer generated code

        /// <summary>
        /// The two layout columns (256 + 64 pixels) and four rows (20 + 306 + 6 + 30 pixels) add up
        /// to the control's 320 by 362 size. The first grid's three edit events go to the
        /// TextBoxEventChanged overloads, and Load runs both HandleCreated methods.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeaderStyleOne = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyleOne = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyleOne = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyleTwo = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyleTwo = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyleTwo = new DataGridViewCellStyle();
            this.tableLayoutPanelOne = new TableLayoutPanel();
            this.zentevikDataGridView1 = new ZentevikDataGridView();
            this.zentevikDataGridView2 = new ZentevikDataGridView();
            this.lblNote = new ZentevikLabel();
            this.tableLayoutPanelOne.SuspendLayout();
            ((ISupportInitialize)(this.zentevikDataGridView1)).BeginInit();
            ((ISupportInitialize)(this.zentevikDataGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOne
            // 
            this.tableLayoutPanelOne.AutoScroll = true;
            this.tableLayoutPanelOne.ColumnCount = 2;
            this.tableLayoutPanelOne.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 256F));
            this.tableLayoutPanelOne.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64F));
            this.tableLayoutPanelOne.Controls.Add(this.zentevikDataGridView1, 0, 1);
            this.tableLayoutPanelOne.Controls.Add(this.zentevikDataGridView2, 1, 1);
            this.tableLayoutPanelOne.Controls.Add(this.lblNote, 0, 3);
            this.tableLayoutPanelOne.Dock = DockStyle.Fill;
            this.tableLayoutPanelOne.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            this.tableLayoutPanelOne.Location = new Point(0, 0);
            this.tableLayoutPanelOne.Name = "tableLayoutPanelOne";
            this.tableLayoutPanelOne.RowCount = 4;
            this.tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 306F));
            this.tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
            this.tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanelOne.Size = new Size(320, 362);
            this.tableLayoutPanelOne.TabIndex = 23;
            // 
            // zentevikDataGridView1
            // 
            this.zentevikDataGridView1.AllowUserToAddRows = false;
            this.zentevikDataGridView1.AllowUserToDeleteRows = false;
            this.zentevikDataGridView1.AllowUserToResizeRows = false;
            this.zentevikDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeaderStyleOne.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyleOne.BackColor = Color.FromArgb(240, 240, 240);
            columnHeaderStyleOne.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            columnHeaderStyleOne.ForeColor = Color.FromArgb(96, 96, 96);
            columnHeaderStyleOne.SelectionBackColor = Color.FromArgb(230, 96, 0);
            columnHeaderStyleOne.SelectionForeColor = Color.FromArgb(255, 255, 255);
            columnHeaderStyleOne.WrapMode = DataGridViewTriState.True;
            this.zentevikDataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyleOne;
            this.zentevikDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.zentevikDataGridView1.ColumnHeadersVisible = false;
            cellStyleOne.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyleOne.BackColor = Color.FromArgb(250, 250, 250);
            cellStyleOne.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            cellStyleOne.ForeColor = Color.FromArgb(19, 19, 19);
            cellStyleOne.SelectionBackColor = Color.FromArgb(230, 96, 0);
            cellStyleOne.SelectionForeColor = Color.FromArgb(255, 255, 255);
            cellStyleOne.WrapMode = DataGridViewTriState.False;
            this.zentevikDataGridView1.DefaultCellStyle = cellStyleOne;
            this.zentevikDataGridView1.Dock = DockStyle.Fill;
            this.zentevikDataGridView1.GridColor = Color.FromArgb(19, 19, 19);
            this.zentevikDataGridView1.Location = new Point(3, 23);
            this.zentevikDataGridView1.MultiSelect = false;
            this.zentevikDataGridView1.Name = "zentevikDataGridView1";
            rowHeaderStyleOne.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyleOne.BackColor = Color.FromArgb(240, 240, 240);
            rowHeaderStyleOne.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            rowHeaderStyleOne.ForeColor = Color.FromArgb(96, 96, 96);
            rowHeaderStyleOne.SelectionBackColor = Color.FromArgb(230, 96, 0);
            rowHeaderStyleOne.SelectionForeColor = Color.FromArgb(255, 255, 255);
            rowHeaderStyleOne.WrapMode = DataGridViewTriState.True;
            this.zentevikDataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyleOne;
            this.zentevikDataGridView1.RowHeadersVisible = false;
            this.zentevikDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.zentevikDataGridView1.RowTemplate.Height = 22;
            this.zentevikDataGridView1.ScrollBars = ScrollBars.Horizontal;
            this.zentevikDataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.zentevikDataGridView1.Size = new Size(250, 300);
            this.zentevikDataGridView1.TabIndex = 21;
            this.zentevikDataGridView1.WidgetStatus = BorderStatus.Normal;
            this.zentevikDataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.TextBoxEventChanged);
            this.zentevikDataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.TextBoxEventChanged);
            this.zentevikDataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.TextBoxEventChanged);
            // 
            // zentevikDataGridView2
            // 
            this.zentevikDataGridView2.AllowUserToAddRows = false;
            this.zentevikDataGridView2.AllowUserToDeleteRows = false;
            this.zentevikDataGridView2.AllowUserToResizeRows = false;
            this.zentevikDataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeaderStyleTwo.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyleTwo.BackColor = Color.FromArgb(240, 240, 240);
            columnHeaderStyleTwo.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            columnHeaderStyleTwo.ForeColor = Color.FromArgb(96, 96, 96);
            columnHeaderStyleTwo.SelectionBackColor = Color.FromArgb(230, 96, 0);
            columnHeaderStyleTwo.SelectionForeColor = Color.FromArgb(255, 255, 255);
            columnHeaderStyleTwo.WrapMode = DataGridViewTriState.True;
            this.zentevikDataGridView2.ColumnHeadersDefaultCellStyle = columnHeaderStyleTwo;
            this.zentevikDataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.zentevikDataGridView2.ColumnHeadersVisible = false;
            cellStyleTwo.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyleTwo.BackColor = Color.FromArgb(250, 250, 250);
            cellStyleTwo.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            cellStyleTwo.ForeColor = Color.FromArgb(19, 19, 19);
            cellStyleTwo.SelectionBackColor = Color.FromArgb(230, 96, 0);
            cellStyleTwo.SelectionForeColor = Color.FromArgb(255, 255, 255);
            cellStyleTwo.WrapMode = DataGridViewTriState.False;
            this.zentevikDataGridView2.DefaultCellStyle = cellStyleTwo;
            this.zentevikDataGridView2.Dock = DockStyle.Fill;
            this.zentevikDataGridView2.GridColor = this.zentevikDataGridView2.BackgroundColor;
            this.zentevikDataGridView2.Location = new Point(259, 23);
            this.zentevikDataGridView2.MultiSelect = false;
            this.zentevikDataGridView2.Name = "zentevikDataGridView2";
            this.zentevikDataGridView2.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            rowHeaderStyleTwo.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyleTwo.BackColor = Color.FromArgb(240, 240, 240);
            rowHeaderStyleTwo.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold);
            rowHeaderStyleTwo.ForeColor = Color.FromArgb(96, 96, 96);
            rowHeaderStyleTwo.SelectionBackColor = Color.FromArgb(230, 96, 0);
            rowHeaderStyleTwo.SelectionForeColor = Color.FromArgb(255, 255, 255);
            rowHeaderStyleTwo.WrapMode = DataGridViewTriState.True;
            this.zentevikDataGridView2.RowHeadersDefaultCellStyle = rowHeaderStyleTwo;
            this.zentevikDataGridView2.RowHeadersVisible = false;
            this.zentevikDataGridView2.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.zentevikDataGridView2.RowTemplate.Height = 22;
            this.zentevikDataGridView2.Size = new Size(58, 300);
            this.zentevikDataGridView2.TabIndex = 22;
            this.zentevikDataGridView2.WidgetStatus = BorderStatus.Normal;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.BackColor = Color.FromArgb(96, 96, 96);
            this.lblNote.Dock = DockStyle.Fill;
            this.lblNote.Font = new Font(DefaultFont.FontFamily, 8.25F);
            this.lblNote.ForeColor = Color.FromArgb(245, 245, 245);
            this.lblNote.Location = new Point(3, 335);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new Size(250, 20);
            this.lblNote.TabIndex = 1;
            this.lblNote.Text = string.Empty;
            this.lblNote.TextAlign = ContentAlignment.TopLeft;
            // 
            // ZentevikDipswitchSettingsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutPanelOne);
            this.Name = "ZentevikDipswitchSettingsControl";
            this.Size = new Size(320, 362);
            this.Load += new EventHandler(this.ZentevikDipswitchSettingsControl_HandleCreated);
            this.Load += new EventHandler(this.ZentevikDipswitchSettingsControl_HandleCreatedChnTwo);
            this.tableLayoutPanelOne.ResumeLayout(false);
            this.tableLayoutPanelOne.PerformLayout();
            ((ISupportInitialize)(this.zentevikDataGridView1)).EndInit();
            ((ISupportInitialize)(this.zentevikDataGridView2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
