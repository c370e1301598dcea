using FeatureDriverAddressing;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the driver's DMX address, personality and grouping.
    /// </summary>
    internal class DriverAddressingSummary : SummaryBase
    {
        #region Data Members

        private readonly DriverAddressingViewModel _viewModel;

        private ZentevikLabel lblDmxAddress;
        private ZentevikLabel lblDmxAddressValue;
        private ZentevikLabel lblPersonality;
        private ZentevikLabel lblPersonalityValue;
        private ZentevikLabel lblGroupSize;
        private ZentevikLabel lblGroupSizeValue;
        private ZentevikLabel lblGroupAddress;
        private ZentevikLabel lblGroupAddressValue;
        private TableLayoutPanel tlpDriverAddressing;
        private ZentevikGroupBox grpDriverAddressing;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverAddressingSummary"/> class.
        /// </summary>
        public DriverAddressingSummary(DriverAddressingViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDriverAddressing.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblDmxAddressValue.Text = $"{_viewModel.DmxAddress.Value}";
            // Drivers without personalities show no personality value.
            lblPersonalityValue.Text = _viewModel.HasPersonality
                ? $"{_viewModel.Personality.Value}"
                : SummaryStrings.NotApplicable;
            // Group size 0 means the driver is not grouped; it then has no group address.
            lblGroupSizeValue.Text = _viewModel.GroupSize.Value != 0
                ? $"{_viewModel.GroupSize.Value}"
                : SummaryStrings.Disabled;
            lblGroupAddressValue.Text = _viewModel.GroupSize.Value != 0
                ? $"{_viewModel.GroupAddress.Value}"
                : SummaryStrings.NotApplicable;
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            lblDmxAddress = new LordeMex.ZentevikLabel();
            lblDmxAddressValue = new LordeMex.ZentevikLabel();
            lblPersonality = new LordeMex.ZentevikLabel();
            lblPersonalityValue = new LordeMex.ZentevikLabel();
            lblGroupSize = new LordeMex.ZentevikLabel();
            lblGroupSizeValue = new LordeMex.ZentevikLabel();
            lblGroupAddress = new LordeMex.ZentevikLabel();
            lblGroupAddressValue = new LordeMex.ZentevikLabel();
            tlpDriverAddressing = new System.Windows.Forms.TableLayoutPanel();
            grpDriverAddressing = new LordeMex.ZentevikGroupBox();
            tlpDriverAddressing.SuspendLayout();
            grpDriverAddressing.SuspendLayout();
            SuspendLayout();
            // 
            // lblDmxAddress
            // 
            lblDmxAddress.AutoSize = true;
            lblDmxAddress.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDmxAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDmxAddress.Font = new System.Drawing.Font("Verdana", 8F);
            lblDmxAddress.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDmxAddress.Location = new System.Drawing.Point(3, 8);
            lblDmxAddress.Name = "lblDmxAddress";
            lblDmxAddress.Size = new System.Drawing.Size(104, 20);
            lblDmxAddress.TabIndex = 0;
            lblDmxAddress.Text = "DMX address:";
            lblDmxAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDmxAddressValue
            // 
            lblDmxAddressValue.AutoSize = true;
            lblDmxAddressValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblDmxAddressValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDmxAddressValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblDmxAddressValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblDmxAddressValue.Location = new System.Drawing.Point(113, 8);
            lblDmxAddressValue.Name = "lblDmxAddressValue";
            lblDmxAddressValue.Size = new System.Drawing.Size(146, 20);
            lblDmxAddressValue.TabIndex = 1;
            lblDmxAddressValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPersonality
            // 
            lblPersonality.AutoSize = true;
            lblPersonality.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblPersonality.Dock = System.Windows.Forms.DockStyle.Fill;
            lblPersonality.Font = new System.Drawing.Font("Verdana", 8F);
            lblPersonality.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblPersonality.Location = new System.Drawing.Point(3, 28);
            lblPersonality.Name = "lblPersonality";
            lblPersonality.Size = new System.Drawing.Size(104, 20);
            lblPersonality.TabIndex = 2;
            lblPersonality.Text = "Personality:";
            lblPersonality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPersonalityValue
            // 
            lblPersonalityValue.AutoSize = true;
            lblPersonalityValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblPersonalityValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblPersonalityValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblPersonalityValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblPersonalityValue.Location = new System.Drawing.Point(113, 28);
            lblPersonalityValue.Name = "lblPersonalityValue";
            lblPersonalityValue.Size = new System.Drawing.Size(146, 20);
            lblPersonalityValue.TabIndex = 3;
            lblPersonalityValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGroupSize
            // 
            lblGroupSize.AutoSize = true;
            lblGroupSize.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblGroupSize.Dock = System.Windows.Forms.DockStyle.Fill;
            lblGroupSize.Font = new System.Drawing.Font("Verdana", 8F);
            lblGroupSize.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblGroupSize.Location = new System.Drawing.Point(3, 48);
            lblGroupSize.Name = "lblGroupSize";
            lblGroupSize.Size = new System.Drawing.Size(104, 20);
            lblGroupSize.TabIndex = 4;
            lblGroupSize.Text = "Group size:";
            lblGroupSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGroupSizeValue
            // 
            lblGroupSizeValue.AutoSize = true;
            lblGroupSizeValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblGroupSizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblGroupSizeValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblGroupSizeValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblGroupSizeValue.Location = new System.Drawing.Point(113, 48);
            lblGroupSizeValue.Name = "lblGroupSizeValue";
            lblGroupSizeValue.Size = new System.Drawing.Size(146, 20);
            lblGroupSizeValue.TabIndex = 5;
            lblGroupSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGroupAddress
            // 
            lblGroupAddress.AutoSize = true;
            lblGroupAddress.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblGroupAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            lblGroupAddress.Font = new System.Drawing.Font("Verdana", 8F);
            lblGroupAddress.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblGroupAddress.Location = new System.Drawing.Point(3, 68);
            lblGroupAddress.Name = "lblGroupAddress";
            lblGroupAddress.Size = new System.Drawing.Size(104, 20);
            lblGroupAddress.TabIndex = 6;
            lblGroupAddress.Text = "Group address:";
            lblGroupAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGroupAddressValue
            // 
            lblGroupAddressValue.AutoSize = true;
            lblGroupAddressValue.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblGroupAddressValue.Dock = System.Windows.Forms.DockStyle.Fill;
            lblGroupAddressValue.Font = new System.Drawing.Font("Verdana", 8F);
            lblGroupAddressValue.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lblGroupAddressValue.Location = new System.Drawing.Point(113, 68);
            lblGroupAddressValue.Name = "lblGroupAddressValue";
            lblGroupAddressValue.Size = new System.Drawing.Size(146, 20);
            lblGroupAddressValue.TabIndex = 7;
            lblGroupAddressValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpDriverAddressing
            // 
            tlpDriverAddressing.ColumnCount = 2;
            tlpDriverAddressing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tlpDriverAddressing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDriverAddressing.Controls.Add(lblDmxAddress, 0, 1);
            tlpDriverAddressing.Controls.Add(lblDmxAddressValue, 1, 1);
            tlpDriverAddressing.Controls.Add(lblPersonality, 0, 2);
            tlpDriverAddressing.Controls.Add(lblPersonalityValue, 1, 2);
            tlpDriverAddressing.Controls.Add(lblGroupSize, 0, 3);
            tlpDriverAddressing.Controls.Add(lblGroupSizeValue, 1, 3);
            tlpDriverAddressing.Controls.Add(lblGroupAddress, 0, 4);
            tlpDriverAddressing.Controls.Add(lblGroupAddressValue, 1, 4);
            tlpDriverAddressing.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDriverAddressing.Location = new System.Drawing.Point(3, 16);
            tlpDriverAddressing.Name = "tlpDriverAddressing";
            tlpDriverAddressing.RowCount = 6;
            tlpDriverAddressing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tlpDriverAddressing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverAddressing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverAddressing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverAddressing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpDriverAddressing.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDriverAddressing.Size = new System.Drawing.Size(262, 92);
            tlpDriverAddressing.TabIndex = 0;
            // 
            // grpDriverAddressing
            // 
            grpDriverAddressing.Controls.Add(tlpDriverAddressing);
            grpDriverAddressing.Dock = System.Windows.Forms.DockStyle.Fill;
            grpDriverAddressing.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDriverAddressing.Location = new System.Drawing.Point(0, 0);
            grpDriverAddressing.Name = "grpDriverAddressing";
            grpDriverAddressing.Size = new System.Drawing.Size(268, 111);
            grpDriverAddressing.TabIndex = 8;
            grpDriverAddressing.TabStop = false;
            grpDriverAddressing.Text = "Driver addressing";
            grpDriverAddressing.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // DriverAddressingSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpDriverAddressing);
            Name = "DriverAddressingSummary";
            Size = new System.Drawing.Size(268, 111);
            tlpDriverAddressing.ResumeLayout(false);
            tlpDriverAddressing.PerformLayout();
            grpDriverAddressing.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
