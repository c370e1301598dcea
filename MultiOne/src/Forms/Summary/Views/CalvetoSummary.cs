using AlveRia;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the CALVETO value. The value is read once, in the constructor.
    /// </summary>
    internal class CalvetoSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly CALVETOViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpCalveto;
        private ZentevikGroupBox grpCalveto;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Value:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CalvetoSummary"/> class.
        /// </summary>
        public CalvetoSummary(CALVETOViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCalveto.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = $"{_viewModel.CALVETOValue.Value} {_viewModel.CALVETOValue.Unit}";
        }

        #endregion

        #region Private Methods

        private static ZentevikLabel NewLabel(string name, int tabIndex, string text = null)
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
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpCalveto = new TableLayoutPanel();
            grpCalveto = new ZentevikGroupBox();
            tlpCalveto.SuspendLayout();
            grpCalveto.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCalveto
            // 
            tlpCalveto.ColumnCount = 2;
            tlpCalveto.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpCalveto.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCalveto.RowCount = Captions.Length + 2;
            tlpCalveto.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpCalveto.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpCalveto.Controls.Add(lblValues[row], 1, row + 1);
                tlpCalveto.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpCalveto.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCalveto.Dock = DockStyle.Fill;
            tlpCalveto.Name = "tlpCalveto";
            tlpCalveto.TabIndex = 0;
            // 
            // grpCalveto
            // 
            grpCalveto.Controls.Add(tlpCalveto);
            grpCalveto.Dock = DockStyle.Fill;
            grpCalveto.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCalveto.Name = "grpCalveto";
            grpCalveto.TabStop = false;
            grpCalveto.Text = "CALVETO";
            grpCalveto.WidgetStatus = BorderStatus.Default;
            // 
            // CalvetoSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCalveto);
            Name = "CalvetoSummary";
            Size = new System.Drawing.Size(258, 211);
            tlpCalveto.ResumeLayout(false);
            tlpCalveto.PerformLayout();
            grpCalveto.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
