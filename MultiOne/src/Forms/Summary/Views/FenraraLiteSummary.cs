using FeatureFenraraIndoor.Lite;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of FENRARA Lite: the feature has no parameters, so only its enabled
    /// state is shown.
    /// </summary>
    internal class FenraraLiteSummary : SummaryBase
    {
        private readonly FENRARALiteViewModel _viewModel;

        private ZentevikGroupBox groupBoxFenraraLite;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel enabledLabel;
        private Label valueLabel;

        public FenraraLiteSummary(FENRARALiteViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            _viewModel = viewModel;
            groupBoxFenraraLite.Text = _viewModel.ReadableName;
            _viewModel.FeatureEnabledChanged += OnFeatureEnabledChanged;

            InitValues();
        }

        protected sealed override void InitValues()
        {
            valueLabel.Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnFeatureEnabledChanged;
            return true;
        }

        private void InitializeComponent()
        {
            groupBoxFenraraLite = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            enabledLabel = new ZentevikLabel();
            valueLabel = new Label();
            groupBoxFenraraLite.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxFenraraLite
            // 
            groupBoxFenraraLite.Controls.Add(tableLayoutPanel1);
            groupBoxFenraraLite.Dock = DockStyle.Fill;
            groupBoxFenraraLite.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxFenraraLite.Location = new System.Drawing.Point(0, 0);
            groupBoxFenraraLite.Name = "groupBoxFenraraLite";
            groupBoxFenraraLite.Size = new System.Drawing.Size(380, 45);
            groupBoxFenraraLite.TabIndex = 0;
            groupBoxFenraraLite.TabStop = false;
            groupBoxFenraraLite.WidgetStatus = BorderStatus.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(enabledLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(valueLabel, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(374, 26);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // enabledLabel
            // 
            enabledLabel.AutoSize = true;
            enabledLabel.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            enabledLabel.Font = new System.Drawing.Font("Verdana", 8F);
            enabledLabel.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            enabledLabel.Location = new System.Drawing.Point(3, 0);
            enabledLabel.Name = "enabledLabel";
            enabledLabel.Size = new System.Drawing.Size(57, 13);
            enabledLabel.TabIndex = 0;
            enabledLabel.Text = SummaryStrings.EnabledAndSemiColumn;
            enabledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // FenraraLiteSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxFenraraLite);
            Name = "FenraraLiteSummary";
            Size = new System.Drawing.Size(380, 45);
            groupBoxFenraraLite.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
