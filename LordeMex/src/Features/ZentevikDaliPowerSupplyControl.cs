using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace LordeMex.Features
{
    /// <summary>
    /// One check box that switches the device's DALI power supply on or off.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikDaliPowerSupplyControl : UserControl
    {
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikCheckBox chkEnabled;

        /// <summary>
        /// Raised when the box is checked or cleared, by the user or through FeatureEnabled.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        public ZentevikDaliPowerSupplyControl()
        {
            InitializeComponent();
        }

        public bool FeatureEnabled
        {
            get
            {
                GuardDisposed();

                return chkEnabled.Checked;
            }

            set
            {
                GuardDisposed();

                Utility.Threading.ExecuteAction(() => this.chkEnabled.Checked = value, this);
            }
        }

        /// <summary>
        /// Every public accessor calls this first. Using the control after disposal throws instead
        /// of reaching the disposed box.
        /// </summary>
        private void GuardDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e)
        {
            EventHandler handler = FeatureEnabledChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.chkEnabled = new ZentevikCheckBox();

            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikDaliPowerSupplyControl";
            this.Size = new Size(377, 28);

            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(this.chkEnabled, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(2, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(377, 28);
            tableLayoutPanel1.TabIndex = 0;

            // 
            // chkEnabled
            // 
            this.chkEnabled.Checked = false;
            this.chkEnabled.ChildTag = null;
            this.chkEnabled.Font = new Font("Franklin Gothic Demi", 7.8F);
            this.chkEnabled.LabelText = "DALI power supply enabled";
            this.chkEnabled.Location = new Point(10, 10);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.ParentTag = null;
            this.chkEnabled.Size = new Size(200, 21);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.WidgetStatus = BorderStatus.InActive;
            this.chkEnabled.CheckChangedEvent += new EventHandler(this.chkEnabled_CheckChangedEvent);

            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
