using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DatabaseHandler;
using LordeMex;

namespace MultiOne.Forms.VirtualDevice
{
    /// <summary>
    /// Lists the devices of the database so the user can pick one to add as a virtual device.
    /// </summary>
    internal class ManualDeviceSelection : Form
    {
        private readonly SqliteDatabaseHandler _database;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblDevices;
        private ListBox lstDevices;
        private ZentevikButton btnOK;
        private ZentevikButton btnCancel;

        /// <summary>
        /// Reads the device list at once: DatabaseException when the database cannot be read.
        /// </summary>
        internal ManualDeviceSelection(SqliteDatabaseHandler database, CommunicationMode communicationMode)
        {
            InitializeComponent();
            _database = database;
            Text = string.Format(Text, communicationMode);

            foreach (DataRow row in _database.GetDevices().Rows)
            {
                lstDevices.Items.Add(new DeviceRow((string)row["TWELVE_NC"], (string)row["VERSION"], (string)row["NAME"]));
            }
            btnOK.Enabled = false;
        }

        /// <summary>
        /// The device chosen when the form closed with OK; null before that.
        /// </summary>
        internal DeviceSelection SelectedDevice { get; private set; }

        private void LstDevicesSelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lstDevices.SelectedItem != null;
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            if (!(lstDevices.SelectedItem is DeviceRow device))
            {
                return;
            }

            // The features decide the device type of the selection.
            var featureIds = _database.GetDeviceFeatures(device.TwelveNc, device.Version).Rows
                .Cast<DataRow>()
                .Select(row => (string)row["FEATURE_ID"]);
            SelectedDevice = new DeviceSelection(device.Name, device.Version, featureIds);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblDevices = new Label();
            lstDevices = new ListBox();
            btnOK = new ZentevikButton();
            btnCancel = new ZentevikButton();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 82F));
            tableLayoutPanel1.Controls.Add(lblDevices, 0, 0);
            tableLayoutPanel1.Controls.Add(lstDevices, 0, 1);
            tableLayoutPanel1.Controls.Add(btnOK, 0, 2);
            tableLayoutPanel1.Controls.Add(btnCancel, 1, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            tableLayoutPanel1.Size = new System.Drawing.Size(371, 314);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblDevices
            // 
            lblDevices.AutoSize = true;
            lblDevices.Name = "lblDevices";
            lblDevices.TabIndex = 0;
            lblDevices.Text = "Select the device to add:";
            // 
            // lstDevices
            // 
            tableLayoutPanel1.SetColumnSpan(lstDevices, 2);
            lstDevices.Dock = DockStyle.Fill;
            lstDevices.Name = "lstDevices";
            lstDevices.TabIndex = 1;
            lstDevices.SelectedIndexChanged += LstDevicesSelectedIndexChanged;
            lstDevices.DoubleClick += BtnOkClick;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Font = new System.Drawing.Font("Verdana", 8F);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += BtnOkClick;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancelClick;
            // 
            // ManualDeviceSelection
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(371, 314);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ManualDeviceSelection";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add virtual {0} device";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// One row of the DEVICES table as the list shows it.
        /// </summary>
        private class DeviceRow
        {
            internal DeviceRow(string twelveNc, string version, string name)
            {
                TwelveNc = twelveNc;
                Version = version;
                Name = name;
            }

            internal string TwelveNc { get; }

            internal string Version { get; }

            internal string Name { get; }

            public override string ToString()
            {
                return Name + " (" + Version + ")";
            }
        }
    }
}
