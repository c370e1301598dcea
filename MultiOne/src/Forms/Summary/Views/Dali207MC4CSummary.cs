using FeatureDali207MC;
using FeatureGenerics.ViewModel;
using LordeMex;
using System.Windows.Forms;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the four-channel DALI 207 multichannel feature: per channel its
    /// channel setting, fast fade time and dimming curve. Values are read once, in the constructor.
    /// </summary>
    internal class Dali207MC4CSummary : SummaryBase
    {
        #region Data Members

        private const int CHANNELS = 4;

        private readonly Dali207MCViewModel _viewModel;

        /// <summary>
        /// Value labels per channel: [channel, 0] channel setting, [channel, 1] fast fade time,
        /// [channel, 2] dimming curve.
        /// </summary>
        private ZentevikLabel[,] lblValues;
        private TableLayoutPanel tlpDali207MC;
        private ZentevikGroupBox grpDali207MC;

        private static readonly string[] Captions = { "Channel {0}:", "Fast Fade Time:", "Dimming Curve:" };

        #endregion

        #region Constructor

        internal Dali207MC4CSummary(Dali207MCViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpDali207MC.Text = FeatureSet.Dali207MC.ShortName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            ShowChannel(0, _viewModel.Channel1, _viewModel.FastFadeTime, _viewModel.DimmingCurve, Dali207MCSummaryHelper.IsValidDimmingCurve(_viewModel));
            ShowChannel(1, _viewModel.Channel2, _viewModel.FastFadeTime2, _viewModel.DimmingCurve2, Dali207MCSummaryHelper.IsValidDimmingCurve2(_viewModel));
            ShowChannel(2, _viewModel.Channel3, _viewModel.FastFadeTime3, _viewModel.DimmingCurve3, Dali207MCSummaryHelper.IsValidDimmingCurve3(_viewModel));
            ShowChannel(3, _viewModel.Channel4, _viewModel.FastFadeTime4, _viewModel.DimmingCurve4, Dali207MCSummaryHelper.IsValidDimmingCurve4(_viewModel));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A dimming curve the feature does not offer keeps its label empty instead of a name.
        /// </summary>
        private void ShowChannel(int channel, Parameter<byte> setting, Parameter<byte> fastFadeTime, Parameter<byte> dimmingCurve, bool validDimmingCurve)
        {
            lblValues[channel, 0].Text = setting.Value.ToString();
            lblValues[channel, 1].Text = fastFadeTime.Value.ToString();
            lblValues[channel, 2].Text = validDimmingCurve
                ? Dali207MCViewModelDefaults.DimmingCurveConfigurations[dimmingCurve.Value]
                : string.Empty;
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
            tlpDali207MC = new TableLayoutPanel();
            grpDali207MC = new ZentevikGroupBox();
            tlpDali207MC.SuspendLayout();
            grpDali207MC.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDali207MC
            // 
            tlpDali207MC.ColumnCount = 2;
            tlpDali207MC.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpDali207MC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDali207MC.RowCount = CHANNELS * Captions.Length + 1;
            lblValues = new ZentevikLabel[CHANNELS, Captions.Length];
            for (var channel = 0; channel < CHANNELS; channel++)
            {
                for (var item = 0; item < Captions.Length; item++)
                {
                    var row = channel * Captions.Length + item;
                    lblValues[channel, item] = NewLabel("lblValue" + row, 2 * row + 1);
                    tlpDali207MC.Controls.Add(NewLabel("lblCaption" + row, 2 * row, string.Format(Captions[item], channel + 1)), 0, row);
                    tlpDali207MC.Controls.Add(lblValues[channel, item], 1, row);
                    tlpDali207MC.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
                }
            }
            tlpDali207MC.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDali207MC.Dock = DockStyle.Fill;
            tlpDali207MC.Name = "tlpDali207MC";
            tlpDali207MC.TabIndex = 0;
            // 
            // grpDali207MC
            // 
            grpDali207MC.Controls.Add(tlpDali207MC);
            grpDali207MC.Dock = DockStyle.Fill;
            grpDali207MC.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDali207MC.Name = "grpDali207MC";
            grpDali207MC.TabStop = false;
            grpDali207MC.WidgetStatus = BorderStatus.Normal;
            // 
            // Dali207MC4CSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDali207MC);
            Name = "Dali207MC4CSummary";
            Size = new System.Drawing.Size(412, 270);
            tlpDali207MC.ResumeLayout(false);
            tlpDali207MC.PerformLayout();
            grpDali207MC.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
