using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureCodedLightPwm;
using FeatureGenerics.ViewModel;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the coded-light PWM settings: the ten duty cycles, the calibrated LED current,
    /// the reference voltage and the ten offset tables. No LordeMex control exists for this
    /// feature, so the view holds the widgets itself.
    /// </summary>
    internal class CodedLightPwmView : ViewBase
    {
        private readonly CodedLightPwmViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private TableLayoutPanel _table;
        private ZentevikCheckBox _chkEnabled;
        private DataGridView _offsetGrid;

        /// <summary>
        /// One numeric field per ushort parameter.
        /// </summary>
        private readonly Dictionary<ZentevikNumericUpDown, Func<Parameter<ushort>>> _numerics =
            new Dictionary<ZentevikNumericUpDown, Func<Parameter<ushort>>>();

        /// <summary>
        /// True while the view fills its widgets, so their change events are not written back.
        /// </summary>
        private bool _filling;

        internal CodedLightPwmView(CodedLightPwmViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        /// <summary>
        /// The offset tables in grid order, 10 % to 100 %.
        /// </summary>
        private IEnumerable<ContainerParameter<Offset>> OffsetTables => new[]
        {
            _viewModel.Offset10Percent, _viewModel.Offset20Percent, _viewModel.Offset30Percent,
            _viewModel.Offset40Percent, _viewModel.Offset50Percent, _viewModel.Offset60Percent,
            _viewModel.Offset70Percent, _viewModel.Offset80Percent, _viewModel.Offset90Percent,
            _viewModel.Offset100Percent
        };

        /// <summary>
        /// The grid row's offset and its five columns, in column order.
        /// </summary>
        private static Parameter<short>[] Columns(Offset offset) =>
            new[] { offset.MinusOne, offset.MinusH, offset.Zero, offset.PlusH, offset.PlusOne };

        protected override bool DisposeControls()
        {
            _chkEnabled.CheckChangedEvent -= EnabledChanged;
            _offsetGrid.CellValueChanged -= OffsetChanged;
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

            // The limits are set before the value, so the value is checked against the current range.
            foreach (var pair in _numerics)
            {
                Parameter<ushort> parameter = pair.Value();
                pair.Key.WidgetStatus = parameter.Status.ParameterStatusToBorderStatus();
                pair.Key.Minimum = parameter.Min;
                pair.Key.Maximum = parameter.Max;
                pair.Key.Value = Math.Max(pair.Key.Minimum, Math.Min(pair.Key.Maximum, parameter.Value));
            }

            // One grid row per offset row; the rows are rebuilt, since Copy can replace the lists.
            _offsetGrid.Rows.Clear();
            foreach (var table in OffsetTables)
            {
                for (int i = 0; i < table.Parameters.Count; i++)
                {
                    var cells = new List<object> { table.ReadableName + " " + (i + 1) };
                    cells.AddRange(Columns(table.Parameters[i]).Select(column => (object)column.Value));
                    int index = _offsetGrid.Rows.Add(cells.ToArray());
                    _offsetGrid.Rows[index].Tag = table.Parameters[i];
                }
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
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));

            _chkEnabled = new ZentevikCheckBox { LabelText = _viewModel.ReadableName, Width = 200, Height = 24 };
            _table.Controls.Add(_chkEnabled, 0, 0);
            _table.SetColumnSpan(_chkEnabled, 2);

            AddNumeric(() => _viewModel.DutyCycle10Percent);
            AddNumeric(() => _viewModel.DutyCycle20Percent);
            AddNumeric(() => _viewModel.DutyCycle30Percent);
            AddNumeric(() => _viewModel.DutyCycle40Percent);
            AddNumeric(() => _viewModel.DutyCycle50Percent);
            AddNumeric(() => _viewModel.DutyCycle60Percent);
            AddNumeric(() => _viewModel.DutyCycle70Percent);
            AddNumeric(() => _viewModel.DutyCycle80Percent);
            AddNumeric(() => _viewModel.DutyCycle90Percent);
            AddNumeric(() => _viewModel.DutyCycle100Percent);
            AddNumeric(() => _viewModel.CalibratedLedCurrent);
            AddNumeric(() => _viewModel.ReferenceVoltage);

            _offsetGrid = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                Width = 400,
                Height = 300
            };
            _offsetGrid.Columns.Add("Offset", string.Empty);
            _offsetGrid.Columns[0].ReadOnly = true;
            foreach (var column in Columns(new Offset()))
            {
                _offsetGrid.Columns.Add(column.Name, column.Name);
            }
            _table.Controls.Add(_offsetGrid, 0, _numerics.Count + 1);
            _table.SetColumnSpan(_offsetGrid, 2);

            Controls.Add(_table);

            PutValuesInView();
            InitializePrivileges();

            _chkEnabled.CheckChangedEvent += EnabledChanged;
            _offsetGrid.CellValueChanged += OffsetChanged;
            foreach (var numeric in _numerics.Keys)
            {
                numeric.ValueChanged += NumericChanged;
            }
        }

        private void AddNumeric(Func<Parameter<ushort>> parameter)
        {
            int row = _numerics.Count + 1;
            _table.Controls.Add(new Label { Text = parameter().ReadableName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);

            var numeric = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
            _table.Controls.Add(numeric, 1, row);
            _numerics.Add(numeric, parameter);
        }

        private void InitializePrivileges()
        {
            _chkEnabled.Enabled = _privileges.OperationAllowedOnFeature(Feature.CodedLightPwm, FeatureOperation.EnabledModify);

            bool configuring = _privileges.OperationAllowedOnFeature(Feature.CodedLightPwm, FeatureOperation.ConfigurationModify);
            _offsetGrid.ReadOnly = !configuring;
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

        private void NumericChanged(object sender, EventArgs e)
        {
            var numeric = (ZentevikNumericUpDown)sender;
            if (!_filling)
                _numerics[numeric]().Value = (ushort)numeric.Value;
        }

        /// <summary>
        /// A cell that holds no whole number is put back to the parameter's value.
        /// </summary>
        private void OffsetChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_filling || e.RowIndex < 0 || e.ColumnIndex < 1)
                return;

            DataGridViewRow row = _offsetGrid.Rows[e.RowIndex];
            Parameter<short> column = Columns((Offset)row.Tag)[e.ColumnIndex - 1];
            if (short.TryParse(Convert.ToString(row.Cells[e.ColumnIndex].Value), out short value))
                column.Value = value;
            else
                row.Cells[e.ColumnIndex].Value = column.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "CodedLightPwmView";
            ResumeLayout(false);
        }
    }
}
