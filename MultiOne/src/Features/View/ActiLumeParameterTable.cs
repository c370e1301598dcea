using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using LordeMex;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Table of the ActiLume views: one caption and one LordeMex widget per parameter, a number
    /// box for a whole number and a check box for a switch. The ActiLume LordeMex controls do not
    /// build, so the ActiLume views hold these widgets themselves.
    /// </summary>
    internal class ActiLumeParameterTable : TableLayoutPanel
    {
        private readonly Dictionary<ZentevikNumericUpDown, Parameter<int>> _numbers = new Dictionary<ZentevikNumericUpDown, Parameter<int>>();
        private readonly Dictionary<ZentevikCheckBox, Parameter<bool>> _switches = new Dictionary<ZentevikCheckBox, Parameter<bool>>();

        /// <summary>
        /// The group parameters whose rows are shown. A view model copy replaces its groups with
        /// new ones, and then the rows are built again. Null until the rows are first built.
        /// </summary>
        private List<Parameter> _groups;

        /// <summary>
        /// True while the values are copied into the widgets, so those changes are not written back.
        /// </summary>
        private bool _updating;

        internal ActiLumeParameterTable()
        {
            Dock = DockStyle.Top;
            AutoSize = true;
            ColumnCount = 2;
            ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250F));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        }

        internal void AddRow(string text, Parameter<int> parameter)
        {
            var box = new ZentevikNumericUpDown { Dock = DockStyle.Left, Width = 120 };
            _numbers.Add(box, parameter);
            box.ValueChanged += NumberChanged;
            AddRow(text + Unit(parameter), box);
        }

        internal void AddRow(string text, Parameter<bool> parameter)
        {
            var box = new ZentevikCheckBox { Dock = DockStyle.Left };
            _switches.Add(box, parameter);
            box.CheckChangedEvent += SwitchChanged;
            AddRow(text, box);
        }

        /// <summary>
        /// Copies each parameter's range, value and status into its widget.
        /// </summary>
        internal void PutValues()
        {
            _updating = true;
            foreach (var pair in _numbers)
            {
                // The range is widened to hold the value, so a value outside the limits is shown
                // as it is and marked by its status.
                pair.Key.Minimum = Math.Min(pair.Value.Min, pair.Value.Value);
                pair.Key.Maximum = Math.Max(pair.Value.Max, pair.Value.Value);
                pair.Key.Value = pair.Value.Value;
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
            }
            foreach (var pair in _switches)
            {
                pair.Key.Checked = pair.Value.Value;
                pair.Key.WidgetStatus = pair.Value.Status.ParameterStatusToBorderStatus();
            }
            _updating = false;
        }

        /// <summary>
        /// Lets the user change the values only when the licence allows configuring.
        /// </summary>
        internal void SetConfiguringAllowed(bool allowed)
        {
            foreach (var box in _numbers.Keys)
            {
                box.Enabled = allowed;
            }
            foreach (var box in _switches.Keys)
            {
                box.Enabled = allowed;
            }
        }

        /// <summary>
        /// True when the rows were built for these group parameters.
        /// </summary>
        internal bool ShowsGroups(IEnumerable<Parameter> groups)
        {
            return _groups != null && _groups.SequenceEqual(groups);
        }

        /// <summary>
        /// Removes all rows, to be built again for the given group parameters.
        /// </summary>
        internal void ClearRows(IEnumerable<Parameter> groups)
        {
            DetachWidgets();
            var controls = Controls.Cast<Control>().ToList();
            Controls.Clear();
            foreach (var control in controls)
            {
                control.Dispose();
            }
            _numbers.Clear();
            _switches.Clear();
            RowStyles.Clear();
            RowCount = 0;
            _groups = groups.ToList();
        }

        internal void DetachWidgets()
        {
            foreach (var box in _numbers.Keys)
            {
                box.ValueChanged -= NumberChanged;
            }
            foreach (var box in _switches.Keys)
            {
                box.CheckChangedEvent -= SwitchChanged;
            }
        }

        private static string Unit(Parameter parameter)
        {
            return string.IsNullOrEmpty(parameter.Unit) ? string.Empty : " (" + parameter.Unit + ")";
        }

        private void AddRow(string text, Control widget)
        {
            var row = RowCount;
            RowCount = row + 1;
            RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            Controls.Add(new ZentevikLabel { Dock = DockStyle.Fill, Text = text }, 0, row);
            Controls.Add(widget, 1, row);
        }

        private void NumberChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _numbers[(ZentevikNumericUpDown)sender].Value = (int)((ZentevikNumericUpDown)sender).Value;
            }
        }

        private void SwitchChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _switches[(ZentevikCheckBox)sender].Value = ((ZentevikCheckBox)sender).Checked;
            }
        }
    }
}
