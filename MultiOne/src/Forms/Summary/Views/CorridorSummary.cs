using FeatureCorridor;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the corridor mode settings; fade delay and prolong time are shown
    /// in seconds, the view model's steps times its multiply factors.
    /// </summary>
    internal class CorridorSummary : SummaryBase
    {
        #region Data Members

        private readonly CorridorViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblNormalLevel;
        private ZentevikLabel lblNormalLevelValue;
        private ZentevikLabel lblBackGroundLevel;
        private ZentevikLabel lblBackGroundLevelValue;
        private ZentevikLabel lblFadeTime;
        private ZentevikLabel lblFadeTimeValue;
        private ZentevikLabel lblFadeDelayTime;
        private ZentevikLabel lblFadeDelayTimeValue;
        private ZentevikLabel lblProlongTime;
        private ZentevikLabel lblProlongTimeValue;
        private ZentevikLabel lblActivationTime;
        private ZentevikLabel lblActivationTimeValue;
        private TableLayoutPanel tlpCorridor;
        private ZentevikGroupBox grpCorridor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CorridorSummary"/> class.
        /// </summary>
        public CorridorSummary(CorridorViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCorridor.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblNormalLevelValue.Text = $"{_viewModel.NormalLevel.Value}";
            lblBackGroundLevelValue.Text = $"{_viewModel.BackGroundLevel.Value}";
            lblFadeTimeValue.Text = $"{_viewModel.FadeTime.Value}";
            lblFadeDelayTimeValue.Text = _viewModel.HasFadeDelayTime
                ? $"{_viewModel.FadeDelayTime.Value * _viewModel.DelayTimeMultiplyFactor} {SummaryStrings.Seconds}"
                : SummaryStrings.NotApplicable;
            lblProlongTimeValue.Text = _viewModel.ProlongTimeInfinite
                ? SummaryStrings.Infinite
                : $"{_viewModel.ProlongTime.Value * _viewModel.ProlongTimeMultiplyFactor} {SummaryStrings.Seconds}";
            lblActivationTimeValue.Text = $"{_viewModel.ActivationTime.Value} {SummaryStrings.Seconds}";
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblNormalLevel = new LordeMex.ZentevikLabel();
            lblNormalLevelValue = new LordeMex.ZentevikLabel();
            lblBackGroundLevel = new LordeMex.ZentevikLabel();
            lblBackGroundLevelValue = new LordeMex.ZentevikLabel();
            lblFadeTime = new LordeMex.ZentevikLabel();
            lblFadeTimeValue = new LordeMex.ZentevikLabel();
            lblFadeDelayTime = new LordeMex.ZentevikLabel();
            lblFadeDelayTimeValue = new LordeMex.ZentevikLabel();
            lblProlongTime = new LordeMex.ZentevikLabel();
            lblProlongTimeValue = new LordeMex.ZentevikLabel();
            lblActivationTime = new LordeMex.ZentevikLabel();
            lblActivationTimeValue = new LordeMex.ZentevikLabel();
            tlpCorridor = new System.Windows.Forms.TableLayoutPanel();
            grpCorridor = new LordeMex.ZentevikGroupBox();
            tlpCorridor.SuspendLayout();
            grpCorridor.SuspendLayout();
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
            lblEnabled.Size = new System.Drawing.Size(114, 20);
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
            lblEnabledValue.Location = new System.Drawing.Point(123, 8);
            lblEnabledValue.Name = "lblEnabledValue";
            lblEnabledValue.Size = new System.Drawing.Size(146, 20);
            lblEnabledValue.TabIndex = 1;
            lblEnabledValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNormalLevel
            // 
            lblNormalLevel.AutoSize = true;
            lblNormalLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblNormalLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblNormalLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblNormalLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblNormalLevel.Location = new System.Drawing.Point(3, 28);
            lblNormalLevel.Name = "lblNormalLevel";
            lblNormalLevel.Size = new System.Drawing.Size(114, 20);
            lblNormalLevel.TabIndex = 2;
            lblNormalLevel.Text = "Normal level:";
            lblNormalLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNormalLevelValue
            // 
            lblNormalLevelValue.AutoSize = true;
            lblNormalLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblNormalLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblNormalLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblNormalLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblNormalLevelValue.Location = new System.Drawing.Point(123, 28);
            lblNormalLevelValue.Name = "lblNormalLevelValue";
            lblNormalLevelValue.Size = new System.Drawing.Size(146, 20);
            lblNormalLevelValue.TabIndex = 3;
            lblNormalLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBackGroundLevel
            // 
            lblBackGroundLevel.AutoSize = true;
            lblBackGroundLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblBackGroundLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblBackGroundLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblBackGroundLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblBackGroundLevel.Location = new System.Drawing.Point(3, 48);
            lblBackGroundLevel.Name = "lblBackGroundLevel";
            lblBackGroundLevel.Size = new System.Drawing.Size(114, 20);
            lblBackGroundLevel.TabIndex = 4;
            lblBackGroundLevel.Text = "Background level:";
            lblBackGroundLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBackGroundLevelValue
            // 
            lblBackGroundLevelValue.AutoSize = true;
            lblBackGroundLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblBackGroundLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblBackGroundLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblBackGroundLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblBackGroundLevelValue.Location = new System.Drawing.Point(123, 48);
            lblBackGroundLevelValue.Name = "lblBackGroundLevelValue";
            lblBackGroundLevelValue.Size = new System.Drawing.Size(146, 20);
            lblBackGroundLevelValue.TabIndex = 5;
            lblBackGroundLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFadeTime
            // 
            lblFadeTime.AutoSize = true;
            lblFadeTime.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblFadeTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFadeTime.Font = new System.Drawing.Font("Verdana", 8F);
            lblFadeTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblFadeTime.Location = new System.Drawing.Point(3, 68);
            lblFadeTime.Name = "lblFadeTime";
            lblFadeTime.Size = new System.Drawing.Size(114, 20);
            lblFadeTime.TabIndex = 6;
            lblFadeTime.Text = "Fade time:";
            lblFadeTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFadeTimeValue
            // 
            lblFadeTimeValue.AutoSize = true;
            lblFadeTimeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblFadeTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFadeTimeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblFadeTimeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblFadeTimeValue.Location = new System.Drawing.Point(123, 68);
            lblFadeTimeValue.Name = "lblFadeTimeValue";
            lblFadeTimeValue.Size = new System.Drawing.Size(146, 20);
            lblFadeTimeValue.TabIndex = 7;
            lblFadeTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFadeDelayTime
            // 
            lblFadeDelayTime.AutoSize = true;
            lblFadeDelayTime.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblFadeDelayTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFadeDelayTime.Font = new System.Drawing.Font("Verdana", 8F);
            lblFadeDelayTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblFadeDelayTime.Location = new System.Drawing.Point(3, 88);
            lblFadeDelayTime.Name = "lblFadeDelayTime";
            lblFadeDelayTime.Size = new System.Drawing.Size(114, 20);
            lblFadeDelayTime.TabIndex = 8;
            lblFadeDelayTime.Text = "Fade delay time:";
            lblFadeDelayTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFadeDelayTimeValue
            // 
            lblFadeDelayTimeValue.AutoSize = true;
            lblFadeDelayTimeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblFadeDelayTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblFadeDelayTimeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblFadeDelayTimeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblFadeDelayTimeValue.Location = new System.Drawing.Point(123, 88);
            lblFadeDelayTimeValue.Name = "lblFadeDelayTimeValue";
            lblFadeDelayTimeValue.Size = new System.Drawing.Size(146, 20);
            lblFadeDelayTimeValue.TabIndex = 9;
            lblFadeDelayTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProlongTime
            // 
            lblProlongTime.AutoSize = true;
            lblProlongTime.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblProlongTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblProlongTime.Font = new System.Drawing.Font("Verdana", 8F);
            lblProlongTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblProlongTime.Location = new System.Drawing.Point(3, 108);
            lblProlongTime.Name = "lblProlongTime";
            lblProlongTime.Size = new System.Drawing.Size(114, 20);
            lblProlongTime.TabIndex = 10;
            lblProlongTime.Text = "Prolong time:";
            lblProlongTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProlongTimeValue
            // 
            lblProlongTimeValue.AutoSize = true;
            lblProlongTimeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblProlongTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblProlongTimeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblProlongTimeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblProlongTimeValue.Location = new System.Drawing.Point(123, 108);
            lblProlongTimeValue.Name = "lblProlongTimeValue";
            lblProlongTimeValue.Size = new System.Drawing.Size(146, 20);
            lblProlongTimeValue.TabIndex = 11;
            lblProlongTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblActivationTime
            // 
            lblActivationTime.AutoSize = true;
            lblActivationTime.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblActivationTime.Dock = System.Windows.Forms.DockStyle.Fill;
            lblActivationTime.Font = new System.Drawing.Font("Verdana", 8F);
            lblActivationTime.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblActivationTime.Location = new System.Drawing.Point(3, 128);
            lblActivationTime.Name = "lblActivationTime";
            lblActivationTime.Size = new System.Drawing.Size(114, 20);
            lblActivationTime.TabIndex = 12;
            lblActivationTime.Text = "Activation time:";
            lblActivationTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblActivationTimeValue
            // 
            lblActivationTimeValue.AutoSize = true;
            lblActivationTimeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblActivationTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblActivationTimeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblActivationTimeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblActivationTimeValue.Location = new System.Drawing.Point(123, 128);
            lblActivationTimeValue.Name = "lblActivationTimeValue";
            lblActivationTimeValue.Size = new System.Drawing.Size(146, 20);
            lblActivationTimeValue.TabIndex = 13;
            lblActivationTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpCorridor
            // 
            tlpCorridor.ColumnCount = 2;
            tlpCorridor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            tlpCorridor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpCorridor.Controls.Add(lblEnabled, 0, 1);
            tlpCorridor.Controls.Add(lblEnabledValue, 1, 1);
            tlpCorridor.Controls.Add(lblNormalLevel, 0, 2);
            tlpCorridor.Controls.Add(lblNormalLevelValue, 1, 2);
            tlpCorridor.Controls.Add(lblBackGroundLevel, 0, 3);
            tlpCorridor.Controls.Add(lblBackGroundLevelValue, 1, 3);
            tlpCorridor.Controls.Add(lblFadeTime, 0, 4);
            tlpCorridor.Controls.Add(lblFadeTimeValue, 1, 4);
            tlpCorridor.Controls.Add(lblFadeDelayTime, 0, 5);
            tlpCorridor.Controls.Add(lblFadeDelayTimeValue, 1, 5);
            tlpCorridor.Controls.Add(lblProlongTime, 0, 6);
            tlpCorridor.Controls.Add(lblProlongTimeValue, 1, 6);
            tlpCorridor.Controls.Add(lblActivationTime, 0, 7);
            tlpCorridor.Controls.Add(lblActivationTimeValue, 1, 7);
            tlpCorridor.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpCorridor.Location = new System.Drawing.Point(3, 16);
            tlpCorridor.Name = "tlpCorridor";
            tlpCorridor.RowCount = 9;
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpCorridor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpCorridor.Size = new System.Drawing.Size(272, 152);
            tlpCorridor.TabIndex = 0;
            // 
            // grpCorridor
            // 
            grpCorridor.Controls.Add(tlpCorridor);
            grpCorridor.Dock = System.Windows.Forms.DockStyle.Fill;
            grpCorridor.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCorridor.Location = new System.Drawing.Point(0, 0);
            grpCorridor.Name = "grpCorridor";
            grpCorridor.Size = new System.Drawing.Size(278, 171);
            grpCorridor.TabIndex = 14;
            grpCorridor.TabStop = false;
            grpCorridor.Text = "Corridor mode";
            grpCorridor.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // CorridorSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpCorridor);
            Name = "CorridorSummary";
            Size = new System.Drawing.Size(278, 171);
            tlpCorridor.ResumeLayout(false);
            tlpCorridor.PerformLayout();
            grpCorridor.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
