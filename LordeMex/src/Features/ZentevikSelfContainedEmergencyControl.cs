using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
  /// <summary>
  /// Settings of self-contained emergency lighting: output power, region, the duration and
  /// function test settings and the battery. Values set from code raise no change events; only
  /// the user's edits do.
  /// </summary>
  public class ZentevikSelfContainedEmergencyControl : UserControl
  {
    public event EventHandler OutputPowerChanged;
    public event EventHandler RegionSelectionChanged;
    public event EventHandler DurationTestAcceptTimeChanged;
    public event EventHandler SelfTestModeChanged;
    public event EventHandler FunctionTestIntervalChanged;
    public event EventHandler DurationTestIntervalChanged;
    public event EventHandler BatteryTypeChanged;
    public event EventHandler BatteryCapacityChanged;
    public event EventHandler EnabledManualSelectionChanged;

    private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
    private readonly ZentevikNumericUpDown _nudOutputPower = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
    private readonly ZentevikComboBox _cboRegion = NewComboBox();
    private readonly ZentevikNumericUpDown _nudDurationTest = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
    private readonly ZentevikComboBox _cboSelfTestMode = NewComboBox();
    private readonly ZentevikTextBox _txtFunctionTestInterval = new ZentevikTextBox { Anchor = AnchorStyles.Left };
    private readonly ZentevikTextBox _txtDurationTestInterval = new ZentevikTextBox { Anchor = AnchorStyles.Left };
    private readonly ZentevikComboBox _cboBatteryType = NewComboBox();
    private readonly ZentevikCheckBox _chkManualSelection = new ZentevikCheckBox { LabelText = "Manual selection", Width = 200, Height = 24 };
    private readonly ZentevikComboBox _cboBatteryCapacity = NewComboBox();
    private readonly ZentevikStatusDecorator _functionTestIntervalDecorator;
    private readonly ZentevikStatusDecorator _durationTestIntervalDecorator;

    /// <summary>
    /// What each Enable* call allows per widget; a widget is editable only when configuring is
    /// allowed as well.
    /// </summary>
    private readonly Dictionary<Control, bool> _fieldEnabled = new Dictionary<Control, bool>();

    private bool _configuringAllowed = true;

    /// <summary>
    /// True while code sets a value, so the widget's change event is not passed on.
    /// </summary>
    private bool _filling;

    public ZentevikSelfContainedEmergencyControl()
    {
      _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
      _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
      AddRow("Output power (%):", _nudOutputPower);
      AddRow("Region:", _cboRegion);
      AddRow("Duration test accept time (min):", _nudDurationTest);
      AddRow("Self test mode:", _cboSelfTestMode);
      AddRow("Function test interval:", _txtFunctionTestInterval);
      AddRow("Duration test interval:", _txtDurationTestInterval);
      AddRow("Battery type:", _cboBatteryType);
      AddRow(string.Empty, _chkManualSelection);
      AddRow("Battery capacity:", _cboBatteryCapacity);
      Controls.Add(_table);

      _functionTestIntervalDecorator = new ZentevikStatusDecorator(_txtFunctionTestInterval);
      _durationTestIntervalDecorator = new ZentevikStatusDecorator(_txtDurationTestInterval);

      _nudOutputPower.ValueChanged += (s, e) => Raise(OutputPowerChanged);
      _cboRegion.SelectedIndexChanged += (s, e) => Raise(RegionSelectionChanged);
      _nudDurationTest.ValueChanged += (s, e) => Raise(DurationTestAcceptTimeChanged);
      _cboSelfTestMode.SelectedIndexChanged += (s, e) => Raise(SelfTestModeChanged);
      _txtFunctionTestInterval.TextChanged += (s, e) => Raise(FunctionTestIntervalChanged);
      _txtDurationTestInterval.TextChanged += (s, e) => Raise(DurationTestIntervalChanged);
      _cboBatteryType.SelectedIndexChanged += (s, e) => Raise(BatteryTypeChanged);
      _cboBatteryCapacity.SelectedIndexChanged += (s, e) => Raise(BatteryCapacityChanged);
      _chkManualSelection.CheckChangedEvent += (s, e) => Raise(EnabledManualSelectionChanged);
    }

    public int OutputPowerMin { get => (int)_nudOutputPower.Minimum; set => Fill(() => _nudOutputPower.Minimum = value); }
    public int OutputPowerMax { get => (int)_nudOutputPower.Maximum; set => Fill(() => _nudOutputPower.Maximum = value); }
    public int OutputPower { get => (int)_nudOutputPower.Value; set => Fill(() => _nudOutputPower.Value = Clamp(_nudOutputPower, value)); }

    public int DurationTestMin { get => (int)_nudDurationTest.Minimum; set => Fill(() => _nudDurationTest.Minimum = value); }
    public int DurationTestMax { get => (int)_nudDurationTest.Maximum; set => Fill(() => _nudDurationTest.Maximum = value); }
    public int DurationTest { get => (int)_nudDurationTest.Value; set => Fill(() => _nudDurationTest.Value = Clamp(_nudDurationTest, value)); }

    public byte RegionSelection { get => Selected(_cboRegion); set => Fill(() => _cboRegion.SelectedValue = value); }
    public byte SelfTestMode { get => Selected(_cboSelfTestMode); set => Fill(() => _cboSelfTestMode.SelectedValue = value); }
    public byte BatteryType { get => Selected(_cboBatteryType); set => Fill(() => _cboBatteryType.SelectedValue = value); }
    public byte BatteryCapacity { get => Selected(_cboBatteryCapacity); set => Fill(() => _cboBatteryCapacity.SelectedValue = value); }

    public string FunctionTestInterval { get => _txtFunctionTestInterval.Text; set => Fill(() => _txtFunctionTestInterval.Text = value); }
    public BorderStatus FunctionTestIntervalStatus { get => _txtFunctionTestInterval.WidgetStatus; set => _txtFunctionTestInterval.WidgetStatus = value; }
    public string FunctionTestIntervalStatusMessage { get => _functionTestIntervalDecorator.StatusMessage; set => _functionTestIntervalDecorator.StatusMessage = value; }

    public string DurationTestInterval { get => _txtDurationTestInterval.Text; set => Fill(() => _txtDurationTestInterval.Text = value); }
    public BorderStatus DurationTestIntervalStatus { get => _txtDurationTestInterval.WidgetStatus; set => _txtDurationTestInterval.WidgetStatus = value; }
    public string DurationTestIntervalStatusMessage { get => _durationTestIntervalDecorator.StatusMessage; set => _durationTestIntervalDecorator.StatusMessage = value; }

    public bool EnabledManualSelection { get => _chkManualSelection.Checked; set => Fill(() => _chkManualSelection.Checked = value); }

    /// <summary>
    /// Without it every widget is read-only, whatever the Enable* calls allowed.
    /// </summary>
    public bool ConfiguringAllowed
    {
      get => _configuringAllowed;
      set
      {
        _configuringAllowed = value;
        foreach (Control widget in new Control[] { _nudOutputPower, _cboRegion, _nudDurationTest, _cboSelfTestMode, _txtFunctionTestInterval, _txtDurationTestInterval, _cboBatteryType, _chkManualSelection, _cboBatteryCapacity })
          UpdateEnabling(widget);
      }
    }

    public void InitializeRegionComboBox(Dictionary<byte, string> options) => FillComboBox(_cboRegion, options);
    public void InitializeTestModeComboBox(Dictionary<byte, string> options) => FillComboBox(_cboSelfTestMode, options);
    public void InitializeBatteryTypeComboBox(Dictionary<byte, string> options) => FillComboBox(_cboBatteryType, options);
    public void InitializeBatteryCapacityComboBox(Dictionary<byte, string> options) => FillComboBox(_cboBatteryCapacity, options);

    public void EnableDurationTest(bool enable) => Enable(_nudDurationTest, enable);
    public void EnableFunctionTestInterval(bool enable) => Enable(_txtFunctionTestInterval, enable);
    public void EnableDurationTestInterval(bool enable) => Enable(_txtDurationTestInterval, enable);
    public void EnableBatteryType(bool enable) => Enable(_cboBatteryType, enable);
    public void EnableBatteryCapacity(bool enable) => Enable(_cboBatteryCapacity, enable);

    /// <summary>
    /// The decorators are disposed before base.Dispose, while the controls they wrap still exist.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      _functionTestIntervalDecorator.Dispose();
      _durationTestIntervalDecorator.Dispose();
      base.Dispose(disposing);
    }

    private static ZentevikComboBox NewComboBox()
    {
      // The key is the byte the setting takes, the text is shown.
      return new ZentevikComboBox
      {
        DropDownStyle = ComboBoxStyle.DropDownList,
        Anchor = AnchorStyles.Left | AnchorStyles.Right,
        ValueMember = "Key",
        DisplayMember = "Value"
      };
    }

    private void AddRow(string caption, Control widget)
    {
      int row = _table.RowCount++;
      _table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
      _table.Controls.Add(widget, 1, row);
    }

    /// <summary>
    /// A new list keeps the selected key when the list still holds it.
    /// </summary>
    private void FillComboBox(ZentevikComboBox comboBox, Dictionary<byte, string> options)
    {
      Fill(() =>
      {
        object selected = comboBox.SelectedValue;
        comboBox.DataSource = options.ToList();
        if (selected != null)
          comboBox.SelectedValue = selected;
      });
    }

    /// <summary>
    /// The key of the selected entry; 0 when nothing is selected.
    /// </summary>
    private static byte Selected(ZentevikComboBox comboBox)
    {
      return comboBox.SelectedValue is byte value ? value : (byte)0;
    }

    private static decimal Clamp(NumericUpDown numeric, int value)
    {
      return Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, value));
    }

    private void Fill(Action set)
    {
      _filling = true;
      try
      {
        set();
      }
      finally
      {
        _filling = false;
      }
    }

    private void Raise(EventHandler handler)
    {
      if (!_filling)
        handler?.Invoke(this, EventArgs.Empty);
    }

    private void Enable(Control widget, bool enable)
    {
      _fieldEnabled[widget] = enable;
      UpdateEnabling(widget);
    }

    private void UpdateEnabling(Control widget)
    {
      widget.Enabled = _configuringAllowed && (!_fieldEnabled.TryGetValue(widget, out bool enable) || enable);
    }
  }
}
