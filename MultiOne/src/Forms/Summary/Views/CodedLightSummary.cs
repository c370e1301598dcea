using System.Drawing;
using System.Windows.Forms;
using FeatureCodedLight;
using LordeMex;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Summary of coded light: one row telling whether the feature is enabled.
    /// </summary>
    internal class CodedLightSummary : SummaryBase
    {
        private readonly CodedLightViewModel _viewModel;
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblEnabled;
        private ZentevikLabel EnabledPlaceHolder;

        internal CodedLightSummary(CodedLightViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;
            zentevikGroupBox1.Text = FeatureSet.CodedLight.ShortName;
            InitValues();
        }

        protected sealed override void InitValues()
        {
            lblEnabled.Text = SummaryStrings.EnabledAndSemiColumn;
            EnabledPlaceHolder.Text = _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No;
        }

        #region "Designer"
        private void InitializeComponent()
        {
            zentevikGroupBox1 = new ZentevikGroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblEnabled = new ZentevikLabel();
            EnabledPlaceHolder = new ZentevikLabel();
            zentevikGroupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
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
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 132F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 132F));
            tableLayoutPanel1.Controls.Add(lblEnabled, 0, 0);
            tableLayoutPanel1.Controls.Add(EnabledPlaceHolder, 1, 0);
            tableLayoutPanel1.Location = new Point(0, 19);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.Size = new Size(269, 25);
            tableLayoutPanel1.TabIndex = 1;
            // lblEnabled
            lblEnabled.AutoSize = true;
            lblEnabled.BackColor = Color.FromArgb(255, 255, 255);
            lblEnabled.Font = new Font("Verdana", 8F);
            lblEnabled.ForeColor = Color.FromArgb(75, 75, 75);
            lblEnabled.Location = new Point(3, 0);
            lblEnabled.Name = "lblEnabled";
            lblEnabled.Size = new Size(123, 13);
            lblEnabled.TabIndex = 0;
            lblEnabled.TextAlign = ContentAlignment.MiddleLeft;
            // EnabledPlaceHolder
            EnabledPlaceHolder.AutoSize = true;
            EnabledPlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            EnabledPlaceHolder.Font = new Font("Verdana", 8F);
            EnabledPlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            EnabledPlaceHolder.Location = new Point(135, 0);
            EnabledPlaceHolder.Name = "EnabledPlaceHolder";
            EnabledPlaceHolder.Size = new Size(131, 13);
            EnabledPlaceHolder.TabIndex = 2;
            EnabledPlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // CodedLightSummary
            this.Controls.Add(zentevikGroupBox1);
            this.Name = "CodedLightSummary";
            this.Size = new Size(276, 50);
            zentevikGroupBox1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
