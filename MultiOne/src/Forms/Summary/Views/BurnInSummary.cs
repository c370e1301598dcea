using FeatureBurnIn;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the burn-in settings; values are read once, when InitValues runs.
    /// </summary>
    internal class BurnInSummary : SummaryBase
    {
        #region Data Members

        private readonly BurnInViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblDefaultLevel;
        private ZentevikLabel lblDefaultLevelValue;
        private ZentevikLabel lblLevel;
        private ZentevikLabel lblLevelValue;
        private ZentevikLabel lblDefaultTime;
        private ZentevikLabel lblDefaultTimeValue;
        private ZentevikLabel lblTime;
        private ZentevikLabel lblTimeValue;
        private TableLayoutPanel tlpBurnIn;
        private ZentevikGroupBox grpBurnIn;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BurnInSummary"/> class.
        /// </summary>
        public BurnInSummary(BurnInViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpBurnIn.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblDefaultLevelValue.Text = _viewModel.DefaultLevel.Value
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            // Level and time are shown with the units their parameters carry.
            lblLevelValue.Text = $"{_viewModel.BurnInLevel.Value} {_viewModel.BurnInLevel.Unit}";
            lblDefaultTimeValue.Text = _viewModel.DefaultTime.Value
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblTimeValue.Text = $"{_viewModel.BurnInTime.Value} {_viewModel.BurnInTime.Unit}";
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblDefaultLevel = new LordeMex.ZentevikLabel();
            lblDefaultLevelValue = new LordeMex.ZentevikLabel();
            lblLevel = new LordeMex.ZentevikLabel();
            lblLevelValue = new LordeMex.ZentevikLabel();
            lblDefaultTime = new LordeMex.ZentevikLabel();
            lblDefaultTimeValue = new LordeMex.ZentevikLabel();
            lblTime = new LordeMex.ZentevikLabel();
            lblTimeValue = new LordeMex.ZentevikLabel();
            tlpBurnIn = new System.Windows.Forms.TableLayoutPanel();
            grpBurnIn = new LordeMex.ZentevikGroupBox();
            tlpBurnIn.SuspendLayout();
            grpBurnIn.SuspendLayout();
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
            lblEnabled.Size = new System.Drawing.Size(104, 20);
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
            lblEnabledValue.Location = new System.Drawing.Point(113, 8);
            lblEnabledValue.Name = "lblEnabledValue";
            lblEnabledValue.Size = new System.Drawing.Size(146, 20);
            lblEnabledValue.TabIndex = 1;
            lblEnabledValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDefaultLevel
            // 
            lblDefaultLevel.AutoSize = true;
            lblDefaultLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDefaultLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDefaultLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblDefaultLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDefaultLevel.Location = new System.Drawing.Point(3, 28);
            lblDefaultLevel.Name = "lblDefaultLevel";
            lblDefaultLevel.Size = new System.Drawing.Size(104, 20);
            lblDefaultLevel.TabIndex = 2;
            lblDefaultLevel.Text = "Default level:";
            lblDefaultLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDefaultLevelValue
            // 
            lblDefaultLevelValue.AutoSize = true;
            lblDefaultLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDefaultLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDefaultLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblDefaultLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDefaultLevelValue.Location = new System.Drawing.Point(113, 28);
            lblDefaultLevelValue.Name = "lblDefaultLevelValue";
            lblDefaultLevelValue.Size = new System.Drawing.Size(146, 20);
            lblDefaultLevelValue.TabIndex = 3;
            lblDefaultLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLevel
            // 
            lblLevel.AutoSize = true;
            lblLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblLevel.Location = new System.Drawing.Point(3, 48);
            lblLevel.Name = "lblLevel";
            lblLevel.Size = new System.Drawing.Size(104, 20);
            lblLevel.TabIndex = 4;
            lblLevel.Text = "Level:";
            lblLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLevelValue
            // 
            lblLevelValue.AutoSize = true;
            lblLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblLevelValue.Location = new System.Drawing.Point(113, 48);
            lblLevelValue.Name = "lblLevelValue";
            lblLevelValue.Size = new System.Drawing.Size(146, 20);
            lblLevelValue.TabIndex = 5;
            lblLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDefaultTime
            // 
            lblDefaultTime.AutoSize = true;
            lblDefaultTime.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDefaultTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDefaultTime.Font = new System.Drawing.Font("Verdana", 8F);
            lblDefaultTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDefaultTime.Location = new System.Drawing.Point(3, 68);
            lblDefaultTime.Name = "lblDefaultTime";
            lblDefaultTime.Size = new System.Drawing.Size(104, 20);
            lblDefaultTime.TabIndex = 6;
            lblDefaultTime.Text = "Default time:";
            lblDefaultTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDefaultTimeValue
            // 
            lblDefaultTimeValue.AutoSize = true;
            lblDefaultTimeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDefaultTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDefaultTimeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblDefaultTimeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDefaultTimeValue.Location = new System.Drawing.Point(113, 68);
            lblDefaultTimeValue.Name = "lblDefaultTimeValue";
            lblDefaultTimeValue.Size = new System.Drawing.Size(146, 20);
            lblDefaultTimeValue.TabIndex = 7;
            lblDefaultTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTime
            // 
            lblTime.AutoSize = true;
            lblTime.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTime.Font = new System.Drawing.Font("Verdana", 8F);
            lblTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblTime.Location = new System.Drawing.Point(3, 88);
            lblTime.Name = "lblTime";
            lblTime.Size = new System.Drawing.Size(104, 20);
            lblTime.TabIndex = 8;
            lblTime.Text = "Time:";
            lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeValue
            // 
            lblTimeValue.AutoSize = true;
            lblTimeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTimeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblTimeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblTimeValue.Location = new System.Drawing.Point(113, 88);
            lblTimeValue.Name = "lblTimeValue";
            lblTimeValue.Size = new System.Drawing.Size(146, 20);
            lblTimeValue.TabIndex = 9;
            lblTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpBurnIn
            // 
            tlpBurnIn.ColumnCount = 2;
            tlpBurnIn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tlpBurnIn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBurnIn.Controls.Add(lblEnabled, 0, 1);
            tlpBurnIn.Controls.Add(lblEnabledValue, 1, 1);
            tlpBurnIn.Controls.Add(lblDefaultLevel, 0, 2);
            tlpBurnIn.Controls.Add(lblDefaultLevelValue, 1, 2);
            tlpBurnIn.Controls.Add(lblLevel, 0, 3);
            tlpBurnIn.Controls.Add(lblLevelValue, 1, 3);
            tlpBurnIn.Controls.Add(lblDefaultTime, 0, 4);
            tlpBurnIn.Controls.Add(lblDefaultTimeValue, 1, 4);
            tlpBurnIn.Controls.Add(lblTime, 0, 5);
            tlpBurnIn.Controls.Add(lblTimeValue, 1, 5);
            tlpBurnIn.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpBurnIn.Location = new System.Drawing.Point(3, 16);
            tlpBurnIn.Name = "tlpBurnIn";
            tlpBurnIn.RowCount = 7;
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpBurnIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBurnIn.Size = new System.Drawing.Size(262, 112);
            tlpBurnIn.TabIndex = 0;
            // 
            // grpBurnIn
            // 
            grpBurnIn.Controls.Add(tlpBurnIn);
            grpBurnIn.Dock = System.Windows.Forms.DockStyle.Fill;
            grpBurnIn.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpBurnIn.Location = new System.Drawing.Point(0, 0);
            grpBurnIn.Name = "grpBurnIn";
            grpBurnIn.Size = new System.Drawing.Size(268, 131);
            grpBurnIn.TabIndex = 10;
            grpBurnIn.TabStop = false;
            grpBurnIn.Text = "Burn-in";
            grpBurnIn.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // BurnInSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpBurnIn);
            Name = "BurnInSummary";
            Size = new System.Drawing.Size(268, 131);
            tlpBurnIn.ResumeLayout(false);
            tlpBurnIn.PerformLayout();
            grpBurnIn.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
