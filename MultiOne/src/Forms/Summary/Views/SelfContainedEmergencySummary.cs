using System.Collections.Generic;
using FeatureSelfContainedEmergency;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the self-contained emergency settings: output power, region, the test
    /// settings and the battery. Values are read once, in the constructor.
    /// </summary>
    internal class SelfContainedEmergencySummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly SelfContainedEmergencyViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpSelfContainedEmergency;
        private ZentevikGroupBox grpSelfContainedEmergency;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Output power:", "Region:", "Duration test accept time:", "Self test mode:",
            "Function test interval:", "Duration test interval:", "Battery type:", "Battery capacity:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelfContainedEmergencySummary"/> class.
        /// </summary>
        public SelfContainedEmergencySummary(SelfContainedEmergencyViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpSelfContainedEmergency.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = $"{_viewModel.EmOutputPowerPct.Value} {_viewModel.EmOutputPowerPct.Unit}";
            lblValues[1].Text = NameOf(SelfContainedEmergencyViewModelDefaults.RegionDefaults, _viewModel.EmRegion.Value);
            lblValues[2].Text = $"{_viewModel.EmDurationTestAcceptTime.Value} {_viewModel.EmDurationTestAcceptTime.Unit}";
            lblValues[3].Text = NameOf(SelfContainedEmergencyViewModelDefaults.SelfTestModeDefaults, _viewModel.EmSelfTestMode.Value);
            lblValues[4].Text = $"{_viewModel.EmFunctionTestInterval.Value}";
            lblValues[5].Text = $"{_viewModel.EmDurationTestInterval.Value}";
            lblValues[6].Text = NameOf(SelfContainedEmergencyViewModelDefaults.BatteryTypeDefaults, _viewModel.EmBatteryType.Value);
            lblValues[7].Text = _viewModel.GetBatteryCapacity();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The name the table gives the value; the number itself when the table does not hold it.
        /// </summary>
        private static string NameOf(Dictionary<byte, string> names, byte value)
        {
            return names.TryGetValue(value, out string name) ? name : value.ToString();
        }

        private static ZentevikLabel NewLabel(string name, int tabIndex, string text = null)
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
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpSelfContainedEmergency = new TableLayoutPanel();
            grpSelfContainedEmergency = new ZentevikGroupBox();
            tlpSelfContainedEmergency.SuspendLayout();
            grpSelfContainedEmergency.SuspendLayout();
            SuspendLayout();
            // 
            // tlpSelfContainedEmergency
            // 
            tlpSelfContainedEmergency.ColumnCount = 2;
            tlpSelfContainedEmergency.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpSelfContainedEmergency.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSelfContainedEmergency.RowCount = Captions.Length + 2;
            tlpSelfContainedEmergency.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpSelfContainedEmergency.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpSelfContainedEmergency.Controls.Add(lblValues[row], 1, row + 1);
                tlpSelfContainedEmergency.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpSelfContainedEmergency.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSelfContainedEmergency.Dock = DockStyle.Fill;
            tlpSelfContainedEmergency.Name = "tlpSelfContainedEmergency";
            tlpSelfContainedEmergency.TabIndex = 0;
            // 
            // grpSelfContainedEmergency
            // 
            grpSelfContainedEmergency.Controls.Add(tlpSelfContainedEmergency);
            grpSelfContainedEmergency.Dock = DockStyle.Fill;
            grpSelfContainedEmergency.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpSelfContainedEmergency.Name = "grpSelfContainedEmergency";
            grpSelfContainedEmergency.TabStop = false;
            grpSelfContainedEmergency.Text = "Self-contained emergency";
            grpSelfContainedEmergency.WidgetStatus = BorderStatus.Default;
            // 
            // SelfContainedEmergencySummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpSelfContainedEmergency);
            Name = "SelfContainedEmergencySummary";
            Size = new System.Drawing.Size(258, 191);
            tlpSelfContainedEmergency.ResumeLayout(false);
            tlpSelfContainedEmergency.PerformLayout();
            grpSelfContainedEmergency.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
