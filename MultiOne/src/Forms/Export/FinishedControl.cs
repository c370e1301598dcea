/*
 * Shows the result of an export run: a summary line with failed and total device counts, and a
 * grid with one row per selected device. UpdateResult builds a DataTable from the view model's
 * selected devices and sets the summary label. It then hands UpdateDataSource to
 * Threading.ExecuteAction, which copies the table into grid rows and resets each device's Selected
 * flag from its result. Later checkbox edits flow through CellValueChanged into the table and the
 * view model, then call the UpdateButtonsInView delegate. A header checkbox toggles every editable
 * row.
 */
using Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export;
using LordeMex;

namespace MultiOne.Forms.Export
{
    internal class FinishedControl : UserControl
    {
        /// <summary>
        /// Grid column 0 is DeviceSelectedColumn, standing in for table column 0 (the checkbox
        /// column), so these indices are the same in the grid and in _result: address 1, device
        /// name 2, version 3, result 4.
        /// </summary>
        private const int SELECT_COLUMN_INDEX = 0;
        private const int DEVICE_ADDR_COLUMN_INDEX = 1;
        private const int DEVICE_NAME_COLUMN_INDEX = 2;
        private const int RESULT_COLUMN_INDEX = 4;
        private const string SEPARATOR = ", ";
        private readonly IExportViewModel _viewModel;
        private readonly UpdateButtonsInView _updateButtonsInView;
        private readonly ZentevikCheckBox _selectAllCheckBox = new ZentevikCheckBox();
        /// <summary>
        /// Row that ExtractFeatureData appends into, so UpdateResult must set it before extracting
        /// a device's feature data.
        /// </summary>
        private DataRow _rowUnderProcess;
        /// <summary>
        /// Seven fixed columns, followed by one untyped column per feature header that
        /// ExtractFeatureData finds in any device's data.
        /// </summary>
        private DataTable _result;
        private ZentevikGroupBox grpFinishedSummary;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblUpdateTime;
        private ZentevikLabel lblResult;
        private ZentevikLabel lblTimeValue;
        private ZentevikLabel lblResultValue;
        private ZentevikDataGridView dgvResult;
        private ZentevikDataGridViewCheckBoxColumn DeviceSelectedColumn;

        /// <summary>
        /// The delegate is invoked after every checkbox change that reaches the view model.
        /// </summary>
        internal FinishedControl(IExportViewModel model, UpdateButtonsInView updateButtonsInView)
        {
            _viewModel = model;
            _updateButtonsInView = updateButtonsInView;
            InitializeComponent();
        }

        internal string ExportTime
        {
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => lblTimeValue.Text = value, this);
            }
        }

        internal void UpdateResult()
        {
            CheckDisposedStatus();
            // A fresh table on each call, so feature columns from an earlier run do not carry
            // over.
            _result = new DataTable();
            _result.Columns.Add(ExportStrings.CheckboxColumn, typeof(bool));
            _result.Columns.Add(ExportStrings.AddressText, typeof(string));
            _result.Columns.Add(ExportStrings.DeviceText, typeof(string));
            _result.Columns.Add(ExportStrings.VersionText, typeof(string));
            _result.Columns.Add(ExportStrings.ResultText, typeof(string));
            _result.Columns.Add(ExportStrings.DateText, typeof(string));
            _result.Columns.Add(ExportStrings.MultiOneText, typeof(string));

            var numberOfDevices = 0;
            var numberOfFailedDevices = 0;
            // Only devices already marked Selected get a row, and only they are counted in the
            // summary.
            foreach (var exportDevice in _viewModel.Devices.Where(x=>x.Selected==true))
            {
                var result = ExportStrings.OkText;
                // A device counts as failed if either its own failure flag or its export state
                // says so.
                if (exportDevice.DeviceFailed || exportDevice.ExportState == ExportProcessState.Failed)
                {
                    result = ExportStrings.FailedText;
                    numberOfFailedDevices++;
                }
                numberOfDevices ++;
                _rowUnderProcess = _result.NewRow();
                _rowUnderProcess[ExportStrings.AddressText] = exportDevice.Device.Node.Address.ToString();
                _rowUnderProcess[ExportStrings.DeviceText] = exportDevice.Device.DisplayName;
                _rowUnderProcess[ExportStrings.VersionText] = exportDevice.Device.Version;
                _rowUnderProcess[ExportStrings.ResultText] = result;
                // Timestamp taken when the row is built, in the current culture's short date and
                // time pattern.
                _rowUnderProcess[ExportStrings.DateText] = DateTime.Now.ToString("g");
                _rowUnderProcess[ExportStrings.MultiOneText] = AssemblyInfo.GetApplicationVersionFull();

                // Without export data the row keeps only the fixed columns; feature columns added
                // for other devices stay DBNull here.
                if (exportDevice.ExportData != null)
                {
                    foreach (var exportDeviceFeatureItemData in exportDevice.ExportData)
                    {
                        ExtractFeatureData(exportDeviceFeatureItemData.ItemName,
                                           exportDeviceFeatureItemData);
                    }
                }
                _result.Rows.Add(_rowUnderProcess);
            }


            // For example, 2 failures among 9 selected devices formats the failed string with (2,
            // 9) in red; with no failures, including zero devices, the success string gets the
            // total in green.
            if (numberOfFailedDevices > 0)
            {
                Threading.ExecuteAction(() =>
                {
                    lblResultValue.Text = string.Format(ExportStrings.FinishedFailedResultString, numberOfFailedDevices,
                                                        numberOfDevices);
                    lblResultValue.PredefinedForeColor = ZentevikLabel.AllowedForeColors.Red;
                }, this);
            }
            else
            {
                Threading.ExecuteAction(() =>
                {
                    lblResultValue.Text = string.Format(ExportStrings.FinishedAllSuccessfullString, numberOfDevices);
                    lblResultValue.PredefinedForeColor = ZentevikLabel.AllowedForeColors.Green;
                }, this);
            }

            Threading.ExecuteAction(UpdateDataSource, dgvResult);
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Grid columns are rebuilt by hand instead of binding the table, so the select column can
        /// be the custom checkbox column.
        /// </summary>
        private void UpdateDataSource()
        {
            //Create Datagridview columns from datatable excluding Itemarray/row[0] at index 0
            List<DataGridViewColumn> tableTemplateForDataGridView = new List<DataGridViewColumn> { DeviceSelectedColumn };

            foreach (DataColumn c in _result.Columns)
            {
                // Skips table column 0, since DeviceSelectedColumn already occupies that position.
                if (_result.Columns.IndexOf(c) > 0)
                {
                    DataGridViewColumn temp = new DataGridViewColumn();
                    temp.Name = c.ColumnName;
                    temp.CellTemplate = new DataGridViewTextBoxCell();
                    tableTemplateForDataGridView.Add(temp);
                }
            }

            //Bind the datatable with dataGridView
            dgvResult.Columns.Clear();
            foreach (var dataGridViewColumn in tableTemplateForDataGridView)
            {
                dgvResult.Columns.Add(dataGridViewColumn);
            }
            dgvResult.Columns[SELECT_COLUMN_INDEX].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvResult.Columns[SELECT_COLUMN_INDEX].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            foreach (DataRow row in _result.Rows)
            {
                DataGridViewRow dataGridRow = new DataGridViewRow();
                dataGridRow.CreateCells(dgvResult);
                // ItemArray lines up cell by cell with the grid columns. Its item 0 is overwritten
                // below.
                dataGridRow.SetValues(row.ItemArray);
                // Failed rows are made read-only so neither clicks nor the select-all box can
                // check them.
                dataGridRow.Cells[SELECT_COLUMN_INDEX].ReadOnly = dataGridRow.Cells[RESULT_COLUMN_INDEX].Value.ToString() == ExportStrings.FailedText;
                dataGridRow.Cells[SELECT_COLUMN_INDEX].Value = dataGridRow.Cells[RESULT_COLUMN_INDEX].Value.ToString() == ExportStrings.OkText;
                bool isChecked = dataGridRow.Cells[RESULT_COLUMN_INDEX].Value.ToString() == ExportStrings.OkText;
                // Writes the initial choice back to the table and to the device, so OK devices
                // start selected and failed ones unselected.
                row[SELECT_COLUMN_INDEX] = isChecked;
                // Single throws unless exactly one device's address text matches the row's
                // address.
                var device = _viewModel.Devices.Single(x => x.Device.Node.Address.ToString() == row[DEVICE_ADDR_COLUMN_INDEX].ToString());
                device.Selected = isChecked;
                dgvResult.Rows.Add(dataGridRow);
            }

            // Seven is the count of fixed columns. With no feature columns, the device name fills
            // the remaining width. One feature column (8) leaves every column auto-sized to its
            // cells.
            if (dgvResult.Columns.Count <= 7)
            {
                dgvResult.Columns[DEVICE_NAME_COLUMN_INDEX].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            
            InitDataGridViewHeaderCheckBox();
            UpdateSelectAllCheckBox();
        }

        /// <summary>
        /// Row Cell Style Override
        /// </summary>
        private void DgvResultCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == RESULT_COLUMN_INDEX)
            {
                if ((string)e.Value == ExportStrings.FailedText)
                {
                    e.CellStyle.ForeColor = LordeMex.ColorScheme.ZentevikLabelColors.ForeColorRed;
                }
            }
        }



        private void InitDataGridViewHeaderCheckBox()
        {
            // Row -1 addresses the header cell. The location is then set to (2,2), over the frozen
            // 20-pixel select column.
            Rectangle rect = dgvResult.GetCellDisplayRectangle(SELECT_COLUMN_INDEX, -1, true);
            rect.Y = 2;
            rect.X = 2;
            //Set checkbox style
            _selectAllCheckBox.Style = ZentevikCheckBox.DisplayStyle.CheckBoxWithoutIcon;
            _selectAllCheckBox.Name = "selectAllCheckBox";
            _selectAllCheckBox.Size = new Size(18, 18);
            _selectAllCheckBox.Location = rect.Location;
            _selectAllCheckBox.CheckChangedEvent += SelectAllCheckBoxOnCheckChangedEvent;
            dgvResult.Controls.Add(_selectAllCheckBox);
        }

        /// <summary>
        /// The handler is detached while Checked is set, so refreshing the header box does not push
        /// its state to every row.
        /// </summary>
        private void UpdateSelectAllCheckBox()
        {
            _selectAllCheckBox.CheckChangedEvent -= SelectAllCheckBoxOnCheckChangedEvent;
            var allReady = _viewModel.Devices.Where(x=>x.SupportedState!=ExportSupportedState.Unsupported && x.ExportState == ExportProcessState.Ready).ToList();
            // Checked only when at least one supported, Ready device exists and all such devices
            // are selected. Any() is needed because All() is true on an empty list.
            _selectAllCheckBox.Checked = allReady.All(x => x.Selected==true) && allReady.Any();
            _selectAllCheckBox.CheckChangedEvent += SelectAllCheckBoxOnCheckChangedEvent;
        }

        /// <summary>
        /// Each write raises CellValueChanged, which updates the table, the device and the buttons
        /// for that row.
        /// </summary>
        private void SelectAllCheckBoxOnCheckChangedEvent(object sender,EventArgs eventArgs)
        {
            foreach (DataGridViewRow dataGridViewRow in dgvResult.Rows)
            {
                if (dataGridViewRow.Cells[SELECT_COLUMN_INDEX].ReadOnly == false)
                {
                    dataGridViewRow.Cells[SELECT_COLUMN_INDEX].Value = _selectAllCheckBox.Checked;
                }
            }
        }

        /// <summary>
        /// A checkbox cell's new value stays pending until the edit is committed. Committing here
        /// makes the value current before the header box is recomputed.
        /// </summary>
        private void DgvResultDevicesCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            dgvResult.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dgvResult.EndEdit();
            UpdateSelectAllCheckBox();
        }

        private void DgvResultDevicesCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header row.
            if (e.RowIndex == -1)
            {
                return;
            }
            var selected = (bool)dgvResult.Rows[e.RowIndex].Cells[SELECT_COLUMN_INDEX].Value;
            var deviceAddress = (string)dgvResult.Rows[e.RowIndex].Cells[DEVICE_ADDR_COLUMN_INDEX].Value;
            // Grid rows were added in table-row order, so the grid row index also indexes
            // _result.Rows.
            _result.Rows[e.RowIndex][SELECT_COLUMN_INDEX] = selected;

            var device = _viewModel.Devices.Single(x => x.Device.Node.Address.ToString() == deviceAddress);
            device.Selected = selected;
            _updateButtonsInView();
        }

        /// <summary>
        /// Recurses through nested item data. Leaf values are appended as text to the header's
        /// column in the current row, and branches pass the same header down to their children. For
        /// example, top-level item "Dim" with children A=1 and B=2 gives column "Dim" the text "A:
        /// 1, B: 2".
        /// </summary>
        private void ExtractFeatureData(string headerName, SerializedFeatureItemData serializedFeatureItemData,
                                        bool addItemName = false)
        {
            if (serializedFeatureItemData.ItemValues.Count == 0)
            {
                // An empty header falls back to the item's own name.
                if (String.IsNullOrEmpty(headerName))
                {
                    headerName = serializedFeatureItemData.ItemName;
                }
                if (!_result.Columns.Contains(headerName))
                {
                    _result.Columns.Add(headerName);
                }
                // A newly added column reads as DBNull, whose text is empty, so the first value
                // gets no leading separator.
                if (!String.IsNullOrEmpty(_rowUnderProcess[headerName].ToString()))
                {
                    _rowUnderProcess[headerName] += SEPARATOR;
                }
                if (addItemName)
                {
                    _rowUnderProcess[headerName] += serializedFeatureItemData.ItemName + ": ";
                }
                // The cell is typed object, so += concatenates strings; DBNull contributes empty
                // text.
                _rowUnderProcess[headerName] += serializedFeatureItemData.ItemValue;
            }
            else
            {
                ExtractListedFeatureData(headerName, serializedFeatureItemData.ItemValues);
            }
        }

        /// <summary>
        /// Keeps the parent header, so items at every depth land in one column, each prefixed with
        /// its own name.
        /// </summary>
        private void ExtractListedFeatureData(string featureName,
                                                     IEnumerable<SerializedFeatureItemData> serializedFeatureItemDatas)
        {
            foreach (var serializedFeatureItemData in serializedFeatureItemDatas)
            {
                ExtractFeatureData(featureName, serializedFeatureItemData, true);
            }
        }

        /// <summary>
        /// Lays out two 35-pixel label rows for time and result, with the grid filling the rest
        /// across both columns, and wires the grid's formatting, click and value-changed handlers.
        /// ExportTime and UpdateResult replace the initial label texts.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            this.grpFinishedSummary = new ZentevikGroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblUpdateTime = new ZentevikLabel();
            this.lblResult = new ZentevikLabel();
            this.lblTimeValue = new ZentevikLabel();
            this.lblResultValue = new ZentevikLabel();
            this.dgvResult = new ZentevikDataGridView();
            this.DeviceSelectedColumn = new ZentevikDataGridViewCheckBoxColumn();
            this.grpFinishedSummary.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // grpFinishedSummary
            // 
            this.grpFinishedSummary.Controls.Add(this.tableLayoutPanel1);
            this.grpFinishedSummary.Dock = DockStyle.Fill;
            this.grpFinishedSummary.Font = new Font("Verdana", 8F, FontStyle.Bold);
            this.grpFinishedSummary.Location = new Point(0, 0);
            this.grpFinishedSummary.Name = "grpFinishedSummary";
            this.grpFinishedSummary.Size = new Size(1042, 504);
            this.grpFinishedSummary.TabIndex = 1;
            this.grpFinishedSummary.TabStop = false;
            this.grpFinishedSummary.Text = "Summary";
            this.grpFinishedSummary.WidgetStatus = BorderStatus.Normal;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblUpdateTime, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblResult, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTimeValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblResultValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.dgvResult, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(1036, 485);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblUpdateTime
            // 
            this.lblUpdateTime.AutoSize = true;
            this.lblUpdateTime.BackColor = Color.FromArgb(255, 255, 255);
            this.lblUpdateTime.Dock = DockStyle.Fill;
            this.lblUpdateTime.Font = new Font("Verdana", 8F);
            this.lblUpdateTime.ForeColor = Color.FromArgb(75, 75, 75);
            this.lblUpdateTime.Location = new Point(3, 0);
            this.lblUpdateTime.Name = "lblUpdateTime";
            this.lblUpdateTime.Size = new Size(114, 35);
            this.lblUpdateTime.TabIndex = 0;
            this.lblUpdateTime.Text = "Time:";
            this.lblUpdateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = Color.FromArgb(255, 255, 255);
            this.lblResult.Dock = DockStyle.Fill;
            this.lblResult.Font = new Font("Verdana", 8F);
            this.lblResult.ForeColor = Color.FromArgb(75, 75, 75);
            this.lblResult.Location = new Point(3, 35);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(114, 35);
            this.lblResult.TabIndex = 1;
            this.lblResult.Text = "Result:";
            this.lblResult.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTimeValue
            // 
            this.lblTimeValue.AutoSize = true;
            this.lblTimeValue.BackColor = Color.FromArgb(255, 255, 255);
            this.lblTimeValue.Dock = DockStyle.Fill;
            this.lblTimeValue.Font = new Font("Verdana", 8F);
            this.lblTimeValue.ForeColor = Color.FromArgb(75, 75, 75);
            this.lblTimeValue.Location = new Point(123, 0);
            this.lblTimeValue.Name = "lblTimeValue";
            this.lblTimeValue.Size = new Size(910, 35);
            this.lblTimeValue.TabIndex = 2;
            this.lblTimeValue.Text = "11 min 5 sec";
            this.lblTimeValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblResultValue
            // 
            this.lblResultValue.AutoSize = true;
            this.lblResultValue.BackColor = Color.FromArgb(255, 255, 255);
            this.lblResultValue.Dock = DockStyle.Fill;
            this.lblResultValue.Font = new Font("Verdana", 8F);
            this.lblResultValue.ForeColor = Color.FromArgb(75, 75, 75);
            this.lblResultValue.Location = new Point(123, 35);
            this.lblResultValue.Name = "lblResultValue";
            this.lblResultValue.Size = new Size(910, 35);
            this.lblResultValue.TabIndex = 3;
            this.lblResultValue.Text = "2 of 9 devices failed";
            this.lblResultValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AllowUserToResizeRows = false;
            this.dgvResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = Color.FromArgb(125, 125, 125);
            columnHeaderStyle.Font = new Font("Verdana", 8F, FontStyle.Bold);
            columnHeaderStyle.ForeColor = Color.FromArgb(255, 255, 255);
            columnHeaderStyle.SelectionBackColor = Color.FromArgb(204, 255, 0);
            columnHeaderStyle.SelectionForeColor = Color.FromArgb(25, 25, 25);
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvResult.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dgvResult.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this.dgvResult, 2);
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.FromArgb(200, 200, 200);
            defaultCellStyle.Font = new Font("Verdana", 8F, FontStyle.Bold);
            defaultCellStyle.ForeColor = Color.FromArgb(75, 75, 75);
            defaultCellStyle.SelectionBackColor = Color.FromArgb(204, 255, 0);
            defaultCellStyle.SelectionForeColor = Color.FromArgb(25, 25, 25);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvResult.DefaultCellStyle = defaultCellStyle;
            this.dgvResult.Dock = DockStyle.Fill;
            this.dgvResult.GridColor = Color.FromArgb(100, 100, 100);
            this.dgvResult.Location = new Point(3, 73);
            this.dgvResult.MultiSelect = false;
            this.dgvResult.Name = "dgvResult";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = Color.FromArgb(125, 125, 125);
            rowHeaderStyle.Font = new Font("Verdana", 8F, FontStyle.Bold);
            rowHeaderStyle.ForeColor = Color.FromArgb(255, 255, 255);
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(204, 255, 0);
            rowHeaderStyle.SelectionForeColor = Color.FromArgb(25, 25, 25);
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvResult.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvResult.RowTemplate.Height = 24;
            this.dgvResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvResult.Size = new Size(1030, 409);
            this.dgvResult.TabIndex = 4;
            this.dgvResult.WidgetStatus = BorderStatus.Normal;
            this.dgvResult.CellFormatting += new DataGridViewCellFormattingEventHandler(this.DgvResultCellFormatting);
            this.dgvResult.CellContentClick += new DataGridViewCellEventHandler(this.DgvResultDevicesCellContentClick);
            this.dgvResult.CellValueChanged += new DataGridViewCellEventHandler(this.DgvResultDevicesCellValueChanged);
            // 
            // DeviceSelectedColumn
            // 
            this.DeviceSelectedColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.DeviceSelectedColumn.Frozen = true;
            this.DeviceSelectedColumn.HeaderText = "";
            this.DeviceSelectedColumn.Name = "DeviceSelectedColumn";
            this.DeviceSelectedColumn.Resizable = DataGridViewTriState.False;
            this.DeviceSelectedColumn.Width = 20;
            // 
            // FinishedControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpFinishedSummary);
            this.Name = "FinishedControl";
            this.Size = new Size(1042, 504);
            this.grpFinishedSummary.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
