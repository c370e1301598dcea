using System.Drawing;
using System.Windows.Forms;
using FeatureCodedMains;
using FeatureGenerics.ViewModel;
using LordeMex;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Summary of mains-coded dimming: one row per view model parameter, its readable name and
    /// its value, in the order the view model holds them.
    /// </summary>
    internal class CodedMainsSummary : SummaryBase
    {
        private const int RowHeight = 20;
        private readonly CodedMainsViewModel _viewModel;
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;

        internal CodedMainsSummary(CodedMainsViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;
            zentevikGroupBox1.Text = FeatureSet.CodedMains.ShortName;
            InitValues();
        }

        protected sealed override void InitValues()
        {
            tableLayoutPanel1.Controls.Clear();
            tableLayoutPanel1.RowStyles.Clear();
            tableLayoutPanel1.RowCount = _viewModel.Parameters.Count;
            var row = 0;
            foreach (var parameter in _viewModel.Parameters.Values)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
                tableLayoutPanel1.Controls.Add(CreateLabel(parameter.ReadableName + ":"), 0, row);
                tableLayoutPanel1.Controls.Add(CreateLabel(ValueText(parameter)), 1, row);
                row++;
            }
            tableLayoutPanel1.Height = row * RowHeight;
            zentevikGroupBox1.Height = tableLayoutPanel1.Bottom + 6;
            this.Height = zentevikGroupBox1.Height;
        }

        /// <summary>
        /// On/off values read Yes or No; the others show their value and unit.
        /// </summary>
        private static string ValueText(Parameter parameter)
        {
            if (parameter is Parameter<bool> flag)
            {
                return flag.Value ? SummaryStrings.Yes : SummaryStrings.No;
            }
            return string.IsNullOrEmpty(parameter.Unit) ? parameter.ToString() : parameter + " " + parameter.Unit;
        }

        private static ZentevikLabel CreateLabel(string text)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = Color.FromArgb(255, 255, 255),
                Font = new Font("Verdana", 8F),
                ForeColor = Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        #region "Designer"
        private void InitializeComponent()
        {
            zentevikGroupBox1 = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            zentevikGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // zentevikGroupBox1
            zentevikGroupBox1.Controls.Add(tableLayoutPanel1);
            zentevikGroupBox1.Font = new Font("Verdana", 8F, FontStyle.Bold);
            zentevikGroupBox1.Location = new Point(0, 0);
            zentevikGroupBox1.Name = "zentevikGroupBox1";
            zentevikGroupBox1.Size = new Size(274, 56);
            zentevikGroupBox1.TabIndex = 1;
            zentevikGroupBox1.TabStop = false;
            zentevikGroupBox1.Text = "zentevikGroupBox1";
            zentevikGroupBox1.WidgetStatus = BorderStatus.Normal;
            // tableLayoutPanel1
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 104F));
            tableLayoutPanel1.Location = new Point(0, 19);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Size = new Size(269, 25);
            tableLayoutPanel1.TabIndex = 1;
            // CodedMainsSummary
            this.Controls.Add(zentevikGroupBox1);
            this.Name = "CodedMainsSummary";
            this.Size = new Size(276, 50);
            zentevikGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
