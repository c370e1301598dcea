using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureLcu2070;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the four LCU2070 colour group settings, one row each, shown by the
    /// names the supported group values carry.
    /// </summary>
    internal class Lcu2070Summary : SummaryBase
    {
        private readonly Lcu2070ViewModel _viewModel;

        private ZentevikGroupBox groupBoxLcu2070;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblRedValue;
        private Label lblPurpleValue;
        private Label lblGreenValue;
        private Label lblYellowValue;

        public Lcu2070Summary(Lcu2070ViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;

            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            groupBoxLcu2070.Text = _viewModel.ReadableName;

            InitValues();
        }

        protected sealed override void InitValues()
        {
            lblRedValue.Text = GroupText(_viewModel.RedGroupSettings);
            lblPurpleValue.Text = GroupText(_viewModel.PurpleGroupSettings);
            lblGreenValue.Text = GroupText(_viewModel.GreenGroupSettings);
            lblYellowValue.Text = GroupText(_viewModel.YellowGroupSettings);
        }

        /// <summary>
        /// The name the value has in the supported list, or the plain number if it has none.
        /// </summary>
        private static string GroupText(Parameter<byte> parameter)
        {
            string text;
            Dictionary<byte, string> groupSettings = Lcu2070ViewModelDefaults.GroupSettings;
            return groupSettings.TryGetValue(parameter.Value, out text) ? text : parameter.Value.ToString();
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
            groupBoxLcu2070 = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBoxLcu2070.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxLcu2070
            // 
            groupBoxLcu2070.Controls.Add(tableLayoutPanel1);
            groupBoxLcu2070.Dock = DockStyle.Fill;
            groupBoxLcu2070.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxLcu2070.Location = new System.Drawing.Point(0, 0);
            groupBoxLcu2070.Name = "groupBoxLcu2070";
            groupBoxLcu2070.Size = new System.Drawing.Size(380, 105);
            groupBoxLcu2070.TabIndex = 0;
            groupBoxLcu2070.TabStop = false;
            groupBoxLcu2070.WidgetStatus = BorderStatus.Default;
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
            lblRedValue = AddRow(0, _viewModel.RedGroupSettings.ReadableName + ":");
            lblPurpleValue = AddRow(1, _viewModel.PurpleGroupSettings.ReadableName + ":");
            lblGreenValue = AddRow(2, _viewModel.GreenGroupSettings.ReadableName + ":");
            lblYellowValue = AddRow(3, _viewModel.YellowGroupSettings.ReadableName + ":");
            // 
            // Lcu2070Summary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxLcu2070);
            Name = "Lcu2070Summary";
            Size = new System.Drawing.Size(380, 105);
            groupBoxLcu2070.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
