using FeatureLanralin;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the Lanralin feature: the enabled state (or the external Rset state,
    /// per enabling mode) and the current. Values are read once, when InitValues runs.
    /// </summary>
    internal class LanralinSummary : SummaryBase
    {
        #region Data Members

        private readonly LanralinViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblValue;
        private ZentevikLabel lblValueValue;
        private TableLayoutPanel tlpLanralin;
        private ZentevikGroupBox grpLanralin;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LanralinSummary"/> class.
        /// </summary>
        public LanralinSummary(LanralinViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpLanralin.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// In ExternalRSet mode the first row tells whether the external Rset is in use, which is
        /// the inverse of the feature being enabled, as on the Lanralin screen.
        /// </summary>
        protected sealed override void InitValues()
        {
            bool externalRSet = _viewModel.EnablingMode == LanralinViewModelData.LanralinEnablingMode.ExternalRSet;
            if (externalRSet)
            {
                lblEnabled.Text = SummaryStrings.ExternalRSet;
            }
            lblEnabledValue.Text = _viewModel.FeatureEnabled != externalRSet
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            lblValueValue.Text = $"{_viewModel.LanralinValue.Value} {SummaryStrings.MilliAmpere}";
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblValue = new LordeMex.ZentevikLabel();
            lblValueValue = new LordeMex.ZentevikLabel();
            tlpLanralin = new System.Windows.Forms.TableLayoutPanel();
            grpLanralin = new LordeMex.ZentevikGroupBox();
            tlpLanralin.SuspendLayout();
            grpLanralin.SuspendLayout();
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
            // lblValue
            // 
            lblValue.AutoSize = true;
            lblValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblValue.Location = new System.Drawing.Point(3, 28);
            lblValue.Name = "lblValue";
            lblValue.Size = new System.Drawing.Size(94, 20);
            lblValue.TabIndex = 2;
            lblValue.Text = "Current:";
            lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblValueValue
            // 
            lblValueValue.AutoSize = true;
            lblValueValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblValueValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblValueValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblValueValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblValueValue.Location = new System.Drawing.Point(103, 28);
            lblValueValue.Name = "lblValueValue";
            lblValueValue.Size = new System.Drawing.Size(146, 20);
            lblValueValue.TabIndex = 3;
            lblValueValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpLanralin
            // 
            tlpLanralin.ColumnCount = 2;
            tlpLanralin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tlpLanralin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpLanralin.Controls.Add(lblEnabled, 0, 1);
            tlpLanralin.Controls.Add(lblEnabledValue, 1, 1);
            tlpLanralin.Controls.Add(lblValue, 0, 2);
            tlpLanralin.Controls.Add(lblValueValue, 1, 2);
            tlpLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpLanralin.Location = new System.Drawing.Point(3, 16);
            tlpLanralin.Name = "tlpLanralin";
            tlpLanralin.RowCount = 4;
            tlpLanralin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpLanralin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpLanralin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpLanralin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpLanralin.Size = new System.Drawing.Size(252, 52);
            tlpLanralin.TabIndex = 0;
            // 
            // grpLanralin
            // 
            grpLanralin.Controls.Add(tlpLanralin);
            grpLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            grpLanralin.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpLanralin.Location = new System.Drawing.Point(0, 0);
            grpLanralin.Name = "grpLanralin";
            grpLanralin.Size = new System.Drawing.Size(258, 71);
            grpLanralin.TabIndex = 2;
            grpLanralin.TabStop = false;
            grpLanralin.Text = "Lanralin";
            grpLanralin.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // LanralinSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpLanralin);
            Name = "LanralinSummary";
            Size = new System.Drawing.Size(258, 71);
            tlpLanralin.ResumeLayout(false);
            tlpLanralin.PerformLayout();
            grpLanralin.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
