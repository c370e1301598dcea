using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FeatureCodedLightInjector;
using FeatureGenerics.ViewModel;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the coded light injector: the enable switch, then one row per setting of the
    /// view model, captioned with the parameter's readable name. The LordeMex control
    /// ZentevikCodedLightInjectorControl does not build, so the view holds the widgets itself.
    /// </summary>
    internal class CodedLightInjectorView : ViewBase
    {
        /// <summary>
        /// A number box with the parameter it edits and how to read and write that parameter's
        /// range and value, whatever its number type.
        /// </summary>
        private sealed class NumberRow
        {
            internal ZentevikNumericUpDown Box;
            internal Parameter Parameter;
            internal Func<decimal> Min;
            internal Func<decimal> Max;
            internal Func<decimal> Get;
            internal Action<decimal> Set;
        }

        private readonly CodedLightInjectorViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private readonly List<NumberRow> _numbers = new List<NumberRow>();
        private readonly Dictionary<ZentevikCheckBox, Parameter<bool>> _switches = new Dictionary<ZentevikCheckBox, Parameter<bool>>();

        private TableLayoutPanel _table;
        private ZentevikCheckBox _enable;
        private ZentevikTextBox _codedLightData;

        /// <summary>
        /// True while the values are copied into the widgets, so those changes are not written back.
        /// </summary>
        private bool _updating;

        internal CodedLightInjectorView(CodedLightInjectorViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_table == null)
            {
                return false;
            }

            _enable.CheckChangedEvent -= EnableChanged;
            _codedLightData.TextChanged -= CodedLightDataChanged;
            foreach (var row in _numbers)
            {
                row.Box.ValueChanged -= NumberChanged;
            }
            foreach (var box in _switches.Keys)
            {
                box.CheckChangedEvent -= SwitchChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_table == null)
            {
                return;
            }

            _updating = true;
            _enable.Checked = _viewModel.FeatureEnabled;
            foreach (var row in _numbers)
            {
                // The range is widened to hold the value, so a value outside the limits is shown
                // as it is and marked by its status.
                row.Box.Minimum = Math.Min(row.Min(), row.Get());
                row.Box.Maximum = Math.Max(row.Max(), row.Get());
                row.Box.Value = row.Get();
                row.Box.WidgetStatus = row.Parameter.Status.ParameterStatusToBorderStatus();
            }
            foreach (var pair in _switches)
            {
                pair.Key.Checked = pair.Value.Value;
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
            }
            _codedLightData.Text = _viewModel.CodedLightData.Value;
            _codedLightData.WidgetStatus = _viewModel.CodedLightData.Status.ParameterStatusToBorderStatus();
            _updating = false;
        }

        private void AddControls()
        {
            if (Controls.Contains(_table))
            {
                return;
            }

            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _enable = new ZentevikCheckBox { Dock = DockStyle.Left };
            AddRow(_viewModel.ReadableName, _enable);

            AddSwitch(_viewModel.UseCrc);
            AddByte(_viewModel.CrcPreloadValue);
            AddByte(_viewModel.Imi);
            AddByte(_viewModel.Ipi);
            AddSwitch(_viewModel.UseRandomData);
            var symbolRate = _viewModel.SymbolRate;
            AddNumber(symbolRate, () => symbolRate.Min, () => symbolRate.Max, () => symbolRate.Value, value => symbolRate.Value = (ushort)value);
            AddByte(_viewModel.ModulationDepth);
            AddByte(_viewModel.AbsRel);
            AddByte(_viewModel.DataLength);

            _codedLightData = new ZentevikTextBox { Dock = DockStyle.Fill };
            AddRow(_viewModel.CodedLightData.ReadableName, _codedLightData);

            Controls.Add(_table);

            PutValuesInView();

            // Both rights are asked once; the licence does not change while the screen is open.
            _enable.Enabled = _privileges.OperationAllowedOnFeature(Feature.CodedLightInjector, FeatureOperation.EnabledModify);
            var configuringAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedLightInjector, FeatureOperation.ConfigurationModify);
            _codedLightData.Enabled = configuringAllowed;
            foreach (var row in _numbers)
            {
                row.Box.Enabled = configuringAllowed;
            }
            foreach (var box in _switches.Keys)
            {
                box.Enabled = configuringAllowed;
            }

            _enable.CheckChangedEvent += EnableChanged;
            _codedLightData.TextChanged += CodedLightDataChanged;
            foreach (var row in _numbers)
            {
                row.Box.ValueChanged += NumberChanged;
            }
            foreach (var box in _switches.Keys)
            {
                box.CheckChangedEvent += SwitchChanged;
            }
        }

        private void AddSwitch(Parameter<bool> parameter)
        {
            var box = new ZentevikCheckBox { Dock = DockStyle.Left };
            _switches.Add(box, parameter);
            AddRow(parameter.ReadableName, box);
        }

        private void AddByte(Parameter<byte> parameter)
        {
            AddNumber(parameter, () => parameter.Min, () => parameter.Max, () => parameter.Value, value => parameter.Value = (byte)value);
        }

        private void AddNumber(Parameter parameter, Func<decimal> min, Func<decimal> max, Func<decimal> get, Action<decimal> set)
        {
            var box = new ZentevikNumericUpDown { Dock = DockStyle.Left, Width = 120 };
            _numbers.Add(new NumberRow { Box = box, Parameter = parameter, Min = min, Max = max, Get = get, Set = set });
            var unit = string.IsNullOrEmpty(parameter.Unit) ? string.Empty : " (" + parameter.Unit + ")";
            AddRow(parameter.ReadableName + unit, box);
        }

        private void AddRow(string text, Control widget)
        {
            var row = _table.RowCount;
            _table.RowCount = row + 1;
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            _table.Controls.Add(new ZentevikLabel { Dock = DockStyle.Fill, Text = text }, 0, row);
            _table.Controls.Add(widget, 1, row);
        }

        private void EnableChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.FeatureEnabled = _enable.Checked;
            }
        }

        private void NumberChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            var row = _numbers.Find(r => r.Box == sender);
            row.Set(row.Box.Value);
        }

        private void SwitchChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _switches[(ZentevikCheckBox)sender].Value = ((ZentevikCheckBox)sender).Checked;
            }
        }

        private void CodedLightDataChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.CodedLightData.Value = _codedLightData.Text;
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "CodedLightInjectorView";
            ResumeLayout(false);
        }
    }
}
