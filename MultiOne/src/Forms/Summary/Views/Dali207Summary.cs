using FeatureDali207;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the DALI 207 settings: the fast fade time and the dimming curve. Values
    /// are read once, in the constructor.
    /// </summary>
    internal class Dali207Summary : SummaryBase
    {
        #region Data Members

        private readonly Dali207ViewModel _viewModel;

        private TableLayoutPanel tlpDali207;
        private ZentevikGroupBox grpDali207;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali207Summary"/> class.
        /// </summary>
        public Dali207Summary(Dali207ViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpDali207.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpDali207.SuspendLayout();
            tlpDali207.Controls.Clear();
            tlpDali207.RowStyles.Clear();
            tlpDali207.RowCount = 0;
            // The dimming curve is shown by the name its combo box on the DALI 207 screen shows.
            AddRow("Fast fade time:", _viewModel.FastFadeTime.Value.ToString());
            AddRow("Dimming curve:", Dali207ViewModelDefaults.DimmingCurveConfigurations.TryGetValue(_viewModel.DimmingCurve.Value, out var curve) ? curve : _viewModel.DimmingCurve.Value.ToString());
            tlpDali207.ResumeLayout(false);
            tlpDali207.PerformLayout();
            Height = tlpDali207.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpDali207.RowCount++;
            tlpDali207.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali207.Controls.Add(NewLabel(name), 0, row);
            tlpDali207.Controls.Add(NewLabel(value), 1, row);
        }

        private ZentevikLabel NewLabel(string text)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpDali207 = new TableLayoutPanel();
            grpDali207 = new ZentevikGroupBox();
            grpDali207.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDali207
            // 
            tlpDali207.ColumnCount = 2;
            tlpDali207.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpDali207.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDali207.Dock = DockStyle.Fill;
            tlpDali207.Name = "tlpDali207";
            tlpDali207.RowCount = 0;
            tlpDali207.TabIndex = 0;
            // 
            // grpDali207
            // 
            grpDali207.Controls.Add(tlpDali207);
            grpDali207.Dock = DockStyle.Fill;
            grpDali207.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDali207.Name = "grpDali207";
            grpDali207.TabStop = false;
            grpDali207.Text = "DALI 207";
            grpDali207.WidgetStatus = BorderStatus.Default;
            // 
            // Dali207Summary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDali207);
            Name = "Dali207Summary";
            Size = new System.Drawing.Size(400, 100);
            grpDali207.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
