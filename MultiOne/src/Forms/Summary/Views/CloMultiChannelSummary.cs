using FeatureGenerics.ViewModel;
using FeatureCloMultiChannel;
using FeatureClo;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the CLO multi channel feature: enabled, the number of active channels and the scenes of each channel; rows of inactive channels are collapsed. Values are read once, in the constructor.
    /// </summary>
    internal class CloMultiChannelSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly CloMultiChannelViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpCloMultiChannel;
        private ZentevikGroupBox grpCloMultiChannel;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Active channels:", "Channel 1:", "Channel 2:", "Channel 3:", "Channel 4:", "Channel 5:", "Channel 6:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloMultiChannelSummary"/> class.
        /// </summary>
        public CloMultiChannelSummary(CloMultiChannelViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCloMultiChannel.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = _viewModel.NumberOfActiveChannels.Value.ToString();
            var schedules = new[]
            {
                _viewModel.ChannelOneSchedule, _viewModel.ChannelTwoSchedule, _viewModel.ChannelThreeSchedule,
                _viewModel.ChannelFourSchedule, _viewModel.ChannelFiveSchedule, _viewModel.ChannelSixSchedule
            };
            for (var channel = 0; channel < schedules.Length; channel++)
            {
                var visible = channel < _viewModel.NumberOfActiveChannels.Value;
                ShowRow(channel + 2, visible);
                if (visible)
                {
                    lblValues[channel + 2].Text = Scenes(schedules[channel]);
                }
            }
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        /// <summary>
        /// A schedule reads as its scenes in order, each as working hours and dim level.
        /// </summary>
        private static string Scenes(ContainerParameter<CLOScene> schedule)
        {
            var scenes = new System.Collections.Generic.List<string>();
            foreach (var scene in schedule.Parameters)
            {
                scenes.Add($"{scene.WorkingHours.Value} h: {scene.DimLevel.Value} %");
            }
            return string.Join(", ", scenes);
        }

        /// <summary>
        /// Row 0 of the table is the top margin, so caption row n is table row n + 1.
        /// </summary>
        private void ShowRow(int row, bool visible)
        {
            tlpCloMultiChannel.RowStyles[row + 1].Height = visible ? ROW_HEIGHT : 0F;
            tlpCloMultiChannel.GetControlFromPosition(0, row + 1).Visible = visible;
            lblValues[row].Visible = visible;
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
            tlpCloMultiChannel = new TableLayoutPanel();
            grpCloMultiChannel = new ZentevikGroupBox();
            tlpCloMultiChannel.SuspendLayout();
            grpCloMultiChannel.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCloMultiChannel
            // 
            tlpCloMultiChannel.ColumnCount = 2;
            tlpCloMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpCloMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCloMultiChannel.RowCount = Captions.Length + 2;
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpCloMultiChannel.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpCloMultiChannel.Controls.Add(lblValues[row], 1, row + 1);
                tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpCloMultiChannel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCloMultiChannel.Dock = DockStyle.Fill;
            tlpCloMultiChannel.Name = "tlpCloMultiChannel";
            tlpCloMultiChannel.TabIndex = 0;
            // 
            // grpCloMultiChannel
            // 
            grpCloMultiChannel.Controls.Add(tlpCloMultiChannel);
            grpCloMultiChannel.Dock = DockStyle.Fill;
            grpCloMultiChannel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCloMultiChannel.Name = "grpCloMultiChannel";
            grpCloMultiChannel.TabStop = false;
            grpCloMultiChannel.Text = "CLO multi channel";
            grpCloMultiChannel.WidgetStatus = BorderStatus.Default;
            // 
            // CloMultiChannelSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCloMultiChannel);
            Name = "CloMultiChannelSummary";
            Size = new System.Drawing.Size(258, 199);
            tlpCloMultiChannel.ResumeLayout(false);
            tlpCloMultiChannel.PerformLayout();
            grpCloMultiChannel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
