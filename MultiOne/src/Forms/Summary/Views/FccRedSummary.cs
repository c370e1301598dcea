using FeatureFccRed;
using LordeMex;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of FccRed. The values are read once, in the constructor.
    /// </summary>
    internal class FccRedSummary : SummaryBase
    {
        #region Data Members

        private readonly FccRedViewModel _viewModel;

        private ZentevikLabel lblFrtExecutionState;
        private ZentevikLabel lblFrtExecutionStateValue;
        private ZentevikLabel lblFrtTestId;
        private ZentevikLabel lblFrtTestIdValue;
        private ZentevikLabel lblWirelessInterface;
        private ZentevikLabel lblWirelessInterfaceValue;
        private ZentevikLabel lblChannel;
        private ZentevikLabel lblChannelValue;
        private ZentevikLabel lblLightLevel;
        private ZentevikLabel lblLightLevelValue;
        private TableLayoutPanel tlpFccRed;
        private ZentevikGroupBox grpFccRed;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FccRedSummary"/> class.
        /// </summary>
        public FccRedSummary(FccRedViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpFccRed.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblFrtExecutionState.Text = $"{_viewModel.FrtExecutionState.ReadableName}:";
            lblFrtExecutionStateValue.Text = $"{_viewModel.FrtExecutionState.Value} {_viewModel.FrtExecutionState.Unit}";
            lblFrtTestId.Text = $"{_viewModel.FrtTestId.ReadableName}:";
            lblFrtTestIdValue.Text = $"{_viewModel.FrtTestId.Value} {_viewModel.FrtTestId.Unit}";
            lblWirelessInterface.Text = $"{_viewModel.WirelessInterface.ReadableName}:";
            lblWirelessInterfaceValue.Text = ListText(_viewModel.WirelessInterfacesList, _viewModel.WirelessInterface.Value);
            lblChannel.Text = $"{_viewModel.Channel.ReadableName}:";
            lblChannelValue.Text = ListText(_viewModel.ChannelList, _viewModel.Channel.Value);
            lblLightLevel.Text = $"{_viewModel.LightLevel.ReadableName}:";
            lblLightLevelValue.Text = $"{_viewModel.LightLevel.Value} {_viewModel.LightLevel.Unit}";
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The text a list shows for a value; the value itself when the list does not hold it.
        /// </summary>
        private static string ListText(Dictionary<int, string> list, byte value)
        {
            return list != null && list.TryGetValue(value, out string text) ? text : value.ToString();
        }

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
            lblFrtExecutionState = NewLabel("lblFrtExecutionState", 0);
            lblFrtExecutionStateValue = NewLabel("lblFrtExecutionStateValue", 1);
            lblFrtTestId = NewLabel("lblFrtTestId", 2);
            lblFrtTestIdValue = NewLabel("lblFrtTestIdValue", 3);
            lblWirelessInterface = NewLabel("lblWirelessInterface", 4);
            lblWirelessInterfaceValue = NewLabel("lblWirelessInterfaceValue", 5);
            lblChannel = NewLabel("lblChannel", 6);
            lblChannelValue = NewLabel("lblChannelValue", 7);
            lblLightLevel = NewLabel("lblLightLevel", 8);
            lblLightLevelValue = NewLabel("lblLightLevelValue", 9);
            tlpFccRed = new TableLayoutPanel();
            grpFccRed = new ZentevikGroupBox();
            tlpFccRed.SuspendLayout();
            grpFccRed.SuspendLayout();
            SuspendLayout();
            // 
            // tlpFccRed
            // 
            tlpFccRed.ColumnCount = 2;
            tlpFccRed.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpFccRed.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFccRed.Controls.Add(lblFrtExecutionState, 0, 1);
            tlpFccRed.Controls.Add(lblFrtExecutionStateValue, 1, 1);
            tlpFccRed.Controls.Add(lblFrtTestId, 0, 2);
            tlpFccRed.Controls.Add(lblFrtTestIdValue, 1, 2);
            tlpFccRed.Controls.Add(lblWirelessInterface, 0, 3);
            tlpFccRed.Controls.Add(lblWirelessInterfaceValue, 1, 3);
            tlpFccRed.Controls.Add(lblChannel, 0, 4);
            tlpFccRed.Controls.Add(lblChannelValue, 1, 4);
            tlpFccRed.Controls.Add(lblLightLevel, 0, 5);
            tlpFccRed.Controls.Add(lblLightLevelValue, 1, 5);
            tlpFccRed.Dock = DockStyle.Fill;
            tlpFccRed.Name = "tlpFccRed";
            tlpFccRed.RowCount = 7;
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpFccRed.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpFccRed.TabIndex = 0;
            // 
            // grpFccRed
            // 
            grpFccRed.Controls.Add(tlpFccRed);
            grpFccRed.Dock = DockStyle.Fill;
            grpFccRed.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpFccRed.Name = "grpFccRed";
            grpFccRed.TabStop = false;
            grpFccRed.Text = "FccRed";
            grpFccRed.WidgetStatus = BorderStatus.Default;
            // 
            // FccRedSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpFccRed);
            Name = "FccRedSummary";
            Size = new System.Drawing.Size(258, 131);
            tlpFccRed.ResumeLayout(false);
            tlpFccRed.PerformLayout();
            grpFccRed.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
