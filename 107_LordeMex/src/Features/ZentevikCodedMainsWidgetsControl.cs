using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
  /// <summary>
  /// Coded mains settings built from LordeMex widgets: enable, override, fade and fast fade time,
  /// fallback detection time, power-on level and thirteen scene levels. It stands in for
  /// ZentevikCodedMainsControl, whose pieces do not compile yet, with the members the coded mains
  /// view uses. While events are suspended, changes are not reported.
  /// </summary>
  public class ZentevikCodedMainsWidgetsControl : UserControl
  {
    private const int SceneCount = 13;

    public event EventHandler ChangedEnable;
    public event EventHandler ChangedOverride;
    public event EventHandler ChangedFadeTime;
    public event EventHandler ChangedFastFadeTime;
    public event EventHandler ChangedFallbackDetectionTime;
    public event EventHandler ChangedPowerOnLevel;
    /// <summary>
    /// The arguments name the scene box that changed: "nudScene0" to "nudScene12".
    /// </summary>
    public event EventHandler<PropertyEventArgs> ChangedScenes;

    private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
    private readonly ZentevikCheckBox _chkEnabled = new ZentevikCheckBox { LabelText = "Enabled", Width = 200, Height = 24 };
    private readonly ZentevikCheckBox _chkOverride = new ZentevikCheckBox { LabelText = "Override", Width = 200, Height = 24 };
    private readonly Label _lblOverrideNote = new Label { Text = "Override is handled by the interface selection.", AutoSize = true, Visible = false };
    private readonly ZentevikComboBox _cboFadeTime = NewComboBox();
    private readonly Label _lblFadeTimeValue = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
    private readonly ZentevikComboBox _cboFastFadeTime = NewComboBox();
    private readonly Label _lblFastFadeTimeValue = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
    private readonly ZentevikNumericUpDown _nudFallbackDetectionTime = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
    private readonly ZentevikNumericUpDown _nudPowerOnLevel = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left };
    private readonly ZentevikNumericUpDown[] _nudScenes = new ZentevikNumericUpDown[SceneCount];
    private readonly ZentevikStatusDecorator _decoratorOverride;
    private readonly ZentevikStatusDecorator _decoratorFadeTime;
    private readonly ZentevikStatusDecorator _decoratorFastFadeTime;
    private readonly ZentevikStatusDecorator _decoratorFallbackDetectionTime;
    private readonly ZentevikStatusDecorator _decoratorPowerOnLevel;
    private readonly ZentevikStatusDecorator _decoratorScenes;

    private Dictionary<int, string> _fadeTimeSeconds = new Dictionary<int, string>();
    private Dictionary<int, string> _fastFadeTimeSeconds = new Dictionary<int, string>();
    private bool _holdEvents;
    private bool _enablingAllowed = true;
    private bool _configuringAllowed = true;
    private bool _overrideHandledByInterfaceSelection;

    public ZentevikCodedMainsWidgetsControl()
    {
      _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
      _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
      _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      AddRow(null, _chkEnabled);
      AddRow(null, _chkOverride, _lblOverrideNote);
      AddRow("Fade time:", _cboFadeTime, _lblFadeTimeValue);
      AddRow("Fast fade time:", _cboFastFadeTime, _lblFastFadeTimeValue);
      AddRow("Fallback detection time:", _nudFallbackDetectionTime);
      AddRow("Power on level:", _nudPowerOnLevel);
      for (int scene = 0; scene < SceneCount; scene++)
      {
        _nudScenes[scene] = new ZentevikNumericUpDown { Anchor = AnchorStyles.Left, Name = "nudScene" + scene };
        AddRow("Scene " + scene + ":", _nudScenes[scene]);
        _nudScenes[scene].ValueChanged += SceneValueChanged;
      }
      Controls.Add(_table);
      Height = _table.PreferredSize.Height;

      _decoratorOverride = new ZentevikStatusDecorator(_chkOverride);
      _decoratorFadeTime = new ZentevikStatusDecorator(_cboFadeTime);
      _decoratorFastFadeTime = new ZentevikStatusDecorator(_cboFastFadeTime);
      _decoratorFallbackDetectionTime = new ZentevikStatusDecorator(_nudFallbackDetectionTime);
      _decoratorPowerOnLevel = new ZentevikStatusDecorator(_nudPowerOnLevel);
      _decoratorScenes = new ZentevikStatusDecorator(_nudScenes[0], _nudScenes.Skip(1).ToArray());

      _chkEnabled.CheckChangedEvent += (s, e) => Raise(ChangedEnable);
      _chkOverride.CheckChangedEvent += (s, e) => Raise(ChangedOverride);
      _cboFadeTime.SelectedIndexChanged += (s, e) => { ShowSeconds(_cboFadeTime, _fadeTimeSeconds, _lblFadeTimeValue); Raise(ChangedFadeTime); };
      _cboFastFadeTime.SelectedIndexChanged += (s, e) => { ShowSeconds(_cboFastFadeTime, _fastFadeTimeSeconds, _lblFastFadeTimeValue); Raise(ChangedFastFadeTime); };
      _nudFallbackDetectionTime.ValueChanged += (s, e) => Raise(ChangedFallbackDetectionTime);
      _nudPowerOnLevel.ValueChanged += (s, e) => Raise(ChangedPowerOnLevel);
    }

    public bool FeatureEnabled { get => _chkEnabled.Checked; set => _chkEnabled.Checked = value; }
    public bool ShowEnabled { get => _chkEnabled.Visible; set => _chkEnabled.Visible = value; }

    public bool Override { get => _chkOverride.Checked; set => _chkOverride.Checked = value; }
    public bool ShowOverride { get => _chkOverride.Visible; set => _chkOverride.Visible = value; }
    public BorderStatus OverrideStatus { get => _chkOverride.WidgetStatus; set => _chkOverride.WidgetStatus = value; }
    public string OverrideStatusMessage { get => _decoratorOverride.StatusMessage; set => _decoratorOverride.StatusMessage = value; }

    /// <summary>
    /// When the interface selection decides the override, the box is read-only and a note says so.
    /// </summary>
    public bool OverrideHandledByInterfaceSelection
    {
      get => _overrideHandledByInterfaceSelection;
      set
      {
        _overrideHandledByInterfaceSelection = value;
        _lblOverrideNote.Visible = value;
        UpdateEnabling();
      }
    }

    public int FadeTime { get => Selected(_cboFadeTime); set => _cboFadeTime.SelectedValue = value; }
    public BorderStatus FadeTimeStatus { get => _cboFadeTime.WidgetStatus; set => _cboFadeTime.WidgetStatus = value; }
    public string FadeTimeStatusMessage { get => _decoratorFadeTime.StatusMessage; set => _decoratorFadeTime.StatusMessage = value; }

    public int FastFadeTime { get => Selected(_cboFastFadeTime); set => _cboFastFadeTime.SelectedValue = value; }
    public BorderStatus FastFadeTimeStatus { get => _cboFastFadeTime.WidgetStatus; set => _cboFastFadeTime.WidgetStatus = value; }
    public string FastFadeTimeStatusMessage { get => _decoratorFastFadeTime.StatusMessage; set => _decoratorFastFadeTime.StatusMessage = value; }

    /// <summary>
    /// Shows or hides the whole fast fade time row.
    /// </summary>
    public bool ShowFastFadeTime
    {
      get => _cboFastFadeTime.Visible;
      set
      {
        foreach (Control control in new[] { _table.GetControlFromPosition(0, _table.GetRow(_cboFastFadeTime)), _cboFastFadeTime, _lblFastFadeTimeValue })
          control.Visible = value;
      }
    }

    public int FallbackDetectionTimeMin { get => (int)_nudFallbackDetectionTime.Minimum; set => _nudFallbackDetectionTime.Minimum = value; }
    public int FallbackDetectionTimeMax { get => (int)_nudFallbackDetectionTime.Maximum; set => _nudFallbackDetectionTime.Maximum = value; }
    public int FallbackDetectionTime { get => (int)_nudFallbackDetectionTime.Value; set => _nudFallbackDetectionTime.Value = Clamp(_nudFallbackDetectionTime, value); }
    public BorderStatus FallbackDetectionTimeStatus { get => _nudFallbackDetectionTime.WidgetStatus; set => _nudFallbackDetectionTime.WidgetStatus = value; }
    public string FallbackDetectionTimeStatusMessage { get => _decoratorFallbackDetectionTime.StatusMessage; set => _decoratorFallbackDetectionTime.StatusMessage = value; }

    public int PowerOnLevelMin { get => (int)_nudPowerOnLevel.Minimum; set => _nudPowerOnLevel.Minimum = value; }
    public int PowerOnLevelMax { get => (int)_nudPowerOnLevel.Maximum; set => _nudPowerOnLevel.Maximum = value; }
    public int PowerOnLevel { get => (int)_nudPowerOnLevel.Value; set => _nudPowerOnLevel.Value = Clamp(_nudPowerOnLevel, value); }
    public BorderStatus PowerOnLevelStatus { get => _nudPowerOnLevel.WidgetStatus; set => _nudPowerOnLevel.WidgetStatus = value; }
    public string PowerOnLevelStatusMessage { get => _decoratorPowerOnLevel.StatusMessage; set => _decoratorPowerOnLevel.StatusMessage = value; }

    /// <summary>
    /// One status and one message cover all thirteen scene boxes together.
    /// </summary>
    public BorderStatus ScenesStatus
    {
      get => _nudScenes[0].WidgetStatus;
      set
      {
        foreach (ZentevikNumericUpDown scene in _nudScenes)
          scene.WidgetStatus = value;
      }
    }
    public string ScenesStatusMessage { get => _decoratorScenes.StatusMessage; set => _decoratorScenes.StatusMessage = value; }

    public byte Scene0 { get => Scene(0); set => Scene(0, value); }
    public byte Scene1 { get => Scene(1); set => Scene(1, value); }
    public byte Scene2 { get => Scene(2); set => Scene(2, value); }
    public byte Scene3 { get => Scene(3); set => Scene(3, value); }
    public byte Scene4 { get => Scene(4); set => Scene(4, value); }
    public byte Scene5 { get => Scene(5); set => Scene(5, value); }
    public byte Scene6 { get => Scene(6); set => Scene(6, value); }
    public byte Scene7 { get => Scene(7); set => Scene(7, value); }
    public byte Scene8 { get => Scene(8); set => Scene(8, value); }
    public byte Scene9 { get => Scene(9); set => Scene(9, value); }
    public byte Scene10 { get => Scene(10); set => Scene(10, value); }
    public byte Scene11 { get => Scene(11); set => Scene(11, value); }
    public byte Scene12 { get => Scene(12); set => Scene(12, value); }

    public bool EnablingAllowed { get => _enablingAllowed; set { _enablingAllowed = value; UpdateEnabling(); } }
    public bool ConfiguringAllowed { get => _configuringAllowed; set { _configuringAllowed = value; UpdateEnabling(); } }

    /// <summary>
    /// A flag, not a counter: one ResumeEvents ends any number of SuspendEvents calls. Changes in
    /// between are not reported, not even afterwards.
    /// </summary>
    public void SuspendEvents() => _holdEvents = true;
    public void ResumeEvents() => _holdEvents = false;

    /// <summary>
    /// Fills the fade time list with its codes; the seconds of the selected code are shown beside
    /// it when the map holds them.
    /// </summary>
    public void FadeTimeConfigurations(Dictionary<int, string> fadeTimeIndexes, Dictionary<int, string> fadeTimeSeconds)
    {
      _fadeTimeSeconds = fadeTimeSeconds;
      _cboFadeTime.DataSource = fadeTimeIndexes.ToList();
    }

    public void FastFadeTimeConfigurations(Dictionary<int, string> configurations, Dictionary<int, string> fastFadeTimeSeconds)
    {
      _fastFadeTimeSeconds = fastFadeTimeSeconds;
      _cboFastFadeTime.DataSource = configurations.ToList();
    }

    /// <summary>
    /// Gives every scene box the same range.
    /// </summary>
    public void InitializeSceneDefaults(int max, int min)
    {
      foreach (ZentevikNumericUpDown scene in _nudScenes)
      {
        scene.Minimum = min;
        scene.Maximum = max;
      }
    }

    /// <summary>
    /// The decorators are disposed before base.Dispose, while the controls they wrap still exist.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      _decoratorOverride.Dispose();
      _decoratorFadeTime.Dispose();
      _decoratorFastFadeTime.Dispose();
      _decoratorFallbackDetectionTime.Dispose();
      _decoratorPowerOnLevel.Dispose();
      _decoratorScenes.Dispose();
      base.Dispose(disposing);
    }

    private static ZentevikComboBox NewComboBox()
    {
      // The key is the code the setting takes, the text is shown.
      return new ZentevikComboBox
      {
        DropDownStyle = ComboBoxStyle.DropDownList,
        Anchor = AnchorStyles.Left | AnchorStyles.Right,
        ValueMember = "Key",
        DisplayMember = "Value"
      };
    }

    private void AddRow(string caption, Control widget, Control extra = null)
    {
      int row = _table.RowCount++;
      if (caption != null)
        _table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
      _table.Controls.Add(widget, caption == null ? 0 : 1, row);
      if (caption == null)
        _table.SetColumnSpan(widget, 2);
      if (extra != null)
        _table.Controls.Add(extra, 2, row);
    }

    /// <summary>
    /// The code of the selected entry; -1 when nothing is selected.
    /// </summary>
    private static int Selected(ZentevikComboBox comboBox)
    {
      return comboBox.SelectedValue is int value ? value : -1;
    }

    private static void ShowSeconds(ZentevikComboBox comboBox, Dictionary<int, string> seconds, Label label)
    {
      label.Text = seconds.TryGetValue(Selected(comboBox), out string text) ? text : string.Empty;
    }

    private static decimal Clamp(NumericUpDown numeric, int value)
    {
      return Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, value));
    }

    private byte Scene(int scene)
    {
      return (byte)_nudScenes[scene].Value;
    }

    private void Scene(int scene, byte value)
    {
      _nudScenes[scene].Value = Clamp(_nudScenes[scene], value);
    }

    private void SceneValueChanged(object sender, EventArgs e)
    {
      if (!_holdEvents)
        ChangedScenes?.Invoke(this, new PropertyEventArgs(((Control)sender).Name));
    }

    private void Raise(EventHandler handler)
    {
      if (!_holdEvents)
        handler?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateEnabling()
    {
      _chkEnabled.Enabled = _enablingAllowed;
      _chkOverride.Enabled = _configuringAllowed && !_overrideHandledByInterfaceSelection;
      foreach (Control widget in new Control[] { _cboFadeTime, _cboFastFadeTime, _nudFallbackDetectionTime, _nudPowerOnLevel }.Concat(_nudScenes))
        widget.Enabled = _configuringAllowed;
    }
  }
}
