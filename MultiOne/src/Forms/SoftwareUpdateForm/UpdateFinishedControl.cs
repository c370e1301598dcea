/*
 * Shows the outcome of a finished software update: an elapsed-time label set from outside, a
 * colored summary line and a grid with one row per selected device. UpdateResult reads the
 * executor's view model, builds a three-column string table of address, name with version, and
 * outcome text, counts failures, then sets the summary label and binds the table through
 * Threading.ExecuteAction. The grid's cell-formatting handler colors the third column by matching
 * that same outcome text, so the result strings and the color checks must stay in step. Both
 * public members throw ObjectDisposedException once the control is disposed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LordeMex;
using static LordeMex.ColorScheme;
using SoftwareUpdateInterface;
using Utility;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// Software update finished control
    /// </summary>
    internal class UpdateFinishedControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Source of the device list read by UpdateResult; fixed at construction.
        /// </summary>
        private readonly ISoftwareUpdateExecutor _executor;

        private ZentevikGroupBox grpFinishedSummary;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblUpdateTime;
        private ZentevikLabel lblResult;
        private ZentevikLabel lblTimeValue;
        private ZentevikLabel lblResultValue;
        private ZentevikDataGridView dgvResult;

        #endregion Fields

        #region Constructor

        internal UpdateFinishedControl(ISoftwareUpdateExecutor executor)
        {
            _executor = executor;
            InitializeComponent();
        }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Update time label text
        /// </summary>
        internal string UpdateTime
        {
            set
            {
                // Checked on the calling side, before the assignment is handed to
                // Threading.ExecuteAction, so a disposed control fails at the caller.
                CheckDisposedStatus();
                Threading.ExecuteAction(() => lblTimeValue.Text = value, this);
            }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Show update result in datagridview
        /// </summary>
        internal void UpdateResult()
        {
            CheckDisposedStatus();

            DataTable resultTable = new DataTable();
            resultTable.Columns.Add(SoftwareUpdateFormStrings.UidText, typeof(string));
            resultTable.Columns.Add(SoftwareUpdateFormStrings.DeviceNameText, typeof(string));
            resultTable.Columns.Add(SoftwareUpdateFormStrings.ResultText, typeof(string));

            int numberOfDevices = 0;
            int numberOfFailedDevices = 0;

            // Only selected devices are listed and counted; with none selected the table stays
            // empty and the all-successful message is shown with a count of 0.
            foreach (IUpdateDevice device in _executor.ViewModel.Devices.Where(x => x.Selected))
            {
                //add UID
                string uid = device.Device.Node.Address.ToString();
                //add device name and version
                string name = device.Device.DisplayName + " - " + device.Device.Version;
                //Add result text
                string result = SoftwareUpdateFormStrings.OkText;
                // The checks run in order and the first match wins: a device that loses
                // configuration but also has DeviceFailed set is shown as configuration lost and
                // is not counted as failed.
                if (device.UpdateState == UpdateProcessState.Aborted)
                {
                    // The Aborted prefix stays in front of the reason so the cell formatter's
                    // Contains(Aborted) test turns the cell red.
                    result = SoftwareUpdateFormStrings.Aborted + device.UpdateProcessFailureReason.GetUpdateProcessFailureReasonString();
                    numberOfFailedDevices++;
                }
                else if (device.UpdateState == UpdateProcessState.Failed)
                {
                    result = device.UpdateProcessFailureReason.GetUpdateProcessFailureReasonString();
                    numberOfFailedDevices++;
                }
                else if (device.SupportedState == UpdateSupportedState.LosesConfiguration)
                {
                    // Not counted as a failure; the formatter colors this exact text orange.
                    result = SoftwareUpdateFormStrings.ConfigurationLost;
                }
                else if (device.DeviceFailed)
                {
                    numberOfFailedDevices++;
                    result = device.UpdateProcessFailureReason.GetUpdateProcessFailureReasonString();
                }

                resultTable.Rows.Add(uid, name, result);

                ++numberOfDevices;
            }

            // Example: 9 selected devices with 2 failures format FinishedFailedResultString with 2
            // and 9 in red; 0 failures format FinishedAllSuccessfullString with 9 in green.
            if (numberOfFailedDevices > 0)
            {
                Threading.ExecuteAction(() =>
                    {
                        lblResultValue.Text = string.Format(SoftwareUpdateFormStrings.FinishedFailedResultString, numberOfFailedDevices, numberOfDevices);
                        lblResultValue.PredefinedForeColor = ZentevikLabel.AllowedForeColors.Red;
                    }, this);
            }
            else
            {
                Threading.ExecuteAction(() =>
                    {
                        lblResultValue.Text = string.Format(SoftwareUpdateFormStrings.FinishedAllSuccessfullString, numberOfDevices);
                        lblResultValue.PredefinedForeColor = ZentevikLabel.AllowedForeColors.Green;
                    }, this);
            }

            // The grid takes its columns from the table, so the result text lands in column index
            // 2.
            Threading.ExecuteAction(() => dgvResult.DataSource = resultTable, dgvResult);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Check disposed status
        /// </summary>
        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                // The type name is passed as the disposed object's name.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Datagridview cell colors
        /// </summary>
        private void DgvResultCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Index 2 is the result column, because the table adds UID, name and result in that
            // order.
            if (e.ColumnIndex == 2)
            {
                string currentValue = (string)e.Value;
                // Red covers the exact FailedText, any text holding the Aborted prefix, and any
                // text holding the lower-cased ErrorTitle; every other value keeps the default
                // color.
                if (currentValue == SoftwareUpdateFormStrings.FailedText || currentValue.Contains(SoftwareUpdateFormStrings.Aborted) || currentValue.Contains(SoftwareUpdateFormStrings.ErrorTitle.ToLower()))
                {
                    e.CellStyle.ForeColor = ZentevikLabelColors.ForeColorRed;
                }
                else if (currentValue == SoftwareUpdateFormStrings.ConfigurationLost)
                {
                    e.CellStyle.ForeColor = ZentevikLabelColors.ForeColorOrange;
                }
            }
        }

        #endregion Private methods

        #region Component Designer generated code

        /// <summary>
        /// Two fixed 35-pixel rows hold the time and result labels, and the grid fills the third
        /// row across both columns; the CellFormatting handler that colors results is attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            this.grpFinishedSummary = new ZentevikGroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblUpdateTime = new ZentevikLabel();
            this.lblResult = new ZentevikLabel();
            this.lblTimeValue = new ZentevikLabel();
            this.lblResultValue = new ZentevikLabel();
            this.dgvResult = new ZentevikDataGridView();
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
            this.grpFinishedSummary.TabIndex = 0;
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
            this.dgvResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = Color.FromArgb(125, 125, 125);
            columnHeadersCellStyle.Font = new Font("Verdana", 8F, FontStyle.Bold);
            columnHeadersCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            columnHeadersCellStyle.SelectionBackColor = Color.FromArgb(204, 255, 0);
            columnHeadersCellStyle.SelectionForeColor = Color.FromArgb(25, 25, 25);
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvResult.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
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
            this.dgvResult.ReadOnly = true;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = Color.FromArgb(125, 125, 125);
            rowHeadersCellStyle.Font = new Font("Verdana", 8F, FontStyle.Bold);
            rowHeadersCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            rowHeadersCellStyle.SelectionBackColor = Color.FromArgb(204, 255, 0);
            rowHeadersCellStyle.SelectionForeColor = Color.FromArgb(25, 25, 25);
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvResult.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvResult.RowTemplate.Height = 24;
            this.dgvResult.Size = new Size(1030, 409);
            this.dgvResult.TabIndex = 4;
            this.dgvResult.WidgetStatus = BorderStatus.Normal;
            this.dgvResult.CellFormatting += new DataGridViewCellFormattingEventHandler(this.DgvResultCellFormatting);
            // 
            // UpdateFinishedControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpFinishedSummary);
            this.Name = "UpdateFinishedControl";
            this.Size = new Size(1042, 504);
            this.grpFinishedSummary.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
