using FeatureLcu2071;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the four LCU2071 colour scene settings, one row each.
    /// </summary>
    internal class Lcu2071Summary : SummaryBase
    {
        private readonly Lcu2071ViewModel _viewModel;

        private ZentevikGroupBox groupBoxLcu2071;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblRedValue;
        private Label lblPurpleValue;
        private Label lblGreenValue;
        private Label lblYellowValue;

        public Lcu2071Summary(Lcu2071ViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            _viewModel = viewModel;
            groupBoxLcu2071.Text = _viewModel.ReadableName;

            InitValues();
        }

        protected sealed override void InitValues()
        {
            lblRedValue.Text = _viewModel.RedSceneSettings.Value.ToString();
            lblPurpleValue.Text = _viewModel.PurpleSceneSettings.Value.ToString();
            lblGreenValue.Text = _viewModel.GreenSceneSettings.Value.ToString();
            lblYellowValue.Text = _viewModel.YellowSceneSettings.Value.ToString();
        }

        /// <summary>
        /// Adds one caption and its value label as row <paramref name="row"/> of the table.
        /// </summary>
        private Label AddRow(int row, string caption)
        {
            var captionLabel = new Label
            {
                AutoSize = true,
                Font = new System.Drawing.Font("Verdana", 8F),
                Name = "lblCaption" + row,
                Text = caption
            };
            var valueLabel = new Label
            {
                AutoSize = true,
                Font = new System.Drawing.Font("Verdana", 8F),
                Name = "lblValue" + row
            };
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(captionLabel, 0, row);
            tableLayoutPanel1.Controls.Add(valueLabel, 1, row);
            return valueLabel;
        }

        private void InitializeComponent()
        {
            groupBoxLcu2071 = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBoxLcu2071.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxLcu2071
            // 
            groupBoxLcu2071.Controls.Add(tableLayoutPanel1);
            groupBoxLcu2071.Dock = DockStyle.Fill;
            groupBoxLcu2071.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxLcu2071.Location = new System.Drawing.Point(0, 0);
            groupBoxLcu2071.Name = "groupBoxLcu2071";
            groupBoxLcu2071.Size = new System.Drawing.Size(380, 105);
            groupBoxLcu2071.TabIndex = 0;
            groupBoxLcu2071.TabStop = false;
            groupBoxLcu2071.WidgetStatus = BorderStatus.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.Size = new System.Drawing.Size(374, 86);
            tableLayoutPanel1.TabIndex = 0;
            lblRedValue = AddRow(0, "Red scene:");
            lblPurpleValue = AddRow(1, "Purple scene:");
            lblGreenValue = AddRow(2, "Green scene:");
            lblYellowValue = AddRow(3, "Yellow scene:");
            // 
            // Lcu2071Summary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxLcu2071);
            Name = "Lcu2071Summary";
            Size = new System.Drawing.Size(380, 105);
            groupBoxLcu2071.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
