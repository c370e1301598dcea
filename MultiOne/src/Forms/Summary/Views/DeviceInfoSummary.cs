using FeatureDeviceInfo;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of DeviceInfo. The values are read once, in the constructor.
    /// </summary>
    internal class DeviceInfoSummary : SummaryBase
    {
        #region Data Members

        private readonly DeviceInfoViewModel _viewModel;

        private ZentevikLabel lblDeviceModel;
        private ZentevikLabel lblDeviceModelValue;
        private ZentevikLabel lblDeviceLabel;
        private ZentevikLabel lblDeviceLabelValue;
        private ZentevikLabel lblOrderCode;
        private ZentevikLabel lblOrderCodeValue;
        private ZentevikLabel lblLedRefBinCode;
        private ZentevikLabel lblLedRefBinCodeValue;
        private ZentevikLabel lblLedColorCode;
        private ZentevikLabel lblLedColorCodeValue;
        private ZentevikLabel lblLedBinCode;
        private ZentevikLabel lblLedBinCodeValue;
        private TableLayoutPanel tlpDeviceInfo;
        private ZentevikGroupBox grpDeviceInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoSummary"/> class.
        /// </summary>
        public DeviceInfoSummary(DeviceInfoViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpDeviceInfo.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblDeviceModel.Text = SummaryStrings.DeviceModelLabel;
            lblDeviceModelValue.Text = _viewModel.DeviceModel.Value;
            lblDeviceLabel.Text = SummaryStrings.DeviceLabelLabel;
            lblDeviceLabelValue.Text = _viewModel.DeviceLabel.Value;
            lblOrderCode.Text = SummaryStrings.OrderCodeLabel;
            lblOrderCodeValue.Text = _viewModel.OrderCode.Value;
            lblLedRefBinCode.Text = SummaryStrings.LedRefBinCodeLabel;
            lblLedRefBinCodeValue.Text = _viewModel.LedRefBinCode.Value;
            lblLedColorCode.Text = SummaryStrings.LedColorCodeLabel;
            lblLedColorCodeValue.Text = _viewModel.LedColorCode.Value;
            lblLedBinCode.Text = SummaryStrings.LedBinCodeLabel;
            lblLedBinCodeValue.Text = _viewModel.LedBinCode.Value;
        }

        #endregion

        #region Private Methods

        private ZentevikLabel NewLabel(string name, int tabIndex)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Name = name,
                TabIndex = tabIndex,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            lblDeviceModel = NewLabel("lblDeviceModel", 0);
            lblDeviceModelValue = NewLabel("lblDeviceModelValue", 1);
            lblDeviceLabel = NewLabel("lblDeviceLabel", 2);
            lblDeviceLabelValue = NewLabel("lblDeviceLabelValue", 3);
            lblOrderCode = NewLabel("lblOrderCode", 4);
            lblOrderCodeValue = NewLabel("lblOrderCodeValue", 5);
            lblLedRefBinCode = NewLabel("lblLedRefBinCode", 6);
            lblLedRefBinCodeValue = NewLabel("lblLedRefBinCodeValue", 7);
            lblLedColorCode = NewLabel("lblLedColorCode", 8);
            lblLedColorCodeValue = NewLabel("lblLedColorCodeValue", 9);
            lblLedBinCode = NewLabel("lblLedBinCode", 10);
            lblLedBinCodeValue = NewLabel("lblLedBinCodeValue", 11);
            tlpDeviceInfo = new TableLayoutPanel();
            grpDeviceInfo = new ZentevikGroupBox();
            tlpDeviceInfo.SuspendLayout();
            grpDeviceInfo.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDeviceInfo
            // 
            tlpDeviceInfo.ColumnCount = 2;
            tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDeviceInfo.Controls.Add(lblDeviceModel, 0, 1);
            tlpDeviceInfo.Controls.Add(lblDeviceModelValue, 1, 1);
            tlpDeviceInfo.Controls.Add(lblDeviceLabel, 0, 2);
            tlpDeviceInfo.Controls.Add(lblDeviceLabelValue, 1, 2);
            tlpDeviceInfo.Controls.Add(lblOrderCode, 0, 3);
            tlpDeviceInfo.Controls.Add(lblOrderCodeValue, 1, 3);
            tlpDeviceInfo.Controls.Add(lblLedRefBinCode, 0, 4);
            tlpDeviceInfo.Controls.Add(lblLedRefBinCodeValue, 1, 4);
            tlpDeviceInfo.Controls.Add(lblLedColorCode, 0, 5);
            tlpDeviceInfo.Controls.Add(lblLedColorCodeValue, 1, 5);
            tlpDeviceInfo.Controls.Add(lblLedBinCode, 0, 6);
            tlpDeviceInfo.Controls.Add(lblLedBinCodeValue, 1, 6);
            tlpDeviceInfo.Dock = DockStyle.Fill;
            tlpDeviceInfo.Name = "tlpDeviceInfo";
            tlpDeviceInfo.RowCount = 8;
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDeviceInfo.TabIndex = 0;
            // 
            // grpDeviceInfo
            // 
            grpDeviceInfo.Controls.Add(tlpDeviceInfo);
            grpDeviceInfo.Dock = DockStyle.Fill;
            grpDeviceInfo.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDeviceInfo.Name = "grpDeviceInfo";
            grpDeviceInfo.TabStop = false;
            grpDeviceInfo.Text = "DeviceInfo";
            grpDeviceInfo.WidgetStatus = BorderStatus.Default;
            // 
            // DeviceInfoSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDeviceInfo);
            Name = "DeviceInfoSummary";
            Size = new System.Drawing.Size(258, 151);
            tlpDeviceInfo.ResumeLayout(false);
            tlpDeviceInfo.PerformLayout();
            grpDeviceInfo.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
