using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Control for the SR power supply: the enabled box, an information line and a panel the
    /// hosting view fills with one row per option the driver has.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikSrPowerSupplyControl : UserControl
    {
        /// <summary>
        /// Raised when the user ticks or clears the enabled box; handlers read FeatureEnabled.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        private bool _holdEvents;

        private TableLayoutPanel tlpMain;
        private ZentevikCheckBox chkEnabled;
        private ZentevikLabel lblInformation;

        /// <summary>
        /// Panel the hosting view generates its option rows into.
        /// </summary>
        public TableLayoutPanel tlpDynamicItems;

        public ZentevikSrPowerSupplyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the value does not raise FeatureEnabledChanged.
        /// </summary>
        public bool FeatureEnabled
        {
            get { return chkEnabled.Checked; }
            set
            {
                _holdEvents = true;
                chkEnabled.Checked = value;
                _holdEvents = false;
            }
        }

        private void ChkEnabledCheckChanged(object sender, EventArgs e)
        {
            if (!_holdEvents)
            {
                FeatureEnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            chkEnabled = new ZentevikCheckBox();
            lblInformation = new ZentevikLabel();
            tlpDynamicItems = new TableLayoutPanel();
            tlpMain.SuspendLayout();
            SuspendLayout();
            // 
            // chkEnabled
            // 
            chkEnabled.Dock = DockStyle.Fill;
            chkEnabled.LabelText = "Enabled";
            chkEnabled.Name = "chkEnabled";
            chkEnabled.TabIndex = 0;
            chkEnabled.CheckChangedEvent += ChkEnabledCheckChanged;
            // 
            // lblInformation
            // 
            lblInformation.AutoSize = true;
            lblInformation.Dock = DockStyle.Fill;
            lblInformation.Name = "lblInformation";
            lblInformation.TabIndex = 1;
            lblInformation.Text = ZentevikSrPowerSupplyControlStrings.LocalizedStringFirst;
            lblInformation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlpDynamicItems
            // 
            tlpDynamicItems.ColumnCount = 3;
            tlpDynamicItems.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpDynamicItems.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpDynamicItems.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDynamicItems.Dock = DockStyle.Fill;
            tlpDynamicItems.Name = "tlpDynamicItems";
            tlpDynamicItems.TabIndex = 2;
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 1;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.Controls.Add(chkEnabled, 0, 0);
            tlpMain.Controls.Add(lblInformation, 0, 1);
            tlpMain.Controls.Add(tlpDynamicItems, 0, 2);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 3;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // ZentevikSrPowerSupplyControl
            // 
            BackColor = Color.FromArgb(255, 255, 255);
            Controls.Add(tlpMain);
            Name = "ZentevikSrPowerSupplyControl";
            Size = new Size(500, 200);
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
