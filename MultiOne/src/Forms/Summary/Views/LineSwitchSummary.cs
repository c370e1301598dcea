using FeatureGenerics.ViewModel;
using FeatureLineSwitch;
using LordeMex;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the line switch: enabled, active and inactive level, and the fade and
    /// level two values when the feature offers them. Values are read once, in the constructor.
    /// </summary>
    internal class LineSwitchSummary : SummaryBase
    {
        #region Data Members

        private const float ROW_HEIGHT = 20F;

        private readonly LineSwitchViewModel _viewModel;

        private ZentevikLabel[] lblValues;
        private TableLayoutPanel tlpLineSwitch;
        private ZentevikGroupBox grpLineSwitch;

        /// <summary>
        /// Captions of the rows, in row order; rows 3 to 5 are the fade values and rows 6 to 8 the
        /// level two values.
        /// </summary>
        private static readonly string[] Captions =
        {
            "Enabled:", "Active level:", "Inactive level:", "Fade on time:", "Switch off delay:",
            "Fade off time:", "Level two enabled:", "Level two:", "Level two delay:"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LineSwitchSummary"/> class.
        /// </summary>
        public LineSwitchSummary(LineSwitchViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            grpLineSwitch.Text = _viewModel.ReadableName;

            InitValues();
        }

        #endregion

        #region Protected Methods

        protected sealed override void InitValues()
        {
            lblValues[0].Text = YesNo(_viewModel.FeatureEnabled);
            lblValues[1].Text = WithUnit(_viewModel.HighVoltageLevel);
            lblValues[2].Text = WithUnit(_viewModel.LowVoltageLevel);

            // Rows of settings the feature does not offer are collapsed, not filled.
            for (var row = 3; row <= 5; row++)
            {
                ShowRow(row, _viewModel.HasFadeValues);
            }
            if (_viewModel.HasFadeValues)
            {
                lblValues[3].Text = WithUnit(_viewModel.FadeOnTime);
                lblValues[4].Text = WithUnit(_viewModel.SwitchOffDelayTime);
                lblValues[5].Text = WithUnit(_viewModel.FadeOffTime);
            }

            for (var row = 6; row <= 8; row++)
            {
                ShowRow(row, _viewModel.HasSecondEnabled);
            }
            if (_viewModel.HasSecondEnabled)
            {
                lblValues[6].Text = YesNo(_viewModel.LevelTwoEnabled.Value);
                lblValues[7].Text = WithUnit(_viewModel.LevelTwo);
                lblValues[8].Text = WithUnit(_viewModel.LevelTwoSwitchOffDelayTime);
            }
        }

        #endregion

        #region Private Methods

        private static string YesNo(bool value)
        {
            return value ? SummaryStrings.Yes : SummaryStrings.No;
        }

        private static string WithUnit(Parameter<int> parameter)
        {
            return $"{parameter.Value} {parameter.Unit}";
        }

        /// <summary>
        /// Row 0 of the table is the top margin, so caption row n is table row n + 1.
        /// </summary>
        private void ShowRow(int row, bool visible)
        {
            tlpLineSwitch.RowStyles[row + 1].Height = visible ? ROW_HEIGHT : 0F;
            tlpLineSwitch.GetControlFromPosition(0, row + 1).Visible = visible;
            lblValues[row].Visible = visible;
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
            tlpLineSwitch = new TableLayoutPanel();
            grpLineSwitch = new ZentevikGroupBox();
            tlpLineSwitch.SuspendLayout();
            grpLineSwitch.SuspendLayout();
            SuspendLayout();
            // 
            // tlpLineSwitch
            // 
            tlpLineSwitch.ColumnCount = 2;
            tlpLineSwitch.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpLineSwitch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpLineSwitch.RowCount = Captions.Length + 2;
            tlpLineSwitch.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            lblValues = new ZentevikLabel[Captions.Length];
            for (var row = 0; row < Captions.Length; row++)
            {
                lblValues[row] = NewLabel("lblValue" + row, Captions.Length + row);
                tlpLineSwitch.Controls.Add(NewLabel("lblCaption" + row, row, Captions[row]), 0, row + 1);
                tlpLineSwitch.Controls.Add(lblValues[row], 1, row + 1);
                tlpLineSwitch.RowStyles.Add(new RowStyle(SizeType.Absolute, ROW_HEIGHT));
            }
            tlpLineSwitch.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpLineSwitch.Dock = DockStyle.Fill;
            tlpLineSwitch.Name = "tlpLineSwitch";
            tlpLineSwitch.TabIndex = 0;
            // 
            // grpLineSwitch
            // 
            grpLineSwitch.Controls.Add(tlpLineSwitch);
            grpLineSwitch.Dock = DockStyle.Fill;
            grpLineSwitch.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            grpLineSwitch.Name = "grpLineSwitch";
            grpLineSwitch.TabStop = false;
            grpLineSwitch.Text = "Line switch";
            grpLineSwitch.WidgetStatus = BorderStatus.Default;
            // 
            // LineSwitchSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpLineSwitch);
            Name = "LineSwitchSummary";
            Size = new System.Drawing.Size(258, 211);
            tlpLineSwitch.ResumeLayout(false);
            tlpLineSwitch.PerformLayout();
            grpLineSwitch.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
