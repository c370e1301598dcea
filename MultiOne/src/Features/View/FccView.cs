using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureFcc;
using FeatureGenerics.ViewModel;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the FCC radio test: whether the test runs, its test id, the ZigBee channel, the
    /// transmit power and the light level. No LordeMex control exists for this feature, so the view
    /// holds the widgets itself.
    /// </summary>
    internal class FccView : ViewBase
    {
        private readonly FccViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private TableLayoutPanel _table;
        private ZentevikCheckBox _chkEnabled;
        private ZentevikComboBox _cboTestId;
        private ZentevikComboBox _cboZigBeeChannel;
        private ZentevikNumericUpDown _nudTxPower;
        private ZentevikNumericUpDown _nudLightLevel;

        /// <summary>
        /// True while the view fills its widgets, so their change events are not written back.
        /// </summary>
        private bool _filling;

        internal FccView(FccViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            _chkEnabled.CheckChangedEvent -= EnabledChanged;
            _cboTestId.SelectedIndexChanged -= TestIdChanged;
            _cboZigBeeChannel.SelectedIndexChanged -= ZigBeeChannelChanged;
            _nudTxPower.ValueChanged -= TxPowerChanged;
            _nudLightLevel.ValueChanged -= LightLevelChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _filling = true;

            _chkEnabled.Checked = _viewModel.FeatureEnabled;

            Select(_cboTestId, _viewModel.TestId);
            Select(_cboZigBeeChannel, _viewModel.ZigBeeChannel);
            Show(_nudTxPower, _viewModel.TxPower);
            Show(_nudLightLevel, _viewModel.LightLevel);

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

            _cboTestId = AddComboBox(_viewModel.TestId, FccViewModelDefaults.FccTestIds, 1);
            _cboZigBeeChannel = AddComboBox(_viewModel.ZigBeeChannel, FccViewModelDefaults.FccZigbeeChannels, 2);
            _nudTxPower = AddNumeric(_viewModel.TxPower, 3);
            _nudLightLevel = AddNumeric(_viewModel.LightLevel, 4);

            Controls.Add(_table);

            PutValuesInView();
            InitializePrivileges();

            _chkEnabled.CheckChangedEvent += EnabledChanged;
            _cboTestId.SelectedIndexChanged += TestIdChanged;
            _cboZigBeeChannel.SelectedIndexChanged += ZigBeeChannelChanged;
            _nudTxPower.ValueChanged += TxPowerChanged;
            _nudLightLevel.ValueChanged += LightLevelChanged;
        }

        private ZentevikComboBox AddComboBox(Parameter<int> parameter, Dictionary<int, string> choices, int row)
        {
            _table.Controls.Add(new Label { Text = parameter.ReadableName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);

            // The key is the value the parameter takes, the text is shown.
            var comboBox = new ZentevikComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                ValueMember = "Key",
                DisplayMember = "Value",
                DataSource = choices.ToList()
            };
            _table.Controls.Add(comboBox, 1, row);
            return comboBox;
        }

        private ZentevikNumericUpDown AddNumeric(Parameter<int> parameter, int row)
        {
            _table.Controls.Add(new Label { Text = parameter.ReadableName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);

            var numeric = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
            _table.Controls.Add(numeric, 1, row);
            return numeric;
        }

        /// <summary>
        /// Selects the parameter's value; a value the list does not hold selects nothing.
        /// </summary>
        private static void Select(ZentevikComboBox comboBox, Parameter<int> parameter)
        {
            comboBox.WidgetStatus = parameter.Status.ParameterStatusToBorderStatus();

            if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(choice => choice.Key == parameter.Value))
                comboBox.SelectedValue = parameter.Value;
            else
                comboBox.SelectedIndex = -1;
        }

        /// <summary>
        /// The limits are set before the value, so the value is checked against the current range.
        /// </summary>
        private static void Show(ZentevikNumericUpDown numeric, Parameter<int> parameter)
        {
            numeric.WidgetStatus = parameter.Status.ParameterStatusToBorderStatus();
            numeric.Minimum = parameter.Min;
            numeric.Maximum = parameter.Max;
            numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, parameter.Value));
        }

        private void InitializePrivileges()
        {
            _chkEnabled.Enabled = _privileges.OperationAllowedOnFeature(Feature.Fcc, FeatureOperation.EnabledModify);

            bool configuring = _privileges.OperationAllowedOnFeature(Feature.Fcc, FeatureOperation.ConfigurationModify);
            _cboTestId.Enabled = configuring;
            _cboZigBeeChannel.Enabled = configuring;
            _nudTxPower.Enabled = configuring;
            _nudLightLevel.Enabled = configuring;
        }

        private void EnabledChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.FeatureEnabled = _chkEnabled.Checked;
        }

        private void TestIdChanged(object sender, EventArgs e)
        {
            if (!_filling && _cboTestId.SelectedValue is int value)
                _viewModel.TestId.Value = value;
        }

        private void ZigBeeChannelChanged(object sender, EventArgs e)
        {
            if (!_filling && _cboZigBeeChannel.SelectedValue is int value)
                _viewModel.ZigBeeChannel.Value = value;
        }

        private void TxPowerChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.TxPower.Value = (int)_nudTxPower.Value;
        }

        private void LightLevelChanged(object sender, EventArgs e)
        {
            if (!_filling)
                _viewModel.LightLevel.Value = (int)_nudLightLevel.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "FccView";
            ResumeLayout(false);
        }
    }
}
