using FeatureTunableWhite;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of tunable white (with DALI 209): configuration method, the coolest and
    /// warmest Tc, the rated values of both LEDs and the light output over Tc. Values are read
    /// once, in the constructor.
    /// </summary>
    internal class TunableWhiteSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly TunableWhiteViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpTunableWhite;
        private ZentevikGroupBox grpTunableWhite;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Configuration method:", "Coolest Tc:", "Warmest Tc:", "Cool rated lumen:", "Warm rated lumen:",
            "Cool rated current:", "Warm rated current:", "Light output over Tc:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TunableWhiteSummary"/> class.
        /// </summary>
        public TunableWhiteSummary(TunableWhiteViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpTunableWhite.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            // A method or light output the list lacks shows as its number.
            var methods = _viewModel.ConfigurationMethodList;
            var method = (int)_viewModel.ConfigurationMethod.Value;
            lblValues[0].Text = methods.ContainsKey(method) ? methods[method] : method.ToString();
            lblValues[1].Text = _viewModel.TcPhysicalCoolest.Value + " K";
            lblValues[2].Text = _viewModel.TcPhysicalWarmest.Value + " K";
            lblValues[3].Text = _viewModel.CoolRatedLm.Value + " lm";
            lblValues[4].Text = _viewModel.WarmRatedLm.Value + " lm";
            lblValues[5].Text = _viewModel.CoolRatedCurrent.Value.ToString();
            lblValues[6].Text = _viewModel.WarmRatedCurrent.Value.ToString();
            var outputs = _viewModel.LightOutputOverTcList;
            var output = (int)_viewModel.LightOutputOverTc.Value;
            lblValues[7].Text = outputs.ContainsKey(output) ? outputs[output] : output.ToString();
        }

        #endregion

        #region Private Methods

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
            tlpTunableWhite = new TableLayoutPanel();
            grpTunableWhite = new ZentevikGroupBox();
            tlpTunableWhite.SuspendLayout();
            grpTunableWhite.SuspendLayout();
            SuspendLayout();
            // 
            // tlpTunableWhite
            // 
            tlpTunableWhite.ColumnCount = 2;
            tlpTunableWhite.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            tlpTunableWhite.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTunableWhite.RowCount = Captions.Length + 2;
            tlpTunableWhite.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpTunableWhite.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpTunableWhite.Controls.Add(lblValues[row], 1, row + 1);
                tlpTunableWhite.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpTunableWhite.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpTunableWhite.Dock = DockStyle.Fill;
            tlpTunableWhite.Name = "tlpTunableWhite";
            tlpTunableWhite.TabIndex = 0;
            // 
            // grpTunableWhite
            // 
            grpTunableWhite.Controls.Add(tlpTunableWhite);
            grpTunableWhite.Dock = DockStyle.Fill;
            grpTunableWhite.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpTunableWhite.Name = "grpTunableWhite";
            grpTunableWhite.TabStop = false;
            grpTunableWhite.Text = "Tunable white";
            grpTunableWhite.WidgetStatus = BorderStatus.Default;
            // 
            // TunableWhiteSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpTunableWhite);
            Name = "TunableWhiteSummary";
            Size = new System.Drawing.Size(258, 187);
            tlpTunableWhite.ResumeLayout(false);
            tlpTunableWhite.PerformLayout();
            grpTunableWhite.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
