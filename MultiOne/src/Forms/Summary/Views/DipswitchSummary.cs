/*
 * Shows a dipswitch schedule as two read-only grids side by side. The left grid labels each
 * programmable dipswitch setting and fills one column per schedule parameter with that setting's
 * current value. The right grid shows the unit "mA" beside each used row. The constructor builds
 * the controls and binds label-only tables, then runs InitDataGridView and InitValues, which
 * rebuild both tables from the view model and bind copies of them. The fields _values and _unit
 * hold the last tables built, and the parent form's FormClosing event is hooked on load and
 * unhooked when that form closes.
 */
using System;
using System.Data;
using FeatureDipswitch;
using LordeMex;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace MultiOne.Forms.Summary.Views
{
    public class DipswitchSummary : SummaryBase
    {
        private readonly DipswitchViewModel _viewModel;
        /// <summary>
        /// Prefix of every row label in the schedule table, with the row index after a space, e.g.
        /// "Current at dipswitch setting 0".
        /// </summary>
        public const string DipswitchSetting = "Current at dipswitch setting";
        private ZentevikGroupBox zentevikGroupBox1;
        protected ZentevikDataGridView zentevikDataGridView1;
        protected ZentevikDataGridView zentevikDataGridView2;
        private TableLayoutPanel tableLayoutPanelOne;
        /// <summary>
        /// Start as 16-row tables so the fields are not null before the first rebuild;
        /// InitScheduleValues and InitUnitValues replace them with tables sized to the view model's
        /// setting count.
        /// </summary>
        private DataTable _values = GetDimmingScheduleTable(16);
        private DataTable _unit = GetDimmingUnitTable(16);

        internal DipswitchSummary(DipswitchViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            ViewType = SummaryViewType.GraphLayout;
            zentevikDataGridView1.Text = viewModel.ReadableName;
            // These first bindings hold only the label column; InitDataGridView casts this
            // DataSource back to a DataTable, so it has to be bound before that call.
            zentevikDataGridView1.DataSource = GetDimmingScheduleTable(_viewModel.NrOfProgDipswitchSettings);
            zentevikDataGridView2.DataSource = GetDimmingUnitTable(_viewModel.NrOfProgDipswitchSettings);
            InitDataGridView();
            InitValues();

        }

        /// <summary>
        /// DataTable provides data binding for Dipswitch DataGridView.
        /// </summary>
        public static DataTable GetDimmingScheduleTable(int nrOfProgDipswitchSettings)
        {
            // One unnamed column holds the row label; callers add the value columns. With
            // nrOfProgDipswitchSettings of 3 the rows read "... setting 0", "... setting 1" and
            // "... setting 2"; zero or a negative count gives a table with no rows.
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn());

            for (int i = 0;i < nrOfProgDipswitchSettings; i++)
            {
                table.Rows.Add($"{DipswitchSetting} {i}");
            }
            return table;
        }

        /// <summary>
        /// DataTable provides data binding for Dipswitch Unit DataGridView.
        /// </summary>
        public static DataTable GetDimmingUnitTable(int nrOfProgDipswitchSettings)
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn());

            // Always 16 rows whatever the count: rows below nrOfProgDipswitchSettings read "mA"
            // and the rest are blank. A count of 4 gives 4 "mA" rows and 12 blank ones; a count
            // above 16 gives 16 "mA" rows.
            for (int i = 0; i < 16; i++)
            {
                if (i < nrOfProgDipswitchSettings)
                {
                    table.Rows.Add("mA");
                }
                else
                {
                    table.Rows.Add(string.Empty);
                }
            }

            // This adds extra row for Unit Datagridview init
            table.Rows.Add(string.Empty);
            // With the extra row the table has 17 rows in every case.
            return table;
        }

        #region "Initialization"
        /// <summary>
        /// Rebuilds both tables from the view model and rebinds each grid, schedule first and unit
        /// second.
        /// </summary>
        protected override void InitValues()
        {
            InitScheduleValues();
            InitUnitValues();
        }

        /// <summary>
        /// Initializes Schedule Values
        /// </summary>
        private void InitScheduleValues()
        {
            _values.Clear();
            _values = GetDimmingScheduleTable(_viewModel.NrOfProgDipswitchSettings);
            // Column 1 is added up front for the first parameter, and the check in the loop adds
            // one more column on each later pass. With 3 parameters the table ends with column 0
            // for labels and columns 1 to 3, one per parameter.
            _values.Columns.Add(new DataColumn());
            for (int i = 1; i <= _viewModel.Schedule.Parameters.Count; i++)
            {
                if (i >= _values.Columns.Count)
                    _values.Columns.Add(new DataColumn());
                // Row r gets the parameter's Current_Dipswitch_Setting_r, only for rows that
                // exist, since the table has exactly NrOfProgDipswitchSettings rows.
                if (_viewModel.NrOfProgDipswitchSettings >= 1)
                    this._values.Rows[0][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_0.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 2)
                    this._values.Rows[1][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_1.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 3)
                    this._values.Rows[2][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_2.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 4)
                    this._values.Rows[3][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_3.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 5)
                    this._values.Rows[4][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_4.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 6)
                    this._values.Rows[5][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_5.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 7)
                    this._values.Rows[6][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_6.Value;
                if (_viewModel.NrOfProgDipswitchSettings >= 8)
                    this._values.Rows[7][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_7.Value;
                // Rows 8 to 15 are filled only when FeatureVersion is 2; for any other version
                // those rows, if present, keep their label and stay empty in every value column.
                if (_viewModel.FeatureVersion == 2)
                {
                    if (_viewModel.NrOfProgDipswitchSettings >= 9)
                        this._values.Rows[8][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_8.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 10)
                        this._values.Rows[9][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_9.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 11)
                        this._values.Rows[10][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_10.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 12)
                        this._values.Rows[11][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_11.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 13)
                        this._values.Rows[12][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_12.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 14)
                        this._values.Rows[13][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_13.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 15)
                        this._values.Rows[14][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_14.Value;
                    if (_viewModel.NrOfProgDipswitchSettings >= 16)
                        this._values.Rows[15][i] = _viewModel.Schedule.Parameters[i - 1].Current_Dipswitch_Setting_15.Value;
                }
            }

            // The grid is bound to a copy, so later changes to _values do not show in the grid
            // until it is bound again.
            zentevikDataGridView1.DataSource = _values.Copy();
            // Set correct style to the first column.
            zentevikDataGridView1.Columns[0].Resizable = DataGridViewTriState.False;
            // The label column keeps a fixed 210-pixel width while the value columns share the
            // rest, because the designer sets Fill as the grid's column auto-size mode.
            zentevikDataGridView1.Columns[0].Width = 210;
            zentevikDataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            zentevikDataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.White;
            zentevikDataGridView1.ScrollBars = ScrollBars.None;
            zentevikDataGridView1.DefaultCellStyle.BackColor = Color.White;
            // Disabled, so the grid is display-only and the user cannot select or edit its cells.
            zentevikDataGridView1.Enabled = false;

            // Cell 1 exists whenever there is a row, because column 1 was added before the loop.
            if (zentevikDataGridView1.Rows.Count > 0)
                zentevikDataGridView1.Rows[0].Cells[1].Selected = true;
        }

        /// <summary>
        /// Initializes Unit Values
        /// </summary>
        private void InitUnitValues()
        {
            _unit.Clear();
            _unit = GetDimmingUnitTable(_viewModel.NrOfProgDipswitchSettings);
            // Column 1 is an empty companion column; only the first 16 rows get string.Empty, so
            // the 17th row's cell keeps DBNull.
            this._unit.Columns.Add(new DataColumn());
            for (int i = 0; i < 16; i++)
            {
                _unit.Rows[i][1] = string.Empty;
            }
            // Bound to a copy, as with the schedule grid.
            zentevikDataGridView2.DataSource = _unit.Copy();

            // Set correct style to the first column.
            zentevikDataGridView2.Columns[0].Resizable = DataGridViewTriState.False;
            zentevikDataGridView2.Columns[0].Width = 100;
            zentevikDataGridView2.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            zentevikDataGridView2.Columns[0].DefaultCellStyle.BackColor = Color.White;
            zentevikDataGridView2.ScrollBars = ScrollBars.None;
            zentevikDataGridView2.Columns[0].ReadOnly = true;
            // Cell and control borders are removed so the unit column reads as part of the
            // schedule grid beside it.
            zentevikDataGridView2.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            zentevikDataGridView2.BorderStyle = BorderStyle.None;
            // Remove this cell from selection.
            zentevikDataGridView2.Columns[0].Selected = false;
            zentevikDataGridView2.Enabled = false;
            zentevikDataGridView2.DefaultCellStyle.BackColor = Color.White;
            // The selection colour matches the back colour, so the cell selected below looks like
            // every other cell.
            zentevikDataGridView2.DefaultCellStyle.SelectionBackColor = Color.White;
            // No row check is needed here, because the unit table always has 17 rows and two
            // columns at this point.
            zentevikDataGridView2.Rows[0].Cells[1].Selected = true;
        }

        /// <summary>
        /// Inits the DataGridView
        /// </summary>
        private void InitDataGridView()
        {
            // Rebuilds _values from the labels, then copies each value column of the table bound
            // to zentevikDataGridView1 into it, parsing every cell's text as an int. Any cell
            // whose text is not a whole number, an empty or DBNull cell included, makes int.Parse
            // throw FormatException.
            _values.Clear();
            _values = GetDimmingScheduleTable(_viewModel.NrOfProgDipswitchSettings);
            var  te1 = (DataTable) zentevikDataGridView1.DataSource;
            for (int i = 1; i < te1.Columns.Count; i++)
            {
                // A new column is added on each pass so that column i exists before the row values
                // are written into it.
                _values.Columns.Add(new DataColumn());

                if (_viewModel.NrOfProgDipswitchSettings >= 1)
                    this._values.Rows[0][i] = int.Parse(Convert.ToString(te1.Rows[0][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 2)
                    this._values.Rows[1][i] = int.Parse(Convert.ToString(te1.Rows[1][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 3)
                    this._values.Rows[2][i] = int.Parse(Convert.ToString(te1.Rows[2][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 4)
                    this._values.Rows[3][i] = int.Parse(Convert.ToString(te1.Rows[3][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 5)
                    this._values.Rows[4][i] = int.Parse(Convert.ToString(te1.Rows[4][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 6)
                    this._values.Rows[5][i] = int.Parse(Convert.ToString(te1.Rows[5][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 7)
                    this._values.Rows[6][i] = int.Parse(Convert.ToString(te1.Rows[6][i]));
                if (_viewModel.NrOfProgDipswitchSettings >= 8)
                    this._values.Rows[7][i] = int.Parse(Convert.ToString(te1.Rows[7][i]));
                // As in InitScheduleValues, rows 8 to 15 are copied only when FeatureVersion is 2.
                if (_viewModel.FeatureVersion == 2)
                {
                    if (_viewModel.NrOfProgDipswitchSettings >= 9)
                        this._values.Rows[8][i] = int.Parse(Convert.ToString(te1.Rows[8][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 10)
                        this._values.Rows[9][i] = int.Parse(Convert.ToString(te1.Rows[9][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 11)
                        this._values.Rows[10][i] = int.Parse(Convert.ToString(te1.Rows[10][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 12)
                        this._values.Rows[11][i] = int.Parse(Convert.ToString(te1.Rows[11][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 13)
                        this._values.Rows[12][i] = int.Parse(Convert.ToString(te1.Rows[12][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 14)
                        this._values.Rows[13][i] = int.Parse(Convert.ToString(te1.Rows[13][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 15)
                        this._values.Rows[14][i] = int.Parse(Convert.ToString(te1.Rows[14][i]));
                    if (_viewModel.NrOfProgDipswitchSettings >= 16)
                        this._values.Rows[15][i] = int.Parse(Convert.ToString(te1.Rows[15][i]));
                }
            }
        }
        #endregion
        #region "Event Handler"
        /// <summary>
        /// On load, hooks ControlClosing onto the parent form's FormClosing if a parent form exists
        /// yet, and selects the first value cell when the grid has a value column.
        /// </summary>
        private void ZentevikDipswitchTableLoad(object sender, EventArgs e)
        {
            var form = this.ParentForm;
            if (form != null) form.FormClosing += ControlClosing;
            if (zentevikDataGridView1.Columns.Count > 1)
            {
                zentevikDataGridView1.Rows[0].Cells[1].Selected = true;
            }
        }

        /// <summary>
        /// Same steps as ZentevikDipswitchTableLoad, applied to the unit grid; InitializeComponent
        /// attaches this handler to Load.
        /// </summary>
        private void ZentevikDipswitchUnitTableLoad(object sender, EventArgs e)
        {
            var form = this.ParentForm;
            if (form != null) form.FormClosing += ControlClosing;
            if (zentevikDataGridView2.Columns.Count > 1)
            {
                zentevikDataGridView2.Rows[0].Cells[1].Selected = true;
            }
        }

        /// <summary>
        /// Removes its own subscription, so the closing form drops its handler on this control.
        /// </summary>
        private void ControlClosing(object sender, FormClosingEventArgs e)
        {
            UnsubscribeToEvents();
        }
        #endregion
        #region "Helper"
        /// <summary>
        /// Unsubscribes to events
        /// </summary>
        private void UnsubscribeToEvents()
        {
            var form = this.ParentForm;
            // Does nothing when the control has no parent form.
            if (form != null) form.FormClosing -= ControlClosing;
        }
        #endregion
        #region "Designer"
        /// <summary>
        /// Designer layout: a group box titled "Dipswitch" holds a two-column table layout with the
        /// schedule grid in column 0 (299 px) and the unit grid in column 1 (123 px). Both grids
        /// hide row and column headers and block adding, deleting and resizing rows. The unit
        /// grid's lines take its background colour so they do not show, and
        /// ZentevikDipswitchUnitTableLoad is attached to Load.
        /// </summary>
        private void InitializeComponent()
        {
            var columnHeadersStyle1 = new DataGridViewCellStyle();
            var defaultCellStyle1 = new DataGridViewCellStyle();
            var rowHeadersStyle1 = new DataGridViewCellStyle();
            var columnHeadersStyle2 = new DataGridViewCellStyle();
            var defaultCellStyle2 = new DataGridViewCellStyle();
            var rowHeadersStyle2 = new DataGridViewCellStyle();
            zentevikGroupBox1 = new ZentevikGroupBox();
            tableLayoutPanelOne = new TableLayoutPanel();
            zentevikDataGridView1 = new ZentevikDataGridView();
            zentevikDataGridView2 = new ZentevikDataGridView();
            zentevikGroupBox1.SuspendLayout();
            tableLayoutPanelOne.SuspendLayout();
            ((ISupportInitialize)zentevikDataGridView1).BeginInit();
            ((ISupportInitialize)zentevikDataGridView2).BeginInit();
            this.SuspendLayout();
            // zentevikGroupBox1
            zentevikGroupBox1.Controls.Add(tableLayoutPanelOne);
            zentevikGroupBox1.Font = new Font("Verdana", 8F, FontStyle.Bold);
            zentevikGroupBox1.Location = new Point(3, 3);
            zentevikGroupBox1.Name = "zentevikGroupBox1";
            zentevikGroupBox1.Size = new Size(388, 490);
            zentevikGroupBox1.TabIndex = 1;
            zentevikGroupBox1.TabStop = false;
            zentevikGroupBox1.Text = "Dipswitch";
            zentevikGroupBox1.WidgetStatus = BorderStatus.Normal;
            // tableLayoutPanelOne
            tableLayoutPanelOne.ColumnCount = 2;
            tableLayoutPanelOne.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 299F));
            tableLayoutPanelOne.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 123F));
            tableLayoutPanelOne.Controls.Add(zentevikDataGridView1, 0, 0);
            tableLayoutPanelOne.Controls.Add(zentevikDataGridView2, 1, 0);
            tableLayoutPanelOne.Dock = DockStyle.Fill;
            tableLayoutPanelOne.Font = new Font("Verdana", 8F, FontStyle.Bold);
            tableLayoutPanelOne.Location = new Point(3, 16);
            tableLayoutPanelOne.Name = "tableLayoutPanelOne";
            tableLayoutPanelOne.RowCount = 2;
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 457F));
            tableLayoutPanelOne.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanelOne.Size = new Size(382, 470);
            tableLayoutPanelOne.TabIndex = 27;
            // zentevikDataGridView1
            zentevikDataGridView1.AllowUserToAddRows = false;
            zentevikDataGridView1.AllowUserToDeleteRows = false;
            zentevikDataGridView1.AllowUserToResizeRows = false;
            zentevikDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle1.BackColor = Color.FromArgb(125, 125, 125);
            columnHeadersStyle1.Font = new Font("Verdana", 8F, FontStyle.Bold);
            columnHeadersStyle1.ForeColor = Color.FromArgb(255, 255, 255);
            columnHeadersStyle1.SelectionBackColor = Color.FromArgb(204, 255, 0);
            columnHeadersStyle1.SelectionForeColor = Color.FromArgb(25, 25, 25);
            columnHeadersStyle1.WrapMode = DataGridViewTriState.True;
            zentevikDataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle1;
            zentevikDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            zentevikDataGridView1.ColumnHeadersVisible = false;
            defaultCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle1.BackColor = Color.FromArgb(200, 200, 200);
            defaultCellStyle1.Font = new Font("Verdana", 8F, FontStyle.Bold);
            defaultCellStyle1.ForeColor = Color.FromArgb(75, 75, 75);
            defaultCellStyle1.SelectionBackColor = Color.FromArgb(204, 255, 0);
            defaultCellStyle1.SelectionForeColor = Color.FromArgb(25, 25, 25);
            defaultCellStyle1.WrapMode = DataGridViewTriState.False;
            zentevikDataGridView1.DefaultCellStyle = defaultCellStyle1;
            zentevikDataGridView1.Dock = DockStyle.Fill;
            zentevikDataGridView1.GridColor = Color.FromArgb(100, 100, 100);
            zentevikDataGridView1.Location = new Point(3, 3);
            zentevikDataGridView1.MultiSelect = false;
            zentevikDataGridView1.Name = "zentevikDataGridView1";
            rowHeadersStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle1.BackColor = Color.FromArgb(125, 125, 125);
            rowHeadersStyle1.Font = new Font("Verdana", 8F, FontStyle.Bold);
            rowHeadersStyle1.ForeColor = Color.FromArgb(255, 255, 255);
            rowHeadersStyle1.SelectionBackColor = Color.FromArgb(204, 255, 0);
            rowHeadersStyle1.SelectionForeColor = Color.FromArgb(25, 25, 25);
            rowHeadersStyle1.WrapMode = DataGridViewTriState.True;
            zentevikDataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle1;
            zentevikDataGridView1.RowHeadersVisible = false;
            zentevikDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            zentevikDataGridView1.RowTemplate.Height = 28;
            zentevikDataGridView1.ScrollBars = ScrollBars.Horizontal;
            zentevikDataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            zentevikDataGridView1.Size = new Size(293, 227);
            zentevikDataGridView1.TabIndex = 29;
            zentevikDataGridView1.WidgetStatus = BorderStatus.Normal;
            // zentevikDataGridView2
            zentevikDataGridView2.AllowUserToAddRows = false;
            zentevikDataGridView2.AllowUserToDeleteRows = false;
            zentevikDataGridView2.AllowUserToResizeRows = false;
            zentevikDataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle2.BackColor = Color.FromArgb(125, 125, 125);
            columnHeadersStyle2.Font = new Font("Verdana", 8F, FontStyle.Bold);
            columnHeadersStyle2.ForeColor = Color.FromArgb(255, 255, 255);
            columnHeadersStyle2.SelectionBackColor = Color.FromArgb(204, 255, 0);
            columnHeadersStyle2.SelectionForeColor = Color.FromArgb(25, 25, 25);
            columnHeadersStyle2.WrapMode = DataGridViewTriState.True;
            zentevikDataGridView2.ColumnHeadersDefaultCellStyle = columnHeadersStyle2;
            zentevikDataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            zentevikDataGridView2.ColumnHeadersVisible = false;
            defaultCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle2.BackColor = Color.FromArgb(200, 200, 200);
            defaultCellStyle2.Font = new Font("Verdana", 8F, FontStyle.Bold);
            defaultCellStyle2.ForeColor = Color.FromArgb(75, 75, 75);
            defaultCellStyle2.SelectionBackColor = Color.FromArgb(204, 255, 0);
            defaultCellStyle2.SelectionForeColor = Color.FromArgb(25, 25, 25);
            defaultCellStyle2.WrapMode = DataGridViewTriState.False;
            zentevikDataGridView2.DefaultCellStyle = defaultCellStyle2;
            zentevikDataGridView2.Dock = DockStyle.Fill;
            zentevikDataGridView2.GridColor = zentevikDataGridView2.BackgroundColor;
            zentevikDataGridView2.Location = new Point(302, 3);
            zentevikDataGridView2.MultiSelect = false;
            zentevikDataGridView2.Name = "zentevikDataGridView2";
            zentevikDataGridView2.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            rowHeadersStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle2.BackColor = Color.FromArgb(125, 125, 125);
            rowHeadersStyle2.Font = new Font("Verdana", 8F, FontStyle.Bold);
            rowHeadersStyle2.ForeColor = Color.FromArgb(255, 255, 255);
            rowHeadersStyle2.SelectionBackColor = Color.FromArgb(204, 255, 0);
            rowHeadersStyle2.SelectionForeColor = Color.FromArgb(25, 25, 25);
            rowHeadersStyle2.WrapMode = DataGridViewTriState.True;
            zentevikDataGridView2.RowHeadersDefaultCellStyle = rowHeadersStyle2;
            zentevikDataGridView2.RowHeadersVisible = false;
            zentevikDataGridView2.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            zentevikDataGridView2.RowTemplate.Height = 28;
            zentevikDataGridView2.Size = new Size(117, 227);
            zentevikDataGridView2.TabIndex = 30;
            zentevikDataGridView2.WidgetStatus = BorderStatus.Normal;
            // DipswitchSummary
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(zentevikGroupBox1);
            this.Name = "DipswitchSummary";
            this.Size = new Size(406, 490);
            this.Load += ZentevikDipswitchUnitTableLoad;
            zentevikGroupBox1.ResumeLayout(false);
            tableLayoutPanelOne.ResumeLayout(false);
            ((ISupportInitialize)zentevikDataGridView1).EndInit();
            ((ISupportInitialize)zentevikDataGridView2).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
