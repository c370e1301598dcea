/*
 * Shows a read-only summary of the NTC-on-LEDset settings held by an NtcOnLedSetViewModel. The
 * constructor builds a grid of caption and value labels, titles the group box from the view model,
 * then fills the value labels through InitValues. The enabled flag appears as Yes or No, and the
 * other values appear as text with an ohm or percent unit.
 */
using FeatureGenerics.Helpers;
using FeatureGenerics.ViewModel;
using FeatureFenraraIndoor.NtcOnLedSet;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    internal class NtcOnLedSetSummary : SummaryBase
    {
        #region Data Members

        private readonly NtcOnLedSetViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblStartDim;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblStartDimValue;
        private ZentevikLabel lblStopDim;
        private ZentevikLabel lblDimLevel;
        private ZentevikLabel lblStopDimValue;
        private ZentevikLabel lblDimLevelValue;
        private TableLayoutPanel tlpNtcOnLedSet;
        private ZentevikGroupBox grpNtcOnLedSet;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NtcOnLedSetSummary"/> class.
        /// </summary>
        public NtcOnLedSetSummary(NtcOnLedSetViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            // This overrides the designer caption set in InitializeComponent, so it must run after
            // that call.
            grpNtcOnLedSet.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabledValue.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;
            // Each value is the property's Value, then a space, then the unit string. For example,
            // a ResistanceStartDim of 1000 shows as 1000 followed by the Ohm text.
            lblStartDimValue.Text = $"{_viewModel.ResistanceStartDim.Value} {SummaryStrings.Ohm}";
            lblStopDimValue.Text = $"{_viewModel.ResistanceStopDim.Value} {SummaryStrings.Ohm}";
            lblDimLevelValue.Text = $"{_viewModel.DimLevel.Value} {SummaryStrings.Percent}";
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblEnabled = new LordeMex.ZentevikLabel();
            lblStartDim = new LordeMex.ZentevikLabel();
            lblEnabledValue = new LordeMex.ZentevikLabel();
            lblStartDimValue = new LordeMex.ZentevikLabel();
            lblStopDim = new LordeMex.ZentevikLabel();
            lblDimLevel = new LordeMex.ZentevikLabel();
            lblStopDimValue = new LordeMex.ZentevikLabel();
            lblDimLevelValue = new LordeMex.ZentevikLabel();
            tlpNtcOnLedSet = new System.Windows.Forms.TableLayoutPanel();
            grpNtcOnLedSet = new LordeMex.ZentevikGroupBox();
            tlpNtcOnLedSet.SuspendLayout();
            grpNtcOnLedSet.SuspendLayout();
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
            // lblStartDim
            // 
            lblStartDim.AutoSize = true;
            lblStartDim.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStartDim.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStartDim.Font = new System.Drawing.Font("Verdana", 8F);
            lblStartDim.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStartDim.Location = new System.Drawing.Point(3, 28);
            lblStartDim.Name = "lblStartDim";
            lblStartDim.Size = new System.Drawing.Size(94, 20);
            lblStartDim.TabIndex = 1;
            lblStartDim.Text = "Start dim:";
            lblStartDim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            lblEnabledValue.TabIndex = 6;
            lblEnabledValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStartDimValue
            // 
            lblStartDimValue.AutoSize = true;
            lblStartDimValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStartDimValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStartDimValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblStartDimValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStartDimValue.Location = new System.Drawing.Point(103, 28);
            lblStartDimValue.Name = "lblStartDimValue";
            lblStartDimValue.Size = new System.Drawing.Size(146, 20);
            lblStartDimValue.TabIndex = 7;
            lblStartDimValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStopDim
            // 
            lblStopDim.AutoSize = true;
            lblStopDim.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStopDim.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStopDim.Font = new System.Drawing.Font("Verdana", 8F);
            lblStopDim.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStopDim.Location = new System.Drawing.Point(3, 48);
            lblStopDim.Name = "lblStopDim";
            lblStopDim.Size = new System.Drawing.Size(94, 20);
            lblStopDim.TabIndex = 15;
            lblStopDim.Text = "Stop dim:";
            lblStopDim.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDimLevel
            // 
            lblDimLevel.AutoSize = true;
            lblDimLevel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDimLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDimLevel.Location = new System.Drawing.Point(3, 68);
            lblDimLevel.Name = "lblDimLevel";
            lblDimLevel.Size = new System.Drawing.Size(94, 20);
            lblDimLevel.TabIndex = 16;
            lblDimLevel.Text = "Dim level:";
            lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStopDimValue
            // 
            lblStopDimValue.AutoSize = true;
            lblStopDimValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblStopDimValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblStopDimValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblStopDimValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblStopDimValue.Location = new System.Drawing.Point(103, 48);
            lblStopDimValue.Name = "lblStopDimValue";
            lblStopDimValue.Size = new System.Drawing.Size(146, 20);
            lblStopDimValue.TabIndex = 19;
            lblStopDimValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDimLevelValue
            // 
            lblDimLevelValue.AutoSize = true;
            lblDimLevelValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDimLevelValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDimLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblDimLevelValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDimLevelValue.Location = new System.Drawing.Point(103, 68);
            lblDimLevelValue.Name = "lblDimLevelValue";
            lblDimLevelValue.Size = new System.Drawing.Size(146, 20);
            lblDimLevelValue.TabIndex = 20;
            lblDimLevelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpNtcOnLedSet
            // 
            tlpNtcOnLedSet.ColumnCount = 2;
            tlpNtcOnLedSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tlpNtcOnLedSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpNtcOnLedSet.Controls.Add(lblEnabled, 0, 1);
            tlpNtcOnLedSet.Controls.Add(lblStartDim, 0, 2);
            tlpNtcOnLedSet.Controls.Add(lblEnabledValue, 1, 1);
            tlpNtcOnLedSet.Controls.Add(lblStartDimValue, 1, 2);
            tlpNtcOnLedSet.Controls.Add(lblStopDim, 0, 3);
            tlpNtcOnLedSet.Controls.Add(lblDimLevel, 0, 4);
            tlpNtcOnLedSet.Controls.Add(lblStopDimValue, 1, 3);
            tlpNtcOnLedSet.Controls.Add(lblDimLevelValue, 1, 4);
            tlpNtcOnLedSet.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpNtcOnLedSet.Location = new System.Drawing.Point(3, 16);
            tlpNtcOnLedSet.Name = "tlpNtcOnLedSet";
            tlpNtcOnLedSet.RowCount = 6;
            tlpNtcOnLedSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpNtcOnLedSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpNtcOnLedSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpNtcOnLedSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpNtcOnLedSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpNtcOnLedSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpNtcOnLedSet.Size = new System.Drawing.Size(252, 92);
            tlpNtcOnLedSet.TabIndex = 0;
            // 
            // grpNtcOnLedSet
            // 
            grpNtcOnLedSet.Controls.Add(tlpNtcOnLedSet);
            grpNtcOnLedSet.Dock = System.Windows.Forms.DockStyle.Fill;
            grpNtcOnLedSet.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpNtcOnLedSet.Location = new System.Drawing.Point(0, 0);
            grpNtcOnLedSet.Name = "grpNtcOnLedSet";
            grpNtcOnLedSet.Size = new System.Drawing.Size(258, 111);
            grpNtcOnLedSet.TabIndex = 2;
            grpNtcOnLedSet.TabStop = false;
            grpNtcOnLedSet.Text = "NTC on LEDset";
            grpNtcOnLedSet.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // NtcOnLedSetSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpNtcOnLedSet);
            Name = "NtcOnLedSetSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpNtcOnLedSet.ResumeLayout(false);
            tlpNtcOnLedSet.PerformLayout();
            grpNtcOnLedSet.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
