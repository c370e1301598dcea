using FeatureLanralinMultiChannel;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the multi channel Lanralin feature: the enabled state and the current of
    /// each active channel. Values are read once, when InitValues runs.
    /// </summary>
    internal class LanralinMultiChannelSummary : SummaryBase
    {
        #region Data Members

        private readonly LanralinMultiChannelViewModel _viewModel;

        private TableLayoutPanel tlpLanralin;
        private ZentevikGroupBox grpLanralin;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LanralinMultiChannelSummary"/> class.
        /// </summary>
        public LanralinMultiChannelSummary(LanralinMultiChannelViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpLanralin.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// One row for the enabled state, then one row per active channel, numbered from 1;
        /// channels beyond NumberOfActiveChannels are not shown.
        /// </summary>
        protected sealed override void InitValues()
        {
            tlpLanralin.Controls.Clear();
            tlpLanralin.RowStyles.Clear();
            tlpLanralin.RowCount = 0;

            AddRow("Enabled:", _viewModel.FeatureEnabled ? SummaryStrings.Yes : SummaryStrings.No);
            for (int i = 0; i < _viewModel.NumberOfActiveChannels.Value && i < _viewModel.Currents.Parameters.Count; i++)
            {
                AddRow($"Channel {i + 1}:", $"{_viewModel.Currents.Parameters[i].Channel.Value} {SummaryStrings.MilliAmpere}");
            }

            // The group box header and margins take 31 pixels above and below the rows.
            Height = 31 + tlpLanralin.RowCount * 20;
        }

        #endregion

        #region Private Methods

        private void AddRow(string name, string value)
        {
            int row = tlpLanralin.RowCount;
            tlpLanralin.RowCount = row + 1;
            tlpLanralin.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpLanralin.Controls.Add(CreateLabel(name), 0, row);
            tlpLanralin.Controls.Add(CreateLabel(value), 1, row);
        }

        private static ZentevikLabel CreateLabel(string text)
        {
            return new LordeMex.ZentevikLabel
            {
                AutoSize = true,
                BackColor = System.Drawing.Color.FromArgb(255, 255, 255),
                Dock = System.Windows.Forms.DockStyle.Fill,
                Font = new System.Drawing.Font("Verdana", 8F),
                ForeColor = System.Drawing.Color.FromArgb(75, 75, 75),
                Text = text,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            tlpLanralin = new System.Windows.Forms.TableLayoutPanel();
            grpLanralin = new LordeMex.ZentevikGroupBox();
            tlpLanralin.SuspendLayout();
            grpLanralin.SuspendLayout();
            SuspendLayout();
            // 
            // tlpLanralin
            // 
            tlpLanralin.ColumnCount = 2;
            tlpLanralin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tlpLanralin.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpLanralin.Location = new System.Drawing.Point(3, 16);
            tlpLanralin.Name = "tlpLanralin";
            tlpLanralin.Size = new System.Drawing.Size(252, 92);
            tlpLanralin.TabIndex = 0;
            // 
            // grpLanralin
            // 
            grpLanralin.Controls.Add(tlpLanralin);
            grpLanralin.Dock = System.Windows.Forms.DockStyle.Fill;
            grpLanralin.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpLanralin.Location = new System.Drawing.Point(0, 0);
            grpLanralin.Name = "grpLanralin";
            grpLanralin.Size = new System.Drawing.Size(258, 111);
            grpLanralin.TabIndex = 2;
            grpLanralin.TabStop = false;
            grpLanralin.Text = "Lanralin multi channel";
            grpLanralin.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // LanralinMultiChannelSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpLanralin);
            Name = "LanralinMultiChannelSummary";
            Size = new System.Drawing.Size(258, 111);
            tlpLanralin.ResumeLayout(false);
            tlpLanralin.PerformLayout();
            grpLanralin.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
