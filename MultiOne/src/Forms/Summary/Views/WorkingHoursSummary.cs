using FeatureWorkingHours;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the working hours counter. The value is read once, in the
    /// constructor.
    /// </summary>
    internal class WorkingHoursSummary : SummaryBase
    {
        #region Data Members

        private readonly WorkingHoursViewModel _viewModel;

        private ZentevikLabel lblWorkingHours;
        private ZentevikLabel lblWorkingHoursValue;
        private TableLayoutPanel tlpWorkingHours;
        private ZentevikGroupBox grpWorkingHours;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingHoursSummary"/> class.
        /// </summary>
        public WorkingHoursSummary(WorkingHoursViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpWorkingHours.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblWorkingHours.Text = $"{_viewModel.WorkingHours.ReadableName}:";
            lblWorkingHoursValue.Text = $"{_viewModel.WorkingHours.Value} {_viewModel.WorkingHours.Unit}";
        }

        #endregion

        #region Private Methods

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
            lblWorkingHours = NewLabel("lblWorkingHours", 0);
            lblWorkingHoursValue = NewLabel("lblWorkingHoursValue", 1);
            tlpWorkingHours = new TableLayoutPanel();
            grpWorkingHours = new ZentevikGroupBox();
            tlpWorkingHours.SuspendLayout();
            grpWorkingHours.SuspendLayout();
            SuspendLayout();
            // 
            // tlpWorkingHours
            // 
            tlpWorkingHours.ColumnCount = 2;
            tlpWorkingHours.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tlpWorkingHours.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpWorkingHours.Controls.Add(lblWorkingHours, 0, 1);
            tlpWorkingHours.Controls.Add(lblWorkingHoursValue, 1, 1);
            tlpWorkingHours.Dock = DockStyle.Fill;
            tlpWorkingHours.Name = "tlpWorkingHours";
            tlpWorkingHours.RowCount = 3;
            tlpWorkingHours.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpWorkingHours.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpWorkingHours.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpWorkingHours.TabIndex = 0;
            // 
            // grpWorkingHours
            // 
            grpWorkingHours.Controls.Add(tlpWorkingHours);
            grpWorkingHours.Dock = DockStyle.Fill;
            grpWorkingHours.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpWorkingHours.Name = "grpWorkingHours";
            grpWorkingHours.TabStop = false;
            grpWorkingHours.Text = "Working hours";
            grpWorkingHours.WidgetStatus = BorderStatus.Default;
            // 
            // WorkingHoursSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpWorkingHours);
            Name = "WorkingHoursSummary";
            Size = new System.Drawing.Size(258, 51);
            tlpWorkingHours.ResumeLayout(false);
            tlpWorkingHours.PerformLayout();
            grpWorkingHours.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
