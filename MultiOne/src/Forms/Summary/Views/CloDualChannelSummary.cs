using FeatureGenerics.ViewModel;
using FeatureCloDualChannel;
using FeatureClo;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the CLO dual channel feature: enabled and the scenes of each channel. Values are read once, in the constructor.
    /// </summary>
    internal class CloDualChannelSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly CloDualChannelViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpCloDualChannel;
        private ZentevikGroupBox grpCloDualChannel;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Channel 1:", "Channel 2:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloDualChannelSummary"/> class.
        /// </summary>
        public CloDualChannelSummary(CloDualChannelViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCloDualChannel.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = Scenes(_viewModel.ChannelOneSchedule);
            lblValues[2].Text = Scenes(_viewModel.ChannelTwoSchedule);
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
            tlpCloDualChannel = new TableLayoutPanel();
            grpCloDualChannel = new ZentevikGroupBox();
            tlpCloDualChannel.SuspendLayout();
            grpCloDualChannel.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCloDualChannel
            // 
            tlpCloDualChannel.ColumnCount = 2;
            tlpCloDualChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpCloDualChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCloDualChannel.RowCount = Captions.Length + 2;
            tlpCloDualChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpCloDualChannel.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpCloDualChannel.Controls.Add(lblValues[row], 1, row + 1);
                tlpCloDualChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpCloDualChannel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCloDualChannel.Dock = DockStyle.Fill;
            tlpCloDualChannel.Name = "tlpCloDualChannel";
            tlpCloDualChannel.TabIndex = 0;
            // 
            // grpCloDualChannel
            // 
            grpCloDualChannel.Controls.Add(tlpCloDualChannel);
            grpCloDualChannel.Dock = DockStyle.Fill;
            grpCloDualChannel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCloDualChannel.Name = "grpCloDualChannel";
            grpCloDualChannel.TabStop = false;
            grpCloDualChannel.Text = "CLO dual channel";
            grpCloDualChannel.WidgetStatus = BorderStatus.Default;
            // 
            // CloDualChannelSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCloDualChannel);
            Name = "CloDualChannelSummary";
            Size = new System.Drawing.Size(258, 99);
            tlpCloDualChannel.ResumeLayout(false);
            tlpCloDualChannel.PerformLayout();
            grpCloDualChannel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
