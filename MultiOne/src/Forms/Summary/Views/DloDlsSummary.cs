using FeatureDloDls;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the DLO/DLS override and switching settings.
    /// </summary>
    internal class DloDlsSummary : SummaryBase
    {
        #region Data Members

        private readonly DloDlsViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblOverride;
        private ZentevikLabel lblOverrideValue;
        private ZentevikLabel lblSwitching;
        private ZentevikLabel lblSwitchingValue;
        private TableLayoutPanel tlpDloDls;
        private ZentevikGroupBox grpDloDls;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DloDlsSummary"/> class.
        /// </summary>
        public DloDlsSummary(DloDlsViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDloDls.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblOverrideValue.Text = _viewModel.Override.Value
                ? SummaryStrings.Enabled
                : SummaryStrings.Disabled;
            lblSwitchingValue.Text = _viewModel.Switching.Value
                ? SummaryStrings.Enabled
                : SummaryStrings.Disabled;
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblOverride = new LordeMex.ZentevikLabel();
            lblOverrideValue = new LordeMex.ZentevikLabel();
            lblSwitching = new LordeMex.ZentevikLabel();
            lblSwitchingValue = new LordeMex.ZentevikLabel();
            tlpDloDls = new System.Windows.Forms.TableLayoutPanel();
            grpDloDls = new LordeMex.ZentevikGroupBox();
            tlpDloDls.SuspendLayout();
            grpDloDls.SuspendLayout();
            SuspendLayout();
            // 
            // lblEnabled
            // 
            lblEnabled.AutoSize = true;
            lblEnabled.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            lblEnabled.Font = new System.Drawing.Font("Verdana", 8F);
            lblEnabled.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblEnabled.Location = new System.Drawing.Point(3, 8);
            lblEnabled.Name = "lblEnabled";
            lblEnabled.Size = new System.Drawing.Size(94, 20);
            lblEnabled.TabIndex = 0;
            lblEnabled.Text = "Enabled:";
            lblEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEnabledValue
            // 
            lblEnabledValue.AutoSize = true;
            lblEnabledValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblEnabledValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblEnabledValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblEnabledValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblEnabledValue.Location = new System.Drawing.Point(103, 8);
            lblEnabledValue.Name = "lblEnabledValue";
            lblEnabledValue.Size = new System.Drawing.Size(146, 20);
            lblEnabledValue.TabIndex = 1;
            lblEnabledValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOverride
            // 
            lblOverride.AutoSize = true;
            lblOverride.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblOverride.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOverride.Font = new System.Drawing.Font("Verdana", 8F);
            lblOverride.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblOverride.Location = new System.Drawing.Point(3, 28);
            lblOverride.Name = "lblOverride";
            lblOverride.Size = new System.Drawing.Size(94, 20);
            lblOverride.TabIndex = 2;
            lblOverride.Text = "Override:";
            lblOverride.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOverrideValue
            // 
            lblOverrideValue.AutoSize = true;
            lblOverrideValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblOverrideValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblOverrideValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblOverrideValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblOverrideValue.Location = new System.Drawing.Point(103, 28);
            lblOverrideValue.Name = "lblOverrideValue";
            lblOverrideValue.Size = new System.Drawing.Size(146, 20);
            lblOverrideValue.TabIndex = 3;
            lblOverrideValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSwitching
            // 
            lblSwitching.AutoSize = true;
            lblSwitching.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblSwitching.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSwitching.Font = new System.Drawing.Font("Verdana", 8F);
            lblSwitching.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblSwitching.Location = new System.Drawing.Point(3, 48);
            lblSwitching.Name = "lblSwitching";
            lblSwitching.Size = new System.Drawing.Size(94, 20);
            lblSwitching.TabIndex = 4;
            lblSwitching.Text = "Switching:";
            lblSwitching.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSwitchingValue
            // 
            lblSwitchingValue.AutoSize = true;
            lblSwitchingValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblSwitchingValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSwitchingValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblSwitchingValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblSwitchingValue.Location = new System.Drawing.Point(103, 48);
            lblSwitchingValue.Name = "lblSwitchingValue";
            lblSwitchingValue.Size = new System.Drawing.Size(146, 20);
            lblSwitchingValue.TabIndex = 5;
            lblSwitchingValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpDloDls
            // 
            tlpDloDls.ColumnCount = 2;
            tlpDloDls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tlpDloDls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDloDls.Controls.Add(lblEnabled, 0, 1);
            tlpDloDls.Controls.Add(lblEnabledValue, 1, 1);
            tlpDloDls.Controls.Add(lblOverride, 0, 2);
            tlpDloDls.Controls.Add(lblOverrideValue, 1, 2);
            tlpDloDls.Controls.Add(lblSwitching, 0, 3);
            tlpDloDls.Controls.Add(lblSwitchingValue, 1, 3);
            tlpDloDls.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDloDls.Location = new System.Drawing.Point(3, 16);
            tlpDloDls.Name = "tlpDloDls";
            tlpDloDls.RowCount = 5;
            tlpDloDls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpDloDls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDloDls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDloDls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDloDls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDloDls.Size = new System.Drawing.Size(252, 72);
            tlpDloDls.TabIndex = 0;
            // 
            // grpDloDls
            // 
            grpDloDls.Controls.Add(tlpDloDls);
            grpDloDls.Dock = System.Windows.Forms.DockStyle.Fill;
            grpDloDls.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDloDls.Location = new System.Drawing.Point(0, 0);
            grpDloDls.Name = "grpDloDls";
            grpDloDls.Size = new System.Drawing.Size(258, 91);
            grpDloDls.TabIndex = 6;
            grpDloDls.TabStop = false;
            grpDloDls.Text = "DLO/DLS";
            grpDloDls.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // DloDlsSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpDloDls);
            Name = "DloDlsSummary";
            Size = new System.Drawing.Size(258, 91);
            tlpDloDls.ResumeLayout(false);
            tlpDloDls.PerformLayout();
            grpDloDls.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
