using FeatureEol;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of Eol. The values are read once, in the constructor.
    /// </summary>
    internal class EolSummary : SummaryBase
    {
        #region Data Members

        private readonly EOLViewModel _viewModel;

        private ZentevikLabel lblEnabled;
        private ZentevikLabel lblEnabledValue;
        private ZentevikLabel lblEOLValue;
        private ZentevikLabel lblEOLValueValue;
        private TableLayoutPanel tlpEol;
        private ZentevikGroupBox grpEol;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EolSummary"/> class.
        /// </summary>
        public EolSummary(EOLViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpEol.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblEnabled.Text = $"{_viewModel.ReadableName}:";
            lblEnabledValue.Text = _viewModel.FeatureEnabled ? SummaryStrings.Enabled : SummaryStrings.Disabled;
            lblEOLValue.Text = $"{_viewModel.EOLValue.ReadableName}:";
            lblEOLValueValue.Text = $"{_viewModel.EOLValue.Value} {_viewModel.EOLValue.Unit}";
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
            lblEnabled = NewLabel("lblEnabled", 0);
            lblEnabledValue = NewLabel("lblEnabledValue", 1);
            lblEOLValue = NewLabel("lblEOLValue", 2);
            lblEOLValueValue = NewLabel("lblEOLValueValue", 3);
            tlpEol = new TableLayoutPanel();
            grpEol = new ZentevikGroupBox();
            tlpEol.SuspendLayout();
            grpEol.SuspendLayout();
            SuspendLayout();
            // 
            // tlpEol
            // 
            tlpEol.ColumnCount = 2;
            tlpEol.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tlpEol.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpEol.Controls.Add(lblEnabled, 0, 1);
            tlpEol.Controls.Add(lblEnabledValue, 1, 1);
            tlpEol.Controls.Add(lblEOLValue, 0, 2);
            tlpEol.Controls.Add(lblEOLValueValue, 1, 2);
            tlpEol.Dock = DockStyle.Fill;
            tlpEol.Name = "tlpEol";
            tlpEol.RowCount = 4;
            tlpEol.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            tlpEol.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpEol.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpEol.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpEol.TabIndex = 0;
            // 
            // grpEol
            // 
            grpEol.Controls.Add(tlpEol);
            grpEol.Dock = DockStyle.Fill;
            grpEol.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpEol.Name = "grpEol";
            grpEol.TabStop = false;
            grpEol.Text = "Eol";
            grpEol.WidgetStatus = BorderStatus.Default;
            // 
            // EolSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpEol);
            Name = "EolSummary";
            Size = new System.Drawing.Size(258, 71);
            tlpEol.ResumeLayout(false);
            tlpEol.PerformLayout();
            grpEol.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
