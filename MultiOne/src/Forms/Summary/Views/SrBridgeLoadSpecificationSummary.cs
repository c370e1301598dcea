/*
 * Shows a row-layout summary of an SrBridgeLoadSpecificationViewModel: the enabled flag as Yes or
 * No, the power limit in watts and the minimum dim level in percent. The constructor builds the
 * labels, titles the group box from the view model and subscribes to FeatureEnabledChanged.
 * DisposeControls removes that subscription again. InitValues fills the label texts and then shows
 * or hides rows through UpdateVisibility.
 */
using FeatureGenerics.Helpers;
using FeatureGenerics.ViewModel;
using FeatureSrBridgeLoadSpecification;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    internal class SrBridgeLoadSpecificationSummary : SummaryBase
    {
        #region Data Members

        private readonly SrBridgeLoadSpecificationViewModel _viewModel;

        private ZentevikGroupBox groupBoxSrBridgeLoadSpec;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblPowerLimit;
        private Label lblMinimumLampDetectionDimLevel;
        private Label lblMinimumLampDetectionDimLevelValue;
        private Label lblPowerLimitValue;
        private Label valueLabel;
        private ZentevikLabel enabledLabel;

        #endregion

        #region Constructor

        public SrBridgeLoadSpecificationSummary(SrBridgeLoadSpecificationViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            _viewModel = viewModel;

            groupBoxSrBridgeLoadSpec.Text = _viewModel.ReadableName;

            if (_viewModel != null)
            {
                // This handler is added here and removed in DisposeControls, so the two must stay
                // paired, or the view model keeps this control reachable through the event.
                _viewModel.FeatureEnabledChanged += OnFeatureEnabledChanged;
            }
            InitValues();
        }

        #endregion

        #region Protected Methods     

        protected sealed override void InitValues()
        {
            valueLabel.Text = _viewModel.FeatureEnabled
                ? SummaryStrings.Yes
                : SummaryStrings.No;

            lblPowerLimitValue.Text = $"{_viewModel.PowerLimit.Value} {SummaryStrings.Watt}";
            lblMinimumLampDetectionDimLevelValue.Text = $"{_viewModel.MinimumLampDetectionDimLevel.Value} {SummaryStrings.Percent}";

            // This runs after the texts are set. Hidden labels keep their text and their cell, so
            // the table still reserves their fixed 20-pixel rows.
            UpdateVisibility();
        }

        protected override bool DisposeControls()
        {
            if (_viewModel != null)
            {
                _viewModel.FeatureEnabledChanged -= OnFeatureEnabledChanged;
            }            

            return true;
        }

        #endregion

        #region Private Methods

        private void UpdateVisibility()
        {
            // The Enabled row's visibility follows LFITEnabled, not FeatureEnabled. FeatureEnabled
            // only decides whether the row reads Yes or No.
            valueLabel.Visible = _viewModel.LFITEnabled;
            enabledLabel.Visible = _viewModel.LFITEnabled;

            lblMinimumLampDetectionDimLevel.Visible = _viewModel.MinimumLampDetectionDimLevelEnabled;
            lblMinimumLampDetectionDimLevelValue.Visible = _viewModel.MinimumLampDetectionDimLevelEnabled;
        }

        private void InitializeComponent()
        {
            groupBoxSrBridgeLoadSpec = new LordeMex.ZentevikGroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            lblMinimumLampDetectionDimLevelValue = new System.Windows.Forms.Label();
            lblPowerLimitValue = new System.Windows.Forms.Label();
            lblPowerLimit = new System.Windows.Forms.Label();
            lblMinimumLampDetectionDimLevel = new System.Windows.Forms.Label();
            enabledLabel = new LordeMex.ZentevikLabel();
            valueLabel = new System.Windows.Forms.Label();
            groupBoxSrBridgeLoadSpec.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxSrBridgeLoadSpec
            // 
            groupBoxSrBridgeLoadSpec.Controls.Add(tableLayoutPanel1);
            groupBoxSrBridgeLoadSpec.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBoxSrBridgeLoadSpec.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxSrBridgeLoadSpec.Location = new System.Drawing.Point(0, 0);
            groupBoxSrBridgeLoadSpec.Name = "groupBoxSrBridgeLoadSpec";
            groupBoxSrBridgeLoadSpec.Size = new System.Drawing.Size(380, 75);
            groupBoxSrBridgeLoadSpec.TabIndex = 0;
            groupBoxSrBridgeLoadSpec.TabStop = false;
            groupBoxSrBridgeLoadSpec.Text = "SRB LFIT";
            groupBoxSrBridgeLoadSpec.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lblMinimumLampDetectionDimLevelValue, 1, 2);
            tableLayoutPanel1.Controls.Add(lblPowerLimitValue, 1, 1);
            tableLayoutPanel1.Controls.Add(lblPowerLimit, 0, 1);
            tableLayoutPanel1.Controls.Add(lblMinimumLampDetectionDimLevel, 0, 2);
            tableLayoutPanel1.Controls.Add(enabledLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(valueLabel, 1, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(374, 56);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // lblMinimumLampDetectionDimLevelValue
            // 
            lblMinimumLampDetectionDimLevelValue.AutoSize = true;
            lblMinimumLampDetectionDimLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblMinimumLampDetectionDimLevelValue.Location = new System.Drawing.Point(173, 40);
            lblMinimumLampDetectionDimLevelValue.Name = "lblMinimumLampDetectionDimLevelValue";
            lblMinimumLampDetectionDimLevelValue.Size = new System.Drawing.Size(0, 13);
            lblMinimumLampDetectionDimLevelValue.TabIndex = 5;
            // 
            // lblPowerLimitValue
            // 
            lblPowerLimitValue.AutoSize = true;
            lblPowerLimitValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblPowerLimitValue.Location = new System.Drawing.Point(173, 20);
            lblPowerLimitValue.Name = "lblPowerLimitValue";
            lblPowerLimitValue.Size = new System.Drawing.Size(0, 13);
            lblPowerLimitValue.TabIndex = 3;
            // 
            // lblPowerLimit
            // 
            lblPowerLimit.AutoSize = true;
            lblPowerLimit.Font = new System.Drawing.Font("Verdana", 8F);
            lblPowerLimit.Location = new System.Drawing.Point(3, 20);
            lblPowerLimit.Name = "lblPowerLimit";
            lblPowerLimit.Size = new System.Drawing.Size(153, 13);
            lblPowerLimit.TabIndex = 1;
            lblPowerLimit.Text = "Lamp failure power level:";
            // 
            // lblMinimumLampDetectionDimLevel
            // 
            lblMinimumLampDetectionDimLevel.AutoSize = true;
            lblMinimumLampDetectionDimLevel.Font = new System.Drawing.Font("Verdana", 8F);
            lblMinimumLampDetectionDimLevel.Location = new System.Drawing.Point(3, 40);
            lblMinimumLampDetectionDimLevel.Name = "lblMinimumLampDetectionDimLevel";
            lblMinimumLampDetectionDimLevel.Size = new System.Drawing.Size(164, 13);
            lblMinimumLampDetectionDimLevel.TabIndex = 2;
            lblMinimumLampDetectionDimLevel.Text = "Minimum Driver Dim Level:";
            // 
            // enabledLabel
            // 
            enabledLabel.AutoSize = true;
            enabledLabel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            enabledLabel.Font = new System.Drawing.Font("Verdana", 8F);
            enabledLabel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            enabledLabel.Location = new System.Drawing.Point(3, 0);
            enabledLabel.Name = "enabledLabel";
            enabledLabel.Size = new System.Drawing.Size(57, 13);
            enabledLabel.TabIndex = 0;
            enabledLabel.Text = "Enabled:";
            enabledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueLabel
            // 
            valueLabel.AutoSize = true;
            valueLabel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            valueLabel.Font = new System.Drawing.Font("Verdana", 8F);
            valueLabel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            valueLabel.Location = new System.Drawing.Point(173, 0);
            valueLabel.Name = "valueLabel";
            valueLabel.Size = new System.Drawing.Size(57, 13);
            valueLabel.TabIndex = 1;
            valueLabel.Text = "No:";
            valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SrBridgeLoadSpecificationSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBoxSrBridgeLoadSpec);
            Name = "SrBridgeLoadSpecificationSummary";
            Size = new System.Drawing.Size(380, 75);
            groupBoxSrBridgeLoadSpec.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
