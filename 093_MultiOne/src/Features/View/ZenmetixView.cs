using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureZenmetix;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the Zenmetix lighting output: enabled, mode, polarity, the two dim levels, the
    /// fade and delay times and the output-off switch. The LordeMex Zenmetix control does not
    /// build yet, so the view holds LordeMex widgets itself.
    /// </summary>
    internal class ZenmetixView : ViewBase
    {
        private readonly ZenmetixViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Each slider with the parameter it edits.
        /// </summary>
        private readonly Dictionary<ZentevikSlider, Parameter<int>> _sliders = new Dictionary<ZentevikSlider, Parameter<int>>();

        /// <summary>
        /// Each list with the parameter it edits.
        /// </summary>
        private readonly Dictionary<ZentevikComboBox, Parameter<int>> _lists = new Dictionary<ZentevikComboBox, Parameter<int>>();

        private TableLayoutPanel _table;
        private ZentevikCheckBox _enabled;
        private ZentevikCheckBox _enableOutputOff;

        internal ZenmetixView(ZenmetixViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _enabled.CheckChangedEvent -= EnabledChanged;
            _enableOutputOff.CheckChangedEvent -= EnableOutputOffChanged;
            foreach (var slider in _sliders.Keys)
            {
                slider.ValueChangedEvent -= SliderValueChanged;
            }
            foreach (var list in _lists.Keys)
            {
                list.SelectedValueChanged -= ListSelectedValueChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            SetUpdateState(true);
            _enabled.Checked = _viewModel.FeatureEnabled;
            foreach (var pair in _lists)
            {
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
                pair.Key.SelectedValue = pair.Value.Value;
            }
            foreach (var pair in _sliders)
            {
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
                pair.Key.Value = pair.Value.Value;
            }
            _enableOutputOff.WidgetStatus = _viewModel.EnableOutputOff.Status.ParameterStatusToBorderStatus();
            _enableOutputOff.Checked = _viewModel.EnableOutputOff.Value;
            SetUpdateState(false);
        }

        private void AddControls()
        {
            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _enabled = new ZentevikCheckBox { Dock = DockStyle.Fill, LabelText = string.Empty };
            AddRow(_viewModel.ReadableName, _enabled);
            AddList(_viewModel.Mode, ZenmetixViewModelDefaults.Modes);
            // The polarity has two settings; they are listed by their number.
            AddList(_viewModel.Polarity, new Dictionary<int, string> { { 0, "0" }, { 1, "1" } });
            AddSlider(_viewModel.ActiveDimLevel);
            AddSlider(_viewModel.InactiveDimLevel);
            AddSlider(_viewModel.FadeOnTime);
            AddSlider(_viewModel.HoldOffDelay);
            AddSlider(_viewModel.FadeOffTime);
            AddSlider(_viewModel.SwitchOffDelay);
            _enableOutputOff = new ZentevikCheckBox { Dock = DockStyle.Fill, LabelText = string.Empty };
            AddRow(_viewModel.EnableOutputOff.ReadableName, _enableOutputOff);
            Controls.Add(_table);

            PutValuesInView();
            InitializePrivileges();

            _enabled.CheckChangedEvent += EnabledChanged;
            _enableOutputOff.CheckChangedEvent += EnableOutputOffChanged;
            foreach (var slider in _sliders.Keys)
            {
                slider.ValueChangedEvent += SliderValueChanged;
            }
            foreach (var list in _lists.Keys)
            {
                list.SelectedValueChanged += ListSelectedValueChanged;
            }
        }

        private void InitializePrivileges()
        {
            _enabled.Enabled = _privileges.OperationAllowedOnFeature(Feature.Zenmetix, FeatureOperation.EnabledModify);
            var configuringAllowed = _privileges.OperationAllowedOnFeature(Feature.Zenmetix, FeatureOperation.ConfigurationModify);
            _enableOutputOff.Enabled = configuringAllowed;
            foreach (Control control in _sliders.Keys.Cast<Control>().Concat(_lists.Keys))
            {
                control.Enabled = configuringAllowed;
            }
        }

        private void AddSlider(Parameter<int> parameter)
        {
            // The range is set before any value, so a stored value is never clipped to the
            // slider's default range.
            var slider = new ZentevikSlider { Dock = DockStyle.Fill, Unit = parameter.Unit ?? string.Empty };
            slider.Maximum = parameter.Max;
            slider.Minimum = parameter.Min;
            _sliders.Add(slider, parameter);
            AddRow(parameter.ReadableName, slider);
        }

        private void AddList(Parameter<int> parameter, Dictionary<int, string> entries)
        {
            var list = new ZentevikComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            list.ValueMember = nameof(KeyValuePair<int, string>.Key);
            list.DisplayMember = nameof(KeyValuePair<int, string>.Value);
            list.DataSource = entries.ToList();
            _lists.Add(list, parameter);
            AddRow(parameter.ReadableName, list);
        }

        private void AddRow(string text, Control control)
        {
            var row = _table.RowCount;
            _table.RowCount = row + 1;
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            _table.Controls.Add(new ZentevikLabel { Dock = DockStyle.Fill, Text = text }, 0, row);
            _table.Controls.Add(control, 1, row);
        }

        private void EnabledChanged(object sender, EventArgs e)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.FeatureEnabled = _enabled.Checked;
        }

        private void EnableOutputOffChanged(object sender, EventArgs e)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.EnableOutputOff.Value = _enableOutputOff.Checked;
        }

        private void SliderValueChanged(object sender, EventArgs e)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            var slider = (ZentevikSlider)sender;
            _sliders[slider].Value = slider.Value;
        }

        private void ListSelectedValueChanged(object sender, EventArgs e)
        {
            var list = (ZentevikComboBox)sender;
            if (ViewIsUpdating || !(list.SelectedValue is int))
            {
                return;
            }

            _lists[list].Value = (int)list.SelectedValue;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ZenmetixView";
            ResumeLayout(false);
        }
    }
}
