using FeatureAmpDim;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of amplitude dimming: the enabled state, when the feature has one, and
    /// the stop and start levels and voltages. Values are read once, when InitValues runs.
    /// </summary>
    internal class AmpDimSummary : SummaryBase
    {
        #region Data Members

        private readonly AmpDimViewModel _viewModel;

        private TableLayoutPanel tlpAmpDim;
        private ZentevikGroupBox grpAmpDim;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AmpDimSummary"/> class.
        /// </summary>
        public AmpDimSummary(AmpDimViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpAmpDim.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Each value is shown with the unit of its parameter.
        /// </summary>
        protected sealed override void InitValues()
        {
            tlpAmpDim.Controls.Clear();
            tlpAmpDim.RowStyles.Clear();
            tlpAmpDim.RowCount = 0;

            if (_viewModel.HasEnabled)
            {
                AddRow("Enabled:", _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No);
            }
            AddRow("Stop level:", $"{_viewModel.Values.StopLevel.Value} {_viewModel.Values.StopLevel.Unit}");
            AddRow("Stop voltage:", $"{_viewModel.Values.StopVoltage.Value} {_viewModel.Values.StopVoltage.Unit}");
            AddRow("Start level:", $"{_viewModel.Values.StartLevel.Value} {_viewModel.Values.StartLevel.Unit}");
            AddRow("Start voltage:", $"{_viewModel.Values.StartVoltage.Value} {_viewModel.Values.StartVoltage.Unit}");

            // The group box header and margins take 31 pixels above and below the rows.
            Height = 31 + tlpAmpDim.RowCount * 20;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpAmpDim.RowCount;
            tlpAmpDim.RowCount = row + 1;
            tlpAmpDim.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpAmpDim.Controls.Add(CreateLabel(name), 0, row);
            tlpAmpDim.Controls.Add(CreateLabel(value), 1, row);
        }

        private static ZentevikLabel CreateLabel(string text)
        {
            return new LordeMex.ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = System.Windows.Forms.DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpAmpDim = new System.Windows.Forms.TableLayoutPanel();
            grpAmpDim = new LordeMex.ZentevikGroupBox();
            tlpAmpDim.SuspendLayout();
            grpAmpDim.SuspendLayout();
            SuspendLayout();
            // 
            // tlpAmpDim
            // 
            tlpAmpDim.ColumnCount = 2;
            tlpAmpDim.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tlpAmpDim.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpAmpDim.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpAmpDim.Location = new System.Drawing.Point(3, 16);
            tlpAmpDim.Name = "tlpAmpDim";
            tlpAmpDim.Size = new System.Drawing.Size(252, 92);
            tlpAmpDim.TabIndex = 0;
            // 
            // grpAmpDim
            // 
            grpAmpDim.Controls.Add(tlpAmpDim);
            grpAmpDim.Dock = System.Windows.Forms.DockStyle.Fill;
            grpAmpDim.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpAmpDim.Location = new System.Drawing.Point(0, 0);
            grpAmpDim.Name = "grpAmpDim";
            grpAmpDim.Size = new System.Drawing.Size(258, 111);
            grpAmpDim.TabIndex = 2;
            grpAmpDim.TabStop = false;
            grpAmpDim.Text = "AmpDim";
            grpAmpDim.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // AmpDimSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpAmpDim);
            Name = "AmpDimSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpAmpDim.ResumeLayout(false);
            tlpAmpDim.PerformLayout();
            grpAmpDim.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
