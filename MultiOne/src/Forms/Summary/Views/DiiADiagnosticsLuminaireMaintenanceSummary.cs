using System.Drawing;
using System.Windows.Forms;
using FeatureDiagnostics.DiiA;
using FeatureGenerics.ViewModel;
using LordeMex;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Summary of the DiiA luminaire maintenance data: one row per parameter, its readable name and
    /// the value as the view shows it (scaled by the view model's factors, empty for the mask value).
    /// </summary>
    internal class DiiADiagnosticsLuminaireMaintenanceSummary : SummaryBase
    {
        private const int RowHeight = 20;
        private const byte MaskRatedMedianValue = 255;
        private const short MaskInternalControlGearValue = 195;
        private const ushort MaskRatedMedianUsefulLightSourceValue = 65535;
        private readonly DiiADiagnosticsLuminaireMaintenanceViewModel _viewModel;
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;

        internal DiiADiagnosticsLuminaireMaintenanceSummary(DiiADiagnosticsLuminaireMaintenanceViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;
            zentevikGroupBox1.Text = FeatureSet.DiiADiagnosticsLuminaireMaintenance.ShortName;
            InitValues();
        }

        protected sealed override void InitValues()
        {
            tableLayoutPanel1.Controls.Clear();
            tableLayoutPanel1.RowStyles.Clear();
            tableLayoutPanel1.RowCount = 3;
            var life = _viewModel.RatedMedianUsefulLifeOfLuminaire;
            var temperature = _viewModel.InternalControlGearReferenceTemperature;
            var starts = _viewModel.RatedMedianUsefulLightSourceStarts;
            AddRow(0, life, life.Value == MaskRatedMedianValue ? string.Empty : (life.Value * _viewModel.RatedMedianUsefulLifeOfLuminaireMultiplyFactor).ToString());
            AddRow(1, temperature, temperature.Value == MaskInternalControlGearValue ? string.Empty : temperature.Value.ToString());
            AddRow(2, starts, starts.Value == MaskRatedMedianUsefulLightSourceValue ? string.Empty : (starts.Value * _viewModel.RatedMedianUsefulLightSourceStartsMultiplyFactor).ToString());
            tableLayoutPanel1.Height = 3 * RowHeight;
            zentevikGroupBox1.Height = tableLayoutPanel1.Bottom + 6;
            this.Height = zentevikGroupBox1.Height;
        }

        /// <summary>
        /// The unit follows the value only when there is a value and the parameter has a unit.
        /// </summary>
        private void AddRow(int row, Parameter parameter, string value)
        {
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
            tableLayoutPanel1.Controls.Add(CreateLabel(parameter.ReadableName + ":"), 0, row);
            tableLayoutPanel1.Controls.Add(CreateLabel(string.IsNullOrEmpty(value) || string.IsNullOrEmpty(parameter.Unit) ? value : value + " " + parameter.Unit), 1, row);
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
            zentevikGroupBox1.Size = new Size(274, 76);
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
            tableLayoutPanel1.Size = new Size(269, 60);
            tableLayoutPanel1.TabIndex = 1;
            // DiiADiagnosticsLuminaireMaintenanceSummary
            this.Controls.Add(zentevikGroupBox1);
            this.Name = "DiiADiagnosticsLuminaireMaintenanceSummary";
            this.Size = new Size(276, 70);
            zentevikGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
