using System;
using System.Windows.Forms;
using FeatureStartFadeUpTime;
using FeatureGenerics.ViewModel;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the start-up fade time: whether the feature is enabled and the fade time, in the
    /// unit the view model gives. No LordeMex control exists for this feature, so the view holds the
    /// widgets itself.
    /// </summary>
    internal class AdjustableStartupTimeView : ViewBase
    {
        private readonly AdjustableStartupTimeViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private TableLayoutPanel _table;
        private ZentevikCheckBox _chkEnabled;
        private ZentevikNumericUpDown _nudFadeTime;
        private Label _lblUnit;

        /// <summary>
        /// True while the view fills its widgets, so their change events are not written back.
        /// </summary>
        private bool _filling;

        internal AdjustableStartupTimeView(AdjustableStartupTimeViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            _chkEnabled.CheckChangedEvent -= EnabledChanged;
            _nudFadeTime.ValueChanged -= FadeTimeChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _filling = true;

            _chkEnabled.Checked = _viewModel.FeatureEnabled;

            // The limits are set before the value, so the value is checked against the current range.
            Parameter<int> fadeTime = _viewModel.AstValue;
            _nudFadeTime.WidgetStatus = fadeTime.Status.ParameterStatusToBorderStatus();
            _nudFadeTime.Minimum = fadeTime.Min;
            _nudFadeTime.Maximum = fadeTime.Max;
            _nudFadeTime.Value = Math.Max(_nudFadeTime.Minimum, Math.Min(_nudFadeTime.Maximum, fadeTime.Value));
            _lblUnit.Text = fadeTime.Unit;

            _filling = false;
        }

        private void AddControls()
        {
            if (Controls.Contains(_table))
            {
                return;
            }

            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            _chkEnabled = new ZentevikCheckBox { LabelText = _viewModel.ReadableName, Width = 200, Height = 24 };
            _table.Controls.Add(_chkEnabled, 0, 0);
            _table.SetColumnSpan(_chkEnabled, 3);

            _table.Controls.Add(new Label { Text = _viewModel.AstValue.ReadableName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            _nudFadeTime = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
            _table.Controls.Add(_nudFadeTime, 1, 1);
            _lblUnit = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
            _table.Controls.Add(_lblUnit, 2, 1);

            Controls.Add(_table);

            PutValuesInView();
            InitializePrivileges();

            _chkEnabled.CheckChangedEvent += EnabledChanged;
            _nudFadeTime.ValueChanged += FadeTimeChanged;
        }

        private void InitializePrivileges()
        {
            _chkEnabled.Enabled = _privileges.OperationAllowedOnFeature(Feature.StartUpFadeTime, FeatureOperation.EnabledModify);
            _nudFadeTime.Enabled = _privileges.OperationAllowedOnFeature(Feature.StartUpFadeTime, FeatureOperation.ConfigurationModify);
        }

        private void EnabledChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.FeatureEnabled = _chkEnabled.Checked;
        }

        private void FadeTimeChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.AstValue.Value = (int)_nudFadeTime.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "AdjustableStartupTimeView";
            ResumeLayout(false);
        }
    }
}
