using FeatureDali202;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the DALI 202 emergency settings and lamp times, one row each. Values
    /// are read once, in the constructor.
    /// </summary>
    internal class Dali202Summary : SummaryBase
    {
        #region Data Members

        private readonly Dali202ViewModel _viewModel;

        private TableLayoutPanel tlpDali202;
        private ZentevikGroupBox grpDali202;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali202Summary"/> class.
        /// </summary>
        public Dali202Summary(Dali202ViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpDali202.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpDali202.SuspendLayout();
            tlpDali202.Controls.Clear();
            tlpDali202.RowStyles.Clear();
            tlpDali202.RowCount = 0;
            AddRow("Emergency level:", _viewModel.EmergencyLevel.Value.ToString());
            AddRow("Prolong time:", _viewModel.ProlongTime.Value.ToString());
            AddRow("Function test interval:", _viewModel.FunctionTestInterval.Value.ToString());
            AddRow("Duration test interval:", _viewModel.DurationTestInterval.Value.ToString());
            AddRow("Test execution timeout:", _viewModel.TestExecutionTimeout.Value.ToString());
            AddRow("Lamp emergency time:", _viewModel.LampEmergencyTime.Value.ToString());
            AddRow("Lamp total operation time:", _viewModel.LampTotalOperationTime.Value.ToString());
            tlpDali202.ResumeLayout(false);
            tlpDali202.PerformLayout();
            Height = tlpDali202.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpDali202.RowCount++;
            tlpDali202.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDali202.Controls.Add(NewLabel(name), 0, row);
            tlpDali202.Controls.Add(NewLabel(value), 1, row);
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
            tlpDali202 = new TableLayoutPanel();
            grpDali202 = new ZentevikGroupBox();
            grpDali202.SuspendLayout();
            SuspendLayout();
            // 
            // tlpDali202
            // 
            tlpDali202.ColumnCount = 2;
            tlpDali202.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpDali202.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDali202.Dock = DockStyle.Fill;
            tlpDali202.Name = "tlpDali202";
            tlpDali202.RowCount = 0;
            tlpDali202.TabIndex = 0;
            // 
            // grpDali202
            // 
            grpDali202.Controls.Add(tlpDali202);
            grpDali202.Dock = DockStyle.Fill;
            grpDali202.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpDali202.Name = "grpDali202";
            grpDali202.TabStop = false;
            grpDali202.Text = "DALI 202";
            grpDali202.WidgetStatus = BorderStatus.Default;
            // 
            // Dali202Summary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpDali202);
            Name = "Dali202Summary";
            Size = new System.Drawing.Size(400, 100);
            grpDali202.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
