namespace MultiOne.Forms.SoftwareUpdate
{
    partial class SelectedDevicesControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grpSelectedDevices = new LordeMex.ZentevikGroupBox();
            this.tlpBaseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tlpInfoLabel = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSelected = new LordeMex.ZentevikLabel();
            this.lblForced = new LordeMex.ZentevikLabel();
            this.lblAvailableDevices = new LordeMex.ZentevikLabel();
            this.pnlOverview = new System.Windows.Forms.Panel();
            this.dgvSelectedDevices = new LordeMex.ZentevikDataGridView();
            this.lblChecking = new LordeMex.ZentevikLabel();
            this.DeviceSelectedColumn = new LordeMex.ZentevikDataGridViewCheckBoxColumn();
            this.UidColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SupportedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpSelectedDevices.SuspendLayout();
            this.tlpBaseLayout.SuspendLayout();
            this.tlpInfoLabel.SuspendLayout();
            this.pnlOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSelectedDevices
            // 
            this.grpSelectedDevices.Controls.Add(this.tlpBaseLayout);
            this.grpSelectedDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSelectedDevices.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSelectedDevices.Location = new System.Drawing.Point(0, 0);
            this.grpSelectedDevices.Name = "grpSelectedDevices";
            this.grpSelectedDevices.Size = new System.Drawing.Size(926, 460);
            this.grpSelectedDevices.TabIndex = 0;
            this.grpSelectedDevices.TabStop = false;
            this.grpSelectedDevices.Text = "Selected devices";
            this.grpSelectedDevices.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // tlpBaseLayout
            // 
            this.tlpBaseLayout.ColumnCount = 1;
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.Controls.Add(this.tlpInfoLabel, 0, 2);
            this.tlpBaseLayout.Controls.Add(this.lblAvailableDevices, 0, 0);
            this.tlpBaseLayout.Controls.Add(this.pnlOverview, 0, 1);
            this.tlpBaseLayout.Controls.Add(this.lblChecking, 0, 1);
            this.tlpBaseLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBaseLayout.Location = new System.Drawing.Point(3, 16);
            this.tlpBaseLayout.Name = "tlpBaseLayout";
            this.tlpBaseLayout.RowCount = 3;
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.Size = new System.Drawing.Size(920, 441);
            this.tlpBaseLayout.TabIndex = 0;
            // 
            // tlpInfoLabel
            // 
            this.tlpInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpInfoLabel.AutoSize = true;
            this.tlpInfoLabel.Controls.Add(this.lblSelected);
            this.tlpInfoLabel.Controls.Add(this.lblForced);
            this.tlpInfoLabel.Location = new System.Drawing.Point(617, 424);
            this.tlpInfoLabel.Name = "tlpInfoLabel";
            this.tlpInfoLabel.Size = new System.Drawing.Size(300, 13);
            this.tlpInfoLabel.TabIndex = 1;
            // 
            // lblSelected
            // 
            this.lblSelected.AutoSize = true;
            this.lblSelected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblSelected.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSelected.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblSelected.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblSelected.Location = new System.Drawing.Point(3, 0);
            this.lblSelected.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(112, 13);
            this.lblSelected.TabIndex = 0;
            this.lblSelected.Text = "x devices selected";
            this.lblSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblForced
            // 
            this.lblForced.AutoSize = true;
            this.lblForced.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblForced.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblForced.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.lblForced.Location = new System.Drawing.Point(115, 0);
            this.lblForced.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblForced.Name = "lblForced";
            this.lblForced.PredefinedForeColor = LordeMex.ZentevikLabel.AllowedForeColors.LabelForeColorOrange;
            this.lblForced.Size = new System.Drawing.Size(182, 13);
            this.lblForced.TabIndex = 3;
            this.lblForced.Text = "x device(s) loses configuration";
            this.lblForced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblForced.Visible = false;
            // 
            // lblAvailableDevices
            // 
            this.lblAvailableDevices.AutoSize = true;
            this.lblAvailableDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblAvailableDevices.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblAvailableDevices.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblAvailableDevices.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblAvailableDevices.Location = new System.Drawing.Point(3, 0);
            this.lblAvailableDevices.Name = "lblAvailableDevices";
            this.lblAvailableDevices.Size = new System.Drawing.Size(97, 32);
            this.lblAvailableDevices.TabIndex = 1;
            this.lblAvailableDevices.Text = "x devices found";
            this.lblAvailableDevices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlOverview
            // 
            this.pnlOverview.Controls.Add(this.dgvSelectedDevices);
            this.pnlOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverview.Location = new System.Drawing.Point(3, 35);
            this.pnlOverview.Name = "pnlOverview";
            this.pnlOverview.Size = new System.Drawing.Size(914, 348);
            this.pnlOverview.TabIndex = 2;
            // 
            // dgvSelectedDevices
            // 
            this.dgvSelectedDevices.AllowUserToAddRows = false;
            this.dgvSelectedDevices.AllowUserToDeleteRows = false;
            this.dgvSelectedDevices.AllowUserToResizeRows = false;
            this.dgvSelectedDevices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSelectedDevices.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSelectedDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelectedDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeviceSelectedColumn,
            this.UidColumn,
            this.DeviceNameColumn,
            this.SupportedColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSelectedDevices.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSelectedDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectedDevices.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.dgvSelectedDevices.Location = new System.Drawing.Point(0, 0);
            this.dgvSelectedDevices.MultiSelect = false;
            this.dgvSelectedDevices.Name = "dgvSelectedDevices";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSelectedDevices.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSelectedDevices.RowHeadersVisible = false;
            this.dgvSelectedDevices.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvSelectedDevices.RowTemplate.Height = 24;
            this.dgvSelectedDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSelectedDevices.Size = new System.Drawing.Size(914, 348);
            this.dgvSelectedDevices.TabIndex = 0;
            this.dgvSelectedDevices.WidgetStatus = LordeMex.BorderStatus.Normal;
            this.dgvSelectedDevices.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvSelectedDevicesCellContentClick);
            this.dgvSelectedDevices.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvSelectedDevicesCellValueChanged);
            // 
            // lblChecking
            // 
            this.lblChecking.AutoSize = true;
            this.lblChecking.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblChecking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblChecking.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblChecking.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblChecking.Location = new System.Drawing.Point(3, 389);
            this.lblChecking.Margin = new System.Windows.Forms.Padding(3);
            this.lblChecking.Name = "lblChecking";
            this.lblChecking.Size = new System.Drawing.Size(914, 29);
            this.lblChecking.TabIndex = 1;
            this.lblChecking.Text = "Please wait while initializing devices...\r\nProgress: 0 out of 0 device(s)";
            this.lblChecking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblChecking.Visible = false;
            // 
            // DeviceSelectedColumn
            // 
            this.DeviceSelectedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeviceSelectedColumn.Frozen = true;
            this.DeviceSelectedColumn.HeaderText = "";
            this.DeviceSelectedColumn.Name = "DeviceSelectedColumn";
            this.DeviceSelectedColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeviceSelectedColumn.Width = 20;
            // 
            // UidColumn
            // 
            this.UidColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.UidColumn.FillWeight = 20F;
            this.UidColumn.HeaderText = "UID";
            this.UidColumn.Name = "UidColumn";
            this.UidColumn.ReadOnly = true;
            // 
            // DeviceNameColumn
            // 
            this.DeviceNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DeviceNameColumn.HeaderText = "Device name";
            this.DeviceNameColumn.Name = "DeviceNameColumn";
            this.DeviceNameColumn.ReadOnly = true;
            // 
            // SupportedColumn
            // 
            this.SupportedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SupportedColumn.FillWeight = 20F;
            this.SupportedColumn.HeaderText = "Status";
            this.SupportedColumn.Name = "SupportedColumn";
            this.SupportedColumn.ReadOnly = true;
            // 
            // SelectedDevicesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSelectedDevices);
            this.Name = "SelectedDevicesControl";
            this.Size = new System.Drawing.Size(926, 460);
            this.grpSelectedDevices.ResumeLayout(false);
            this.tlpBaseLayout.ResumeLayout(false);
            this.tlpBaseLayout.PerformLayout();
            this.tlpInfoLabel.ResumeLayout(false);
            this.tlpInfoLabel.PerformLayout();
            this.pnlOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedDevices)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private LordeMex.ZentevikGroupBox grpSelectedDevices;
        private System.Windows.Forms.TableLayoutPanel tlpBaseLayout;
        private LordeMex.ZentevikLabel lblSelected;
        private LordeMex.ZentevikLabel lblAvailableDevices;
        private System.Windows.Forms.Panel pnlOverview;
        private System.Windows.Forms.FlowLayoutPanel tlpInfoLabel;
        private LordeMex.ZentevikLabel lblForced;
        private LordeMex.ZentevikDataGridView dgvSelectedDevices;
        private LordeMex.ZentevikLabel lblChecking;
        private LordeMex.ZentevikDataGridViewCheckBoxColumn DeviceSelectedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UidColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn SupportedColumn;
    }
}
