using FeatureClo;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of CLO HID: enabled and the reset of the working hours. Values are read once, in the constructor.
    /// </summary>
    internal class CloHidSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly CloHidViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpCloHid;
        private ZentevikGroupBox grpCloHid;

        /// <summary>
        /// Captions of the rows, in row order.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Reset:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CloHidSummary"/> class.
        /// </summary>
        public CloHidSummary(CloHidViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpCloHid.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = YesNo(_viewModel.Reset.Value);
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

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
            tlpCloHid = new TableLayoutPanel();
            grpCloHid = new ZentevikGroupBox();
            tlpCloHid.SuspendLayout();
            grpCloHid.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCloHid
            // 
            tlpCloHid.ColumnCount = 2;
            tlpCloHid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpCloHid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCloHid.RowCount = Captions.Length + 2;
            tlpCloHid.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpCloHid.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpCloHid.Controls.Add(lblValues[row], 1, row + 1);
                tlpCloHid.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpCloHid.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCloHid.Dock = DockStyle.Fill;
            tlpCloHid.Name = "tlpCloHid";
            tlpCloHid.TabIndex = 0;
            // 
            // grpCloHid
            // 
            grpCloHid.Controls.Add(tlpCloHid);
            grpCloHid.Dock = DockStyle.Fill;
            grpCloHid.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCloHid.Name = "grpCloHid";
            grpCloHid.TabStop = false;
            grpCloHid.Text = "CLO HID";
            grpCloHid.WidgetStatus = BorderStatus.Default;
            // 
            // CloHidSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCloHid);
            Name = "CloHidSummary";
            Size = new System.Drawing.Size(258, 79);
            tlpCloHid.ResumeLayout(false);
            tlpCloHid.PerformLayout();
            grpCloHid.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
