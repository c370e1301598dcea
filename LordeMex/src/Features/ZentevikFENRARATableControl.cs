/*
 * Provides a WinForms user control for editing a two-column table of text labels and integer
 * values, together with an on/off checkbox, a combobox of integer-keyed choices, and two integer
 * text boxes. Host code pushes state in through properties. Their setters store the new value and
 * then run a UI refresh (ShowSettings, UpdateTableValues or a text-box update) through
 * Threading.ExecuteAction. User edits flow back into the same fields and are announced through
 * four EventHandler events. The grid is bound to a copy of the Values table, and CellEndEdit
 * writes edited integers back into that table by row index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Represents the FENRARA Table feature
    /// </summary>
    [ComVisible(false)]
    public class ZentevikFENRARATableControl : UserControl
    {
        #region Private Variables

        /// <summary>
        /// Wraps scheduleGroupBox; ValuesStatusMessage reads and writes its StatusMessage. The next
        /// three decorators follow the same pattern for the beta box, the resistance box and the
        /// combobox.
        /// </summary>
        private readonly ZentevikStatusDecorator _tableDecorator;

        private readonly ZentevikStatusDecorator _betaDecorator;

        private readonly ZentevikStatusDecorator _resistanceDecorator;

        private readonly ZentevikStatusDecorator _ntcDecorator;

        /// <summary>
        /// Layout flag read by ShowSettings, as are the next two; when false, the matching row
        /// collapses to zero height.
        /// </summary>
        private bool _showEnabled;

        private bool _showResistanceChars;

        private bool _showNtcCombobox;

        /// <summary>
        /// Read by UpdateTableValues to lock the value cells of the point rows; _dimLevelReadOnly
        /// locks the level row instead.
        /// </summary>
        private bool _dimPointsReadOnly;

        private bool _dimLevelReadOnly;

        /// <summary>
        /// Default that the constructor copies into betaTextBox; it is replaced by BetaValue or by
        /// a validated edit, and fits the box's five-character limit.
        /// </summary>
        private int _betaValue = 3977;

        private int _resistanceValue = 47000;

        /// <summary>
        /// Drives only enabledCheckBox.Enabled in ShowSettings.
        /// </summary>
        private bool _enablingAllowed = true;

        /// <summary>
        /// Drives the enabled state of the grid group, the combobox and the beta/resistance group
        /// in ShowSettings.
        /// </summary>
        private bool _configuringAllowed = true;

        /// <summary>
        /// Table passed in and out through Values. The grid never binds it directly:
        /// UpdateTableValues binds a copy, and CellEndEdit copies edited integers back here by row
        /// index. Both tables must therefore keep the same row count and order.
        /// </summary>
        private DataTable _valuesTable;

        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox enabledCheckBox;
        private ZentevikComboBox ntcComboBox;
        private ZentevikGroupBox ntcValuesGroupBox;
        private TableLayoutPanel tableLayoutPanel2;
        private ZentevikLabel lblBeta;
        private ZentevikLabel lblR;
        private ZentevikTextBox betaTextBox;
        private ZentevikTextBox resistanceTextBox;
        private ZentevikGroupBox scheduleGroupBox;
        private ZentevikDataGridView valuesDataGridView;
        private ZentevikLabel lblR25Unit;

        #endregion

        #region .Ctor

        /// <summary>
        /// InitializeComponent must run before anything below touches the controls. The readonly
        /// decorators can only be assigned here, after the controls they wrap exist.
        /// </summary>
        public ZentevikFENRARATableControl()
        {
            _valuesTable = new DataTable();

            // This call is required by the Windows Form Designer.
            this.InitializeComponent();

            // Placeholder two-column table so the grid has generated columns to configure before
            // any Values are set; UpdateTableValues later replaces it.
            DataTable interestdata = new DataTable();
            interestdata.Columns.Add("Value", typeof(string));
            interestdata.Columns.Add("Temperature", typeof(int));
            valuesDataGridView.DataSource = interestdata;

            // Columns are made non-sortable so the grid's row order always matches _valuesTable's,
            // which CellEndEdit relies on; the label column is read-only.
            this.valuesDataGridView.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            this.valuesDataGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            this.valuesDataGridView.Columns[0].ReadOnly = true;
            this.valuesDataGridView.Columns[0].MinimumWidth = 205;

            // Mirrors the default field values into the text boxes, so the first Validated event
            // parses back the same numbers.
            this.betaTextBox.Text = _betaValue.ToString(CultureInfo.InvariantCulture);
            this.resistanceTextBox.Text = _resistanceValue.ToString(CultureInfo.InvariantCulture);
            _tableDecorator = new ZentevikStatusDecorator(scheduleGroupBox);
            _betaDecorator = new ZentevikStatusDecorator(betaTextBox);
            _resistanceDecorator = new ZentevikStatusDecorator(resistanceTextBox);
            _ntcDecorator = new ZentevikStatusDecorator(ntcComboBox);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Builds four stacked rows (checkbox, combobox, beta/resistance group, grid) with heights
        /// 23, 23, 196 and fill. ShowSettings later sets these heights to zero or restores them. It
        /// also wires the grid, checkbox, combobox and text-box events to the handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.scheduleGroupBox = new ZentevikGroupBox();
            this.valuesDataGridView = new ZentevikDataGridView();
            this.enabledCheckBox = new ZentevikCheckBox();
            this.ntcComboBox = new ZentevikComboBox();
            this.ntcValuesGroupBox = new ZentevikGroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.lblBeta = new ZentevikLabel();
            this.lblR = new ZentevikLabel();
            this.betaTextBox = new ZentevikTextBox();
            this.resistanceTextBox = new ZentevikTextBox();
            this.lblR25Unit = new ZentevikLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.scheduleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.valuesDataGridView).BeginInit();
            this.ntcValuesGroupBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.scheduleGroupBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.enabledCheckBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ntcComboBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ntcValuesGroupBox, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 196F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(420, 560);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // scheduleGroupBox
            // 
            this.scheduleGroupBox.BackColor = Color.FromArgb(255, 255, 255);
            this.scheduleGroupBox.Controls.Add(this.valuesDataGridView);
            this.scheduleGroupBox.Dock = DockStyle.Fill;
            this.scheduleGroupBox.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
            this.scheduleGroupBox.Location = new Point(3, 245);
            this.scheduleGroupBox.Name = "scheduleGroupBox";
            this.scheduleGroupBox.Size = new Size(414, 312);
            this.scheduleGroupBox.TabIndex = 1;
            this.scheduleGroupBox.TabStop = false;
            this.scheduleGroupBox.Text = "";
            this.scheduleGroupBox.WidgetStatus = BorderStatus.Normal;
            // 
            // valuesDataGridView
            // 
            this.valuesDataGridView.AllowUserToAddRows = false;
            this.valuesDataGridView.AllowUserToDeleteRows = false;
            this.valuesDataGridView.AllowUserToResizeColumns = false;
            this.valuesDataGridView.AllowUserToResizeRows = false;
            this.valuesDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = Color.FromArgb(80, 80, 80);
            columnHeadersCellStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
            columnHeadersCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            columnHeadersCellStyle.SelectionBackColor = Color.FromArgb(180, 255, 0);
            columnHeadersCellStyle.SelectionForeColor = Color.FromArgb(30, 30, 30);
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.valuesDataGridView.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.valuesDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.valuesDataGridView.ColumnHeadersVisible = false;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
            defaultCellStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
            defaultCellStyle.ForeColor = Color.FromArgb(64, 64, 64);
            defaultCellStyle.SelectionBackColor = Color.FromArgb(180, 255, 0);
            defaultCellStyle.SelectionForeColor = Color.FromArgb(30, 30, 30);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.valuesDataGridView.DefaultCellStyle = defaultCellStyle;
            this.valuesDataGridView.Dock = DockStyle.Fill;
            this.valuesDataGridView.GridColor = Color.FromArgb(200, 200, 200);
            this.valuesDataGridView.Location = new Point(3, 16);
            this.valuesDataGridView.MultiSelect = false;
            this.valuesDataGridView.Name = "valuesDataGridView";
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = Color.FromArgb(80, 80, 80);
            rowHeadersCellStyle.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
            rowHeadersCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            rowHeadersCellStyle.SelectionBackColor = Color.FromArgb(180, 255, 0);
            rowHeadersCellStyle.SelectionForeColor = Color.FromArgb(30, 30, 30);
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.valuesDataGridView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.valuesDataGridView.RowHeadersVisible = false;
            this.valuesDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.valuesDataGridView.RowTemplate.Height = 24;
            this.valuesDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.valuesDataGridView.Size = new Size(408, 293);
            this.valuesDataGridView.TabIndex = 0;
            this.valuesDataGridView.WidgetStatus = BorderStatus.Normal;
            this.valuesDataGridView.CellEndEdit += new DataGridViewCellEventHandler(this.valuesDataGridView_CellEndEdit);
            this.valuesDataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(this.valueValidating);
            this.valuesDataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.valuesDataGridView_EditingControlShowing);
            // 
            // enabledCheckBox
            // 
            this.enabledCheckBox.Checked = false;
            this.enabledCheckBox.ChildTag = null;
            this.enabledCheckBox.Dock = DockStyle.Fill;
            this.enabledCheckBox.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.enabledCheckBox.LabelText = "";
            this.enabledCheckBox.Location = new Point(3, 3);
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.ParentTag = null;
            this.enabledCheckBox.Size = new Size(414, 17);
            this.enabledCheckBox.TabIndex = 3;
            this.enabledCheckBox.WidgetStatus = BorderStatus.Normal;
            this.enabledCheckBox.CheckChangedEvent += new EventHandler(this.enablingCheckbox_CheckChanged);
            // 
            // ntcComboBox
            // 
            this.ntcComboBox.BackColor = Color.White;
            this.ntcComboBox.DisplayMember = "";
            this.ntcComboBox.Dock = DockStyle.Fill;
            this.ntcComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ntcComboBox.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.ntcComboBox.ForeColor = Color.FromArgb(30, 30, 30);
            this.ntcComboBox.FormattingEnabled = true;
            this.ntcComboBox.Location = new Point(3, 26);
            this.ntcComboBox.Name = "ntcComboBox";
            this.ntcComboBox.Size = new Size(414, 21);
            this.ntcComboBox.TabIndex = 4;
            this.ntcComboBox.WidgetStatus = BorderStatus.Normal;
            this.ntcComboBox.SelectedIndexChanged += new EventHandler(this.onNtcComboBox_SelectedIndexChanged);
            // 
            // ntcValuesGroupBox
            // 
            this.ntcValuesGroupBox.BackColor = Color.FromArgb(255, 255, 255);
            this.ntcValuesGroupBox.Controls.Add(this.tableLayoutPanel2);
            this.ntcValuesGroupBox.Dock = DockStyle.Fill;
            this.ntcValuesGroupBox.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
            this.ntcValuesGroupBox.Location = new Point(3, 49);
            this.ntcValuesGroupBox.Name = "ntcValuesGroupBox";
            this.ntcValuesGroupBox.Size = new Size(414, 190);
            this.ntcValuesGroupBox.TabIndex = 5;
            this.ntcValuesGroupBox.TabStop = false;
            this.ntcValuesGroupBox.Text = "";
            this.ntcValuesGroupBox.WidgetStatus = BorderStatus.Normal;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Controls.Add(this.lblBeta, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblR, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.betaTextBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.resistanceTextBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblR25Unit, 2, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel2.Size = new Size(408, 171);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblBeta
            // 
            this.lblBeta.Anchor = AnchorStyles.Left;
            this.lblBeta.AutoSize = true;
            this.lblBeta.BackColor = Color.FromArgb(255, 255, 255);
            this.lblBeta.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.lblBeta.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblBeta.Location = new Point(3, 5);
            this.lblBeta.Name = "lblBeta";
            this.lblBeta.Size = new Size(33, 13);
            this.lblBeta.TabIndex = 0;
            this.lblBeta.Text = "";
            this.lblBeta.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblR
            // 
            this.lblR.Anchor = AnchorStyles.Left;
            this.lblR.AutoSize = true;
            this.lblR.BackColor = Color.FromArgb(255, 255, 255);
            this.lblR.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.lblR.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblR.Location = new Point(3, 28);
            this.lblR.Name = "lblR";
            this.lblR.Size = new Size(36, 13);
            this.lblR.TabIndex = 1;
            this.lblR.Text = "";
            this.lblR.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // betaTextBox
            // 
            this.betaTextBox.BackColor = Color.FromArgb(255, 255, 255);
            this.betaTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.betaTextBox.Dock = DockStyle.Fill;
            this.betaTextBox.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.betaTextBox.ForeColor = Color.FromArgb(64, 64, 64);
            this.betaTextBox.Location = new Point(229, 3);
            this.betaTextBox.MaxLength = 5;
            this.betaTextBox.Name = "betaTextBox";
            this.betaTextBox.Size = new Size(145, 20);
            this.betaTextBox.TabIndex = 2;
            this.betaTextBox.WidgetStatus = BorderStatus.Normal;
            this.betaTextBox.KeyPress += new KeyPressEventHandler(this.onBetaKeyPress);
            this.betaTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.onBetaTextBoxValidating);
            this.betaTextBox.Validated += new EventHandler(this.onBetaTextBoxValidated);
            // 
            // resistanceTextBox
            // 
            this.resistanceTextBox.BackColor = Color.FromArgb(255, 255, 255);
            this.resistanceTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.resistanceTextBox.Dock = DockStyle.Fill;
            this.resistanceTextBox.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.resistanceTextBox.ForeColor = Color.FromArgb(64, 64, 64);
            this.resistanceTextBox.Location = new Point(229, 26);
            this.resistanceTextBox.MaxLength = 5;
            this.resistanceTextBox.Name = "resistanceTextBox";
            this.resistanceTextBox.Size = new Size(145, 20);
            this.resistanceTextBox.TabIndex = 3;
            this.resistanceTextBox.WidgetStatus = BorderStatus.Normal;
            this.resistanceTextBox.KeyPress += new KeyPressEventHandler(this.onResistancesKeyPress);
            this.resistanceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.onResistanceTextBoxValidating);
            this.resistanceTextBox.Validated += new EventHandler(this.onResistanceTextBoxValidated);
            // 
            // lblR25Unit
            // 
            this.lblR25Unit.Anchor = AnchorStyles.Left;
            this.lblR25Unit.AutoSize = true;
            this.lblR25Unit.BackColor = Color.FromArgb(255, 255, 255);
            this.lblR25Unit.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
            this.lblR25Unit.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblR25Unit.Location = new Point(381, 28);
            this.lblR25Unit.Name = "lblR25Unit";
            this.lblR25Unit.Size = new Size(16, 13);
            this.lblR25Unit.TabIndex = 4;
            this.lblR25Unit.Text = "";
            this.lblR25Unit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ZentevikFENRARATableControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikFENRARATableControl";
            this.Size = new Size(420, 560);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.scheduleGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.valuesDataGridView).EndInit();
            this.ntcValuesGroupBox.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region MelriVo Members

        /// <summary>Called by the .Net framework to release resources.</summary>
        /// <param name="disposing">Specifies if Managed or Unmanaged resources must cleaned up.</param>
        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed before base.Dispose releases the controls they wrap;
            // this happens for both values of disposing.
            this._tableDecorator.Dispose();
            this._betaDecorator.Dispose();
            this._resistanceDecorator.Dispose();
            this._ntcDecorator.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised by the FeatureEnabled setter and by the checkbox's CheckChangedEvent handler.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// Raised after a grid edit has been copied back into _valuesTable.
        /// </summary>
        public event EventHandler ValuesChanged;

        /// <summary>
        /// Raised by the SelectedResistanceValue setter and by the combobox's SelectedIndexChanged
        /// handler.
        /// </summary>
        public event EventHandler SelectedResistanceChanged;

        /// <summary>
        /// Raised after either the beta or the resistance text box passes validation and its value
        /// is stored.
        /// </summary>
        public event EventHandler ResistanceCharsChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// These setters compare before storing, so an unchanged value triggers no UI refresh; a
        /// change is handed to Threading.ExecuteAction with this control.
        /// </summary>
        public bool ShowEnabled
        {
            get
            {
                this.ThrowIfDisposed();

                return this._showEnabled;
            }
            set
            {
                this.ThrowIfDisposed();
                if (_showEnabled != value)
                {
                    this._showEnabled = value;
                    Threading.ExecuteAction(ShowSettings, this);
                }
            }
        }

        public bool ShowResistanceChars
        {
            get
            {
                this.ThrowIfDisposed();

                return this._showResistanceChars;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_showResistanceChars != value)
                {
                    this._showResistanceChars = value;
                    Threading.ExecuteAction(ShowSettings, this);
                }
            }
        }

        public bool ShowNtcComboBox
        {
            get
            {
                this.ThrowIfDisposed();

                return this._showNtcCombobox;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_showNtcCombobox != value)
                {
                    this._showNtcCombobox = value;
                    Threading.ExecuteAction(ShowSettings, this);
                }
            }
        }

        /// <summary>
        /// A change re-runs UpdateTableValues, which ends any open cell edit and rebinds the grid
        /// to a fresh copy of _valuesTable with the new lock flags.
        /// </summary>
        public bool DimPointsReadOnly
        {
            get
            {
                this.ThrowIfDisposed();

                return this._dimPointsReadOnly;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_dimPointsReadOnly != value)
                {
                    this._dimPointsReadOnly = value;
                    Threading.ExecuteAction(UpdateTableValues, this);
                }
            }
        }

        public bool DimLevelReadOnly
        {
            get
            {
                this.ThrowIfDisposed();

                return this._dimLevelReadOnly;
            }

            set
            {
                this.ThrowIfDisposed();
                if (_dimLevelReadOnly != value)
                {
                    this._dimLevelReadOnly = value;
                    Threading.ExecuteAction(UpdateTableValues, this);
                }
            }
        }

        /// <summary>
        /// Backed by the checkbox itself rather than a field, so reads reflect the last click as
        /// well as the last set.
        /// </summary>
        public bool FeatureEnabled
        {
            get
            {
                this.ThrowIfDisposed();

                return this.enabledCheckBox.Checked;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this.FeatureEnabled != value)
                {
                    Threading.ExecuteAction(delegate
                    {
                        enabledCheckBox.Checked = value;
                    }, this);
                    OnFeatureEnabledChanged();
                }
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                this.ThrowIfDisposed();
                return this._enablingAllowed;
            }
            set
            {
                this.ThrowIfDisposed();
                if (_enablingAllowed != value)
                {
                    this._enablingAllowed = value;
                    Threading.ExecuteAction(ShowSettings, this);
                }
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                this.ThrowIfDisposed();
                return this._configuringAllowed;
            }
            set
            {
                this.ThrowIfDisposed();
                if (_configuringAllowed != value)
                {
                    this._configuringAllowed = value;
                    Threading.ExecuteAction(ShowSettings, this);
                }
            }
        }

        /// <summary>
        /// Returns the int key of the selected combobox item, or -1 when nothing is selected,
        /// because SelectedIndex -1 is returned unchanged. Example: after SetNtcItems({10000:"10k",
        /// 47000:"47k"}) with the second item chosen, index 1 leads to the cast of SelectedValue,
        /// which gives 47000.
        /// </summary>
        public int SelectedResistanceValue
        {
            get
            {
                this.ThrowIfDisposed();
                int selectedIndex = 0;
                Threading.ExecuteAction(delegate
                {
                    selectedIndex = this.ntcComboBox.SelectedIndex;
                }, this);

                if (selectedIndex != -1)
                {
                    int selectedValue = -1;
                    Threading.ExecuteAction(delegate
                    {
                        // The cast relies on SetNtcItems having bound int keys as the ValueMember.
                        selectedValue = (int)this.ntcComboBox.SelectedValue;
                    }, this);
                    return selectedValue;
                }

                return selectedIndex;
            }
            set
            {
                this.ThrowIfDisposed();
                // The set is skipped while the combobox has no items, or when the value already
                // equals the selection; that comparison reads the combobox through the getter.
                if (this.ntcComboBox.Items.Count > 0 && value != this.SelectedResistanceValue)
                {
                    Threading.ExecuteAction(delegate
                    {
                        this.ntcComboBox.SelectedValue = value;
                    }, this);

                    OnSelectedResistanceChanged();
                }
            }
        }


        /// <summary>
        /// Get reads WidgetStatus directly, while set goes through Threading.ExecuteAction; the
        /// other status and message properties split the same way.
        /// </summary>
        public BorderStatus SelectedResistanceValueStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return this.ntcComboBox.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    this.ntcComboBox.WidgetStatus = value;
                }, this);
            }
        }

        public string SelectedResistanceValueStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._ntcDecorator.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    this._ntcDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Updates only the field and the text box; unlike the Validated path, it raises no event.
        /// </summary>
        public int BetaValue
        {
            get
            {
                this.ThrowIfDisposed();
                return this._betaValue;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._betaValue != value)
                {
                    this._betaValue = value;
                    Threading.ExecuteAction(UpdateBetaTextBox, this);
                }
            }
        }

        public BorderStatus BetaValueStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return this.betaTextBox.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    this.betaTextBox.WidgetStatus = value;
                }, this);
            }
        }

        public string BetaValueStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._betaDecorator.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    this._betaDecorator.StatusMessage = value;
                }, this);
            }
        }

        public int ResistanceValue
        {
            get
            {
                this.ThrowIfDisposed();
                return this._resistanceValue;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._resistanceValue != value)
                {
                    this._resistanceValue = value;
                    Threading.ExecuteAction(UpdateResTextBox, this);
                }
            }
        }

        public BorderStatus ResistanceValueStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return this.resistanceTextBox.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    this.resistanceTextBox.WidgetStatus = value;
                }, this);
            }
        }

        public string ResistanceValueStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._resistanceDecorator.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    this._resistanceDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Get returns the live table that grid edits are written into, not a copy.
        /// </summary>
        public DataTable Values
        {
            get
            {
                this.ThrowIfDisposed();
                return this._valuesTable;
            }
            set
            {
                this.ThrowIfDisposed();
                // The new table is stored, by reference, only when HasTableValuesChanged returns
                // false. The value must not be null, since that method reads its Columns and Rows.
                if (!HasTableValuesChanged(this._valuesTable, value))
                {
                    this._valuesTable = value;
                    // Unlike the other setters, the grid refresh goes through ExecuteActionAsync,
                    // with the grid as its target.
                    Threading.ExecuteActionAsync(UpdateTableValues, this.valuesDataGridView);
                }
            }
        }

        public BorderStatus ValuesStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return this.scheduleGroupBox.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate { this.scheduleGroupBox.WidgetStatus = value; }, this);
            }
        }

        public string ValuesStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._tableDecorator.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                Threading.ExecuteAction(delegate { this._tableDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Binds the dictionary through a BindingSource. Each KeyValuePair then displays its Value
        /// and yields its int Key as SelectedValue, which SelectedResistanceValue casts back to
        /// int.
        /// </summary>
        public void SetNtcItems(Dictionary<int, string> value)
        {
            this.ThrowIfDisposed();
            Threading.ExecuteAction(delegate
            {
                ntcComboBox.DataSource = new BindingSource(value, null);
                ntcComboBox.ValueMember = "Key";
                ntcComboBox.DisplayMember = "Value";
            }, this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Guard called at the top of every public member; the exception carries the runtime type
        /// name.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Rebinds the grid to a fresh copy of _valuesTable and reapplies the per-cell read-only
        /// flags. A non-empty table needs at least three rows. Example: with 4 rows, rows 0-2
        /// follow _dimPointsReadOnly and row 3 follows _dimLevelReadOnly. With 3 rows, rows 0-1
        /// follow _dimPointsReadOnly and row 2 follows _dimLevelReadOnly.
        /// </summary>
        private void UpdateTableValues()
        {
            // force the commit of possibly dirty value
            this.valuesDataGridView.EndEdit();

            // The previously bound table has its rows cleared before the copy replaces it as
            // DataSource. Binding a copy keeps the grid from editing _valuesTable directly.
            DataTable table = (DataTable)this.valuesDataGridView.DataSource;

            // remove all rows
            DataTable data = this._valuesTable.Copy();
            table.Rows.Clear();

            this.valuesDataGridView.DataSource = data;
            // Rebinding regenerates the columns, so the constructor's sort and read-only settings
            // must be applied again here.
            if (data.Rows.Count > 0)
            {
                this.valuesDataGridView.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                this.valuesDataGridView.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                this.valuesDataGridView.Columns[0].ReadOnly = true;
                this.valuesDataGridView.Rows[0].Cells[1].ReadOnly = this._dimPointsReadOnly;
                this.valuesDataGridView.Rows[1].Cells[1].ReadOnly = this._dimPointsReadOnly;
                if (data.Rows.Count == 4)
                {
                    this.valuesDataGridView.Rows[2].Cells[1].ReadOnly = this._dimPointsReadOnly;
                    this.valuesDataGridView.Rows[3].Cells[1].ReadOnly = this._dimLevelReadOnly;
                }
                else
                {
                    this.valuesDataGridView.Rows[2].Cells[1].ReadOnly = this._dimLevelReadOnly;
                }


            }
        }

        /// <summary>
        /// Applies all six flags at once, so every setter that calls it refreshes the whole layout.
        /// Hidden rows get height 0 so the rows below move up; 23 and 196 restore the designer
        /// heights. _configuringAllowed disables three areas together, while _enablingAllowed
        /// covers only the checkbox.
        /// </summary>
        private void ShowSettings()
        {
            this.enabledCheckBox.Visible = this._showEnabled;
            this.tableLayoutPanel1.RowStyles[0].Height = this._showEnabled ? (23) : 0;

            this.ntcComboBox.Visible = this._showNtcCombobox;
            this.tableLayoutPanel1.RowStyles[1].Height = this._showNtcCombobox ? (23) : 0;

            this.ntcValuesGroupBox.Visible = this._showResistanceChars;
            this.tableLayoutPanel1.RowStyles[2].Height = this._showResistanceChars ? (196) : 0;

            this.scheduleGroupBox.Enabled = this._configuringAllowed;
            this.ntcComboBox.Enabled = this._configuringAllowed;
            this.enabledCheckBox.Enabled = this._enablingAllowed;
            this.ntcValuesGroupBox.Enabled = this._configuringAllowed;
        }

        private void UpdateBetaTextBox()
        {
            this.betaTextBox.Text = this._betaValue.ToString(CultureInfo.InvariantCulture);
        }

        private void UpdateResTextBox()
        {
            this.resistanceTextBox.Text = this._resistanceValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns false as soon as the column counts, row counts, two-column shape or column type
        /// checks fail. It returns true only when every check passes and each row matches in both
        /// cells. Cells are cast to string and int, so a DBNull cell throws InvalidCastException.
        /// </summary>
        private bool HasTableValuesChanged(DataTable dt1, DataTable dt2)
        {
            if (dt1.Columns.Count != dt2.Columns.Count)
            {
                return false;
            }
            if (dt1.Rows.Count != dt2.Rows.Count)
            {
                return false;
            }
            if (dt1.Columns.Count != 2)
            {
                return false;
            }
            if (dt2.Columns.Count != 2)
            {
                return false;
            }
            if (((dt1.Columns[0].GetType() != typeof(string)) || ((dt1.Columns[1].GetType() != typeof(int)))))
            {
                return false;
            }
            if (dt2.Columns[0].GetType() != typeof(string) || dt2.Columns[1].GetType() != typeof(int))
            {
                return false;
            }
            // Rows are paired by position, so the same rows in a different order count as a
            // mismatch.
            int index = 0;
            foreach (DataRow row1 in dt1.Rows)
            {
                DataRow row2 = dt2.Rows[index];
                if ((string)row1[0] != (string)row2[0])
                {
                    return false;
                }
                if ((int)row1[1] != (int)row2[1])
                {
                    return false;
                }
                index += 1;
            }
            return true;
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a NullReferenceException. The three raisers below follow the
        /// same pattern.
        /// </summary>
        private void OnFeatureEnabledChanged()
        {
            EventHandler eventHandler = this.FeatureEnabledChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        private void OnSelectedResistanceChanged()
        {
            EventHandler eventHandler = this.SelectedResistanceChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        private void OnValuesChanged()
        {
            EventHandler eventHandler = this.ValuesChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        private void OnResistanceCharsChanged()
        {
            EventHandler eventHandler = this.ResistanceCharsChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        private void enablingCheckbox_CheckChanged(object sender, EventArgs e)
        {
            this.OnFeatureEnabledChanged();
        }

        private void onNtcComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnSelectedResistanceChanged();
        }

        /// <summary>
        /// The label column is skipped. In the value column, text that parses as an int is
        /// accepted. Otherwise the editor text is reset to the cell's stored value rather than the
        /// edit being cancelled. Example: an emptied cell gives "", which fails TryParse, so the
        /// editor shows the stored number again.
        /// </summary>
        private void valueValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != 0)
            {
                int result;
                if (int.TryParse(Convert.ToString(e.FormattedValue), out result))
                {
                    return;
                }
                valuesDataGridView.EditingControl.Text = valuesDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
        }

        /// <summary>
        /// Cancelling stops Validated from running, so the int.Parse in onBetaTextBoxValidated only
        /// ever sees parseable text; an empty box also fails here.
        /// </summary>
        private void onBetaTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int result;
            if (!int.TryParse(this.betaTextBox.Text, out result))
            {
                e.Cancel = true;
            }
        }

        private void onResistanceTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int result;
            if (!int.TryParse(this.resistanceTextBox.Text, out result))
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Writes the field directly rather than through ResistanceValue, so the text box is not
        /// rewritten. It then announces the change through ResistanceCharsChanged, which both text
        /// boxes share.
        /// </summary>
        private void onResistanceTextBoxValidated(object sender, EventArgs e)
        {
            this._resistanceValue = int.Parse(this.resistanceTextBox.Text);
            OnResistanceCharsChanged();
        }

        private void onBetaTextBoxValidated(object sender, EventArgs e)
        {
            this._betaValue = int.Parse(this.betaTextBox.Text);
            this.OnResistanceCharsChanged();
        }

        /// <summary>
        /// Accepts digits and backspace (char 8) so deletion still works; every other key, Enter
        /// included, counts as non-numeric.
        /// </summary>
        private bool IsNumericalKey(KeyPressEventArgs e)
        {
            return char.IsDigit(e.KeyChar) || e.KeyChar == 8;
        }

        /// <summary>
        /// Enter (char 13) turns validation on for the box and calls Validate on this control,
        /// which validates the focused child. A valid number is thus committed without leaving the
        /// box, and the Enter key itself is then suppressed by the filter. Text pasted without key
        /// presses bypasses this filter and is caught only by the Validating handler.
        /// </summary>
        private void onResistancesKeyPress(object sender, KeyPressEventArgs e)
        {
            var keyChar = e.KeyChar;
            if (keyChar == 13)
            {
                ((TextBox)sender).CausesValidation = true;
                Validate();
            }

            e.Handled = (IsNumericalKey(e) == false);
        }

        /// <summary>
        /// Same handling as onResistancesKeyPress, for the beta box.
        /// </summary>
        private void onBetaKeyPress(object sender, KeyPressEventArgs e)
        {
            var keyChar = e.KeyChar;
            if (keyChar == 13)
            {
                ((TextBox)sender).CausesValidation = true;
                Validate();
            }

            e.Handled = (IsNumericalKey(e) == false);
        }

        /// <summary>
        /// Copies column 1 of every row of the bound copy into _valuesTable at the same index, then
        /// raises ValuesChanged. Each value goes through Convert.ToString and int.Parse, so an
        /// empty cell throws FormatException.
        /// </summary>
        private void valuesDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int index = 0;

            foreach (DataRow row in ((DataTable)valuesDataGridView.DataSource).Rows)
            {
                _valuesTable.Rows[index][1] = int.Parse(Convert.ToString(row[1]));
                index += 1;
            }

            OnValuesChanged();
        }

        /// <summary>
        /// Key filter for the grid's cell editor. Enter only turns validation on, with no explicit
        /// Validate call, and non-digits other than backspace are suppressed.
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            var keyChar = e.KeyChar;
            if (keyChar == 13)
            {
                ((Control)sender).CausesValidation = true;
            }

            e.Handled = (IsNumericalKey(e) == false);
        }

        /// <summary>
        /// The grid reuses its editing control across cells, so the handler is removed before it is
        /// added, which keeps exactly one subscription per control.
        /// </summary>
        private void valuesDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= OnKeyPress;
            e.Control.KeyPress += OnKeyPress;
        }

        #endregion
    }
}
