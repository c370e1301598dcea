using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureComBox;
using FeatureGenerics.ViewModel;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the ComBox settings: switching, photocell on and off levels, lamp life time,
    /// dimming interface, number of drivers and lamps, lamp technology, lux/lum gain and the
    /// invalbeto luminaire. The view holds the widgets itself, one per view model parameter.
    /// </summary>
    internal class ComBoxView : ViewBase
    {
        private readonly ComBoxViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private TableLayoutPanel _table;
        private ZentevikCheckBox _chkEnabled;
        private ZentevikComboBox _cboSwitching;

        /// <summary>
        /// One numeric field per int parameter other than Switching.
        /// </summary>
        private readonly Dictionary<ZentevikNumericUpDown, Func<Parameter<int>>> _numerics =
            new Dictionary<ZentevikNumericUpDown, Func<Parameter<int>>>();

        /// <summary>
        /// True while the view fills its widgets, so their change events are not written back.
        /// </summary>
        private bool _filling;

        internal ComBoxView(ComBoxViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            _chkEnabled.CheckChangedEvent -= EnabledChanged;
            _cboSwitching.SelectedIndexChanged -= SwitchingChanged;
            foreach (var numeric in _numerics.Keys)
            {
                numeric.ValueChanged -= NumericChanged;
            }
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _filling = true;

            _chkEnabled.Visible = _viewModel.HasEnabled;
            _chkEnabled.Checked = _viewModel.FeatureEnabled;

            // The model is read through the view model at each call, since Copy replaces values.
            _cboSwitching.WidgetStatus = _viewModel.Switching.Status.ParameterStatusToBorderStatus();
            if (((List<KeyValuePair<int, string>>)_cboSwitching.DataSource).Any(choice => choice.Key == _viewModel.Switching.Value))
                _cboSwitching.SelectedValue = _viewModel.Switching.Value;
            else
                _cboSwitching.SelectedIndex = -1;

            // The limits are set before the value, so the value is checked against the current range.
            foreach (var pair in _numerics)
            {
                Parameter<int> parameter = pair.Value();
                pair.Key.WidgetStatus = parameter.Status.ParameterStatusToBorderStatus();
                pair.Key.Minimum = parameter.Min;
                pair.Key.Maximum = parameter.Max;
                pair.Key.Value = Math.Max(pair.Key.Minimum, Math.Min(pair.Key.Maximum, parameter.Value));
            }

            _filling = false;
        }

        private void AddControls()
        {
            if (Controls.Contains(_table))
            {
                return;
            }

            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));

            _chkEnabled = new ZentevikCheckBox { LabelText = _viewModel.ReadableName, Width = 200, Height = 24 };
            _table.Controls.Add(_chkEnabled, 0, 0);
            _table.SetColumnSpan(_chkEnabled, 2);

            _table.Controls.Add(new Label { Text = _viewModel.Switching.ReadableName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            // The key is the value the parameter takes, the text is shown.
            _cboSwitching = new ZentevikComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                ValueMember = "Key",
                DisplayMember = "Value",
                DataSource = ComBoxViewModelDefaults.SwitchingOptions.ToList()
            };
            _table.Controls.Add(_cboSwitching, 1, 1);

            AddNumeric(() => _viewModel.PhotocellOnLevel);
            AddNumeric(() => _viewModel.PhotocellOffLevel);
            AddNumeric(() => _viewModel.LampLifeTime);
            AddNumeric(() => _viewModel.DimmingInterface);
            AddNumeric(() => _viewModel.NumberOfDrivers);
            AddNumeric(() => _viewModel.NumberOfLamps);
            AddNumeric(() => _viewModel.LampTechnology);
            AddNumeric(() => _viewModel.LuxLumGain);
            AddNumeric(() => _viewModel.InvalbetoLuminaire);

            Controls.Add(_table);

            PutValuesInView();
            InitializePrivileges();

            _chkEnabled.CheckChangedEvent += EnabledChanged;
            _cboSwitching.SelectedIndexChanged += SwitchingChanged;
            foreach (var numeric in _numerics.Keys)
            {
                numeric.ValueChanged += NumericChanged;
            }
        }

        private void AddNumeric(Func<Parameter<int>> parameter)
        {
            int row = _numerics.Count + 2;
            _table.Controls.Add(new Label { Text = parameter().ReadableName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);

            var numeric = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
            _table.Controls.Add(numeric, 1, row);
            _numerics.Add(numeric, parameter);
        }

        private void InitializePrivileges()
        {
            _chkEnabled.Enabled = _privileges.OperationAllowedOnFeature(Feature.ComBox, FeatureOperation.EnabledModify);

            bool configuring = _privileges.OperationAllowedOnFeature(Feature.ComBox, FeatureOperation.ConfigurationModify);
            _cboSwitching.Enabled = configuring;
            foreach (var numeric in _numerics.Keys)
            {
                numeric.Enabled = configuring;
            }
        }

        private void EnabledChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.FeatureEnabled = _chkEnabled.Checked;
        }

        private void SwitchingChanged(object sender, EventArgs e)
        {
            if (!_filling && _cboSwitching.SelectedValue is int value)
                _viewModel.Switching.Value = value;
        }

        private void NumericChanged(object sender, EventArgs e)
        {
            var numeric = (ZentevikNumericUpDown)sender;
            if (!_filling)
                _numerics[numeric]().Value = (int)numeric.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "ComBoxView";
            ResumeLayout(false);
        }
    }
}
