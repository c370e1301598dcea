using FeatureCodedMainsReceiver;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the coded mains receiver: its control output. The value is read once,
    /// in the constructor.
    /// </summary>
    internal class CodedMainsReceiverSummary : SummaryBase
    {
        #region Data Members

        private readonly CodedMainsReceiverViewModel _viewModel;

        private TableLayoutPanel tlpCodedMainsReceiver;
        private ZentevikGroupBox grpCodedMainsReceiver;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CodedMainsReceiverSummary"/> class.
        /// </summary>
        public CodedMainsReceiverSummary(CodedMainsReceiverViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            ViewType = SummaryViewType.RowLayout;

            grpCodedMainsReceiver.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            tlpCodedMainsReceiver.SuspendLayout();
            tlpCodedMainsReceiver.Controls.Clear();
            tlpCodedMainsReceiver.RowStyles.Clear();
            tlpCodedMainsReceiver.RowCount = 0;
            AddRow("Control output:", _viewModel.ControlOutput.Value.ToString());
            tlpCodedMainsReceiver.ResumeLayout(false);
            tlpCodedMainsReceiver.PerformLayout();
            Height = tlpCodedMainsReceiver.RowCount * 20 + 30;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpCodedMainsReceiver.RowCount++;
            tlpCodedMainsReceiver.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpCodedMainsReceiver.Controls.Add(NewLabel(name), 0, row);
            tlpCodedMainsReceiver.Controls.Add(NewLabel(value), 1, row);
        }

        private ZentevikLabel NewLabel(string text)
        {
            return new ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpCodedMainsReceiver = new TableLayoutPanel();
            grpCodedMainsReceiver = new ZentevikGroupBox();
            grpCodedMainsReceiver.SuspendLayout();
            SuspendLayout();
            // 
            // tlpCodedMainsReceiver
            // 
            tlpCodedMainsReceiver.ColumnCount = 2;
            tlpCodedMainsReceiver.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tlpCodedMainsReceiver.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCodedMainsReceiver.Dock = DockStyle.Fill;
            tlpCodedMainsReceiver.Name = "tlpCodedMainsReceiver";
            tlpCodedMainsReceiver.RowCount = 0;
            tlpCodedMainsReceiver.TabIndex = 0;
            // 
            // grpCodedMainsReceiver
            // 
            grpCodedMainsReceiver.Controls.Add(tlpCodedMainsReceiver);
            grpCodedMainsReceiver.Dock = DockStyle.Fill;
            grpCodedMainsReceiver.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpCodedMainsReceiver.Name = "grpCodedMainsReceiver";
            grpCodedMainsReceiver.TabStop = false;
            grpCodedMainsReceiver.Text = "Coded mains receiver";
            grpCodedMainsReceiver.WidgetStatus = BorderStatus.Default;
            // 
            // CodedMainsReceiverSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpCodedMainsReceiver);
            Name = "CodedMainsReceiverSummary";
            Size = new System.Drawing.Size(400, 100);
            grpCodedMainsReceiver.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
