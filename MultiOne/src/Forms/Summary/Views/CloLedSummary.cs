using FeatureGenerics.ViewModel;
using FeatureClo;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the constant light output schedule: enabled and the scenes. Values are read once, in the constructor.
    /// </summary>
    internal class CloLedSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly CLOViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpClo;
        private ZentevikGroupBox grpClo;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Number of scenes:", "Scenes:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloLedSummary"/> class.
        /// </summary>
        public CloLedSummary(CLOViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpClo.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = _viewModel.Schedule.Parameters.Count.ToString();
            lblValues[2].Text = Scenes(_viewModel.Schedule);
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
            tlpClo = new TableLayoutPanel();
            grpClo = new ZentevikGroupBox();
            tlpClo.SuspendLayout();
            grpClo.SuspendLayout();
            SuspendLayout();
            // 
            // tlpClo
            // 
            tlpClo.ColumnCount = 2;
            tlpClo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpClo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpClo.RowCount = Captions.Length + 2;
            tlpClo.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpClo.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpClo.Controls.Add(lblValues[row], 1, row + 1);
                tlpClo.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpClo.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpClo.Dock = DockStyle.Fill;
            tlpClo.Name = "tlpClo";
            tlpClo.TabIndex = 0;
            // 
            // grpClo
            // 
            grpClo.Controls.Add(tlpClo);
            grpClo.Dock = DockStyle.Fill;
            grpClo.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpClo.Name = "grpClo";
            grpClo.TabStop = false;
            grpClo.Text = "CLO";
            grpClo.WidgetStatus = BorderStatus.Default;
            // 
            // CloLedSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpClo);
            Name = "CloLedSummary";
            Size = new System.Drawing.Size(258, 99);
            tlpClo.ResumeLayout(false);
            tlpClo.PerformLayout();
            grpClo.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
