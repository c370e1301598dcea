using FeatureFieldTaskTuning;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the field task tuning level.
    /// </summary>
    internal class FieldTaskTuningSummary : SummaryBase
    {
        private readonly FieldTaskTuningViewModel _viewModel;

        private ZentevikGroupBox groupBoxFieldTaskTuning;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel fieldTaskLevelLabel;
        private Label valueLabel;

        public FieldTaskTuningSummary(FieldTaskTuningViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            _viewModel = viewModel;
            groupBoxFieldTaskTuning.Text = _viewModel.ReadableName;

            InitValues();
        }

        protected sealed override void InitValues()
        {
            valueLabel.Text = $"{_viewModel.FieldTaskTuningValue.Value} {SummaryStrings.Percent}";
        }

        private void InitializeComponent()
        {
            groupBoxFieldTaskTuning = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            fieldTaskLevelLabel = new ZentevikLabel();
            valueLabel = new Label();
            groupBoxFieldTaskTuning.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxFieldTaskTuning
            // 
            groupBoxFieldTaskTuning.Controls.Add(tableLayoutPanel1);
            groupBoxFieldTaskTuning.Dock = DockStyle.Fill;
            groupBoxFieldTaskTuning.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxFieldTaskTuning.Location = new System.Drawing.Point(0, 0);
            groupBoxFieldTaskTuning.Name = "groupBoxFieldTaskTuning";
            groupBoxFieldTaskTuning.Size = new System.Drawing.Size(380, 45);
            groupBoxFieldTaskTuning.TabIndex = 0;
            groupBoxFieldTaskTuning.TabStop = false;
            groupBoxFieldTaskTuning.WidgetStatus = BorderStatus.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(fieldTaskLevelLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(valueLabel, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(374, 26);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // fieldTaskLevelLabel
            // 
            fieldTaskLevelLabel.AutoSize = true;
            fieldTaskLevelLabel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            fieldTaskLevelLabel.Font = new System.Drawing.Font("Verdana", 8F);
            fieldTaskLevelLabel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            fieldTaskLevelLabel.Location = new System.Drawing.Point(3, 0);
            fieldTaskLevelLabel.Name = "fieldTaskLevelLabel";
            fieldTaskLevelLabel.Size = new System.Drawing.Size(103, 13);
            fieldTaskLevelLabel.TabIndex = 0;
            fieldTaskLevelLabel.Text = SummaryStrings.FieldTaskLevel;
            fieldTaskLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueLabel
            // 
            valueLabel.AutoSize = true;
            valueLabel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            valueLabel.Font = new System.Drawing.Font("Verdana", 8F);
            valueLabel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            valueLabel.Location = new System.Drawing.Point(173, 0);
            valueLabel.Name = "valueLabel";
            valueLabel.Size = new System.Drawing.Size(57, 13);
            valueLabel.TabIndex = 1;
            valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FieldTaskTuningSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxFieldTaskTuning);
            Name = "FieldTaskTuningSummary";
            Size = new System.Drawing.Size(380, 45);
            groupBoxFieldTaskTuning.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
