/*
 * Shows six channel sliders with labels, a checkbox that switches the feature on or off, and a
 * combo box that picks how many channels are active. Public properties store state in private
 * fields and pass the matching widget update to Threading.ExecuteAction with this control.
 * Handlers wired in the designer work the other way: they copy user changes back into the fields
 * and raise NumberOfActiveChannelsChanged, SliderValueChanged or FeatureEnabledChanged, unless
 * SuspendEvents is in effect. All per-channel lists use slider order, and CheckLimits narrows each
 * active slider's inner range so the active channels' sum can stay between MinSumValue and
 * MaxSumValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
  /// <summary>
  /// LANRALIN multi channel control.
  /// </summary>
  [ComVisible(false)]
  public partial class ZentevikLanralinMultiChannelControl : UserControl
  {
    #region Fields

    /// <summary>
    /// Six labels in channel order, used to show, hide, enable and disable them together with their
    /// sliders.
    /// </summary>
    private readonly List<ZentevikLabel> _labels;

    /// <summary>
    /// Six sliders in channel order; every per-channel list passed to a public method is read by
    /// these indices.
    /// </summary>
    private readonly List<ZentevikSlider> _sliders;

    /// <summary>
    /// One decorator per slider at the same index; it carries that slider's status message and is
    /// disposed with the control.
    /// </summary>
    private readonly List<ZentevikStatusDecorator> _decorators;

    /// <summary>
    /// While true, the three widget handlers return at once: fields are not synced, CheckLimits
    /// does not run and no event is raised.
    /// </summary>
    private bool _suspendUpdate;

    /// <summary>
    /// Mirrors the enable checkbox; the property writes it to the widget, and EnabledValueChanged
    /// copies it back.
    /// </summary>
    private bool _enabledValue;

    private bool _hide;

    private int _numberOfActiveChannels;

    private int _minNumberOfChannels;

    private int _maxNumberOfChannels;

    private string _unit;

    private bool _enablingAllowed;

    private bool _configuringAllowed;

    #endregion

    #region Constructor

    /// <summary>
    /// Collects the six channels' labels and sliders in channel order, so index i of every list is
    /// channel i + 1.
    /// </summary>
    public ZentevikLanralinMultiChannelControl()
    {
      // Both permissions start as allowed before any widget exists.
      _enablingAllowed = true;
      _configuringAllowed = true;

      InitializeComponent();

      // Must follow InitializeComponent, because the designer fields are null until it has run.
      _labels = new List<ZentevikLabel> { lblChannel1, lblChannel2, lblChannel3, lblChannel4, lblChannel5, lblChannel6 };
      _sliders = new List<ZentevikSlider> { slrChannel1, slrChannel2, slrChannel3, slrChannel4, slrChannel5, slrChannel6 };
      // Built from the finished slider list, so decorator i wraps slider i.
      _decorators = _sliders.Select(x => new ZentevikStatusDecorator(x)).ToList();
    }

    #endregion

    #region Events

    /// <summary>
    /// Number of active channels value changed event.
    /// </summary>
    public event EventHandler NumberOfActiveChannelsChanged;

    /// <summary>
    /// Slider value changed event.
    /// </summary>
    public event EventHandler SliderValueChanged;

    /// <summary>
    /// Enabled checkbox value changed event.
    /// </summary>
    public event EventHandler FeatureEnabledChanged;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether enabling is allowed.
    /// </summary>
    public bool EnablingAllowed
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _enablingAllowed;
      }

      set
      {
        ThrowExceptionIfDisposed();
        // Only a real change reaches the checkbox.
        if (_enablingAllowed != value)
        {
          _enablingAllowed = value;
          Threading.ExecuteAction(SetEnabledEnabled, this);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether feature can be configured by user.
    /// </summary>
    public bool ConfiguringAllowed
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _configuringAllowed;
      }

      set
      {
        ThrowExceptionIfDisposed();
        if (_configuringAllowed != value)
        {
          _configuringAllowed = value;
          Threading.ExecuteAction(SetWidgetsEnabled, this);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether control is enabled.
    /// </summary>
    public bool EnabledValue
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _enabledValue;
      }

      set
      {
        ThrowExceptionIfDisposed();
        // No change check here, so setting the same value still reapplies the checkbox and the
        // widget enabled states.
        _enabledValue = value;
        Threading.ExecuteAction(SetEnabledChecked, this);
        Threading.ExecuteAction(SetEnabledVisibility, this);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the "Enable" control item should be hidden
    /// </summary>
    public bool EnableHide
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _hide;
      }

      set
      {
        ThrowExceptionIfDisposed();
        _hide = value;
        Threading.ExecuteAction(SetEnabledHide, this);
      }
    }

    /// <summary>
    /// Gets or sets number of active channels.
    /// </summary>
    public int NumberOfActiveChannels
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _numberOfActiveChannels;
      }

      set
      {
        ThrowExceptionIfDisposed();
        // No clamping: 3 shows channels 1 to 3, and 0 or less hides all six. CheckLimits indexes
        // sliders up to this count, so more than 6 makes it throw ArgumentOutOfRangeException.
        _numberOfActiveChannels = value;
        Threading.ExecuteAction(SetSlidersVisible, this);
        Threading.ExecuteAction(CheckLimits, this);
      }
    }

    /// <summary>
    /// Gets or sets maximum number of channels.
    /// </summary>
    public int MaxNumberOfChannels
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _maxNumberOfChannels;
      }

      set
      {
        ThrowExceptionIfDisposed();
        // A maximum below the current active count pulls the count down through its setter. That
        // refreshes visibility and limits; for example, max 2 with 4 active leaves 2 active.
        if (value < NumberOfActiveChannels)
        {
          _maxNumberOfChannels = value;
          NumberOfActiveChannels = _maxNumberOfChannels;
        }
        else
        {
          _maxNumberOfChannels = value;
        }

        Threading.ExecuteAction(SetNumberOfChannelsChannels, this);
      }
    }

    /// <summary>
    /// Gets or sets minimum number of channels.
    /// </summary>
    public int MinNumberOfChannels
    {
      get
      {
        ThrowExceptionIfDisposed();
        return _minNumberOfChannels;
      }

      set
      {
        ThrowExceptionIfDisposed();
        _minNumberOfChannels = value;
      }
    }

    /// <summary>
    /// Gets or sets the total value of all active lanralin channels should be equal least to.
    /// </summary>
    public int MinSumValue { get; set; }

    /// <summary>
    /// Gets or sets the total value of all active lanralin channels should be equal max to.
    /// </summary>
    public int MaxSumValue { get; set; }

    /// <summary>
    /// Gets or sets LANRALIN channel values.
    /// </summary>
    public List<int> LanralinChannelValues
    {
      get
      {
        ThrowExceptionIfDisposed();
        // Returns a new list holding all six values, hidden channels included.
        return _sliders.Select(x => x.Value).ToList();
      }

      set
      {
        ThrowExceptionIfDisposed();
        // The list needs at least six entries; entry i goes to slider i and later entries are
        // ignored.
        Threading.ExecuteAction(delegate { SetLanralinChannelValues(value); }, this);
      }
    }

    #endregion

    /// <summary>
    /// Sets border status of widgets.
    /// </summary>
    public void SetBorderStatus(List<BorderStatus> borderStatus)
    {
      ThrowExceptionIfDisposed();
      Threading.ExecuteAction(delegate { UpdateBorderStatus(borderStatus); }, this);
    }

    /// <summary>
    /// Sets status message.
    /// </summary>
    public void SetStatusMessage(List<string> statusMessage)
    {
      ThrowExceptionIfDisposed();
      Threading.ExecuteAction(delegate { UpdateStatusMessage(statusMessage); }, this);
    }

    /// <summary>
    /// Sets minimum and maximum values of sliders.
    /// </summary>
    /// <param name="sliderMin">Minimum values.</param>
    /// <param name="sliderMax">Maximum values.</param>
    public void SetSliderMinMax(List<int> sliderMin, List<int> sliderMax)
    {
      // Both lists must hold at least six entries, or the indexer throws
      // ArgumentOutOfRangeException. The inner limits are not recomputed here.
      for (int i = 0; i < _sliders.Count; i++)
      { _sliders[i].Minimum = sliderMin[i]; _sliders[i].Maximum = sliderMax[i]; }
    }

    /// <summary>
    /// Suspend events.
    /// </summary>
    public void SuspendEvents()
    {
      ThrowExceptionIfDisposed();
      // Meant for programmatic updates: call ResumeEvents afterwards, or user edits stop reaching
      // the fields and listeners.
      _suspendUpdate = true;
    }

    /// <summary>
    /// Resume events.
    /// </summary>
    public void ResumeEvents()
    {
      ThrowExceptionIfDisposed();
      _suspendUpdate = false;
    }

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl" /> and its child controls and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing"><see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // The decorators are disposed before the base control disposes the sliders. Clearing the
      // list keeps a repeated Dispose call from disposing them again.
      _decorators.ForEach(x => x.Dispose());
      _decorators.Clear();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Checks disposed state of the instance.
    /// </summary>
    private void ThrowExceptionIfDisposed()
    {
      if (IsDisposed)
      {
        throw new ObjectDisposedException(GetType().Name);
      }
    }

    private void UpdateBorderStatus(List<BorderStatus> status)
    {
      for (int i = 0; i < _sliders.Count; i++)
      {
        ZentevikSlider slider = _sliders[i];
        // The status list must hold at least one entry per slider.
        BorderStatus borderStatus = status[i];
        slider.WidgetStatus = borderStatus;
      }
    }

    private void UpdateStatusMessage(List<string> statusMessage)
    {
      for (int i = 0; i < _decorators.Count; i++)
      {
        ZentevikStatusDecorator decorator = _decorators[i];
        string message = statusMessage[i];
        decorator.StatusMessage = message;
      }
    }

    private void SetLanralinChannelValues(List<int> lanralinChannelValues)
    {
      for (int i = 0; i < _sliders.Count; i++)
      {
        ZentevikSlider slider = _sliders[i];
        int value = lanralinChannelValues[i];
        slider.Value = value;
      }

      // New values change the sum, so every active slider's inner range is recomputed.
      CheckLimits();
    }

    private void SetNumberOfChannelsChannels()
    {
      // Captured first because SetItems selects the last item. Through NumberOfChannelsChanged
      // that can overwrite the field; for example, max 4 with 2 active briefly gives 4, then index
      // 1 restores 2.
      int numberOfActiveChannels = _numberOfActiveChannels;
      SetItems(cboNumberOfChannels, _maxNumberOfChannels);
      SetNumberOfChannels(cboNumberOfChannels, numberOfActiveChannels);
    }

    private void SetSlidersVisible()
    {
      for (int i = 0; i < _sliders.Count; i++)
      {
        // With 2 active, indices 0 and 1 are shown and 2 to 5 hidden.
        bool b = i < _numberOfActiveChannels;
        _labels[i].Visible = b;
        _sliders[i].Visible = b;
      }
    }

    private void SetEnabledEnabled()
    {
      chkEnabled.Enabled = _enablingAllowed;
    }

    private void SetWidgetsEnabled()
    {
      cboNumberOfChannels.Enabled = _configuringAllowed;
      // Leaves _enabledValue out, unlike SetEnabledVisibility; whichever of the two ran last
      // decides the widgets' Enabled state.
      _labels.ForEach(SetWidgetsEnabled);
      _sliders.ForEach(SetWidgetsEnabled);
    }

    private void EnabledValueChanged(object sender, EventArgs e)
    {
      if (_suspendUpdate)
      {
        return;
      }

      // Keeps the field equal to the checkbox so the EnabledValue getter matches what the user
      // sees.
      _enabledValue = chkEnabled.Checked;

      EventHandler h = FeatureEnabledChanged;
      if (h == null)
      {
        return;
      }

      h(this, e);
    }

    private void NumberOfChannelsChanged(object sender, EventArgs e)
    {
      if (_suspendUpdate)
      {
        return;
      }

      // Only the field changes here; slider visibility and limits are refreshed when the
      // NumberOfActiveChannels property is set.
      _numberOfActiveChannels = GetSelectedNumberOfChannels(cboNumberOfChannels);

      EventHandler h = NumberOfActiveChannelsChanged;
      if (h == null)
      {
        return;
      }

      h(this, e);
    }

    private void SliderValueChangedHandler(object sender, EventArgs e)
    {
      if (_suspendUpdate)
      {
        return;
      }

      // Limits are updated before listeners run, so handlers already see the new inner ranges.
      CheckLimits();

      EventHandler h = SliderValueChanged;
      if (h == null)
      {
        return;
      }

      h(this, e);
    }

    private void SetItems(ComboBox comboBox, int maxNumberOfChannels)
    {
      List<KeyValuePair<int, string>> dataSource = new List<KeyValuePair<int, string>>();
      for (int i = 0; i < maxNumberOfChannels; i++)
      {
        // The key and the displayed text are both the 1-based count, so item i stands for i + 1
        // channels.
        dataSource.Add(new KeyValuePair<int, string>(i + 1, (i + 1).ToString()));
      }

      comboBox.DataSource = dataSource;
      comboBox.ValueMember = "Key";
      comboBox.DisplayMember = "Value";
      // Selects the largest count. A maximum of 0 gives -1, which clears the selection, and
      // GetSelectedNumberOfChannels then returns 0.
      comboBox.SelectedIndex = maxNumberOfChannels - 1;
    }

    private void SetNumberOfChannels(ComboBox comboBox, int numberOfActiveChannels)
    {
      // Maps a count to its 0-based item; 3 active selects index 2.
      comboBox.SelectedIndex = numberOfActiveChannels - 1;
    }

    private int GetSelectedNumberOfChannels(ComboBox comboBox)
    {
      // displayed value is 1 larger than the selected index: DisplayValue = SelectedIndex + 1
      return comboBox.SelectedIndex + 1;
    }

    /// <summary>
    /// Uses whatever MinSumValue and MaxSumValue hold when it runs; changing them takes effect only
    /// at the next slider change, value set or active-count set.
    /// </summary>
    private void CheckLimits()
    {
      // Only active channels count, so hidden sliders do not affect the sum.
      int sumOfChannelValues = 0;

      for (int i = 0; i < NumberOfActiveChannels; i++)
      {
        sumOfChannelValues = sumOfChannelValues + _sliders[i].Value;
      }

      for (int i = 0; i < NumberOfActiveChannels; i++)
      {
        int minSliderValue = _sliders[i].Minimum;
        int i1 = _sliders[i].Value;
        // Lowest value for this channel that still reaches MinSumValue with the others unchanged.
        // Min 100 with values 30, 40, 20 (sum 90) gives 100 - 60 = 40 for the first channel,
        // raised to the slider Minimum if lower.
        int i2 = MinSumValue - (sumOfChannelValues - i1);
        if (i2 < minSliderValue) i2 = minSliderValue;

        _sliders[i].InnerMinValue = i2;

        int i3 = _sliders[i].Maximum;
        int i4 = _sliders[i].Value;
        // Highest value that keeps the sum at or below MaxSumValue. Max 150 in the same example
        // gives 150 - 60 = 90, capped at the slider Maximum.
        int i5 = MaxSumValue - (sumOfChannelValues - i4);
        if (i5 > i3) i5 = i3;

        _sliders[i].InnerMaxValue = i5;
      }
    }

    #region Designer

    /// <summary>
    /// Lays out a two-column table: row 0 holds the checkbox, row 1 the count label and combo, and
    /// rows 2 to 7 channels 1 to 6, with labels left and sliders right. Every slider's
    /// ValueChangedEvent goes to SliderValueChangedHandler.
    /// </summary>
    private void InitializeComponent()
    {
      this.tlpLanralinMultiChannel = new System.Windows.Forms.TableLayoutPanel();
      this.lblChannel4 = new ZentevikLabel();
      this.slrChannel4 = new ZentevikSlider();
      this.lblChannel3 = new ZentevikLabel();
      this.slrChannel3 = new ZentevikSlider();
      this.lblNumberOfChannels = new ZentevikLabel();
      this.slrChannel1 = new ZentevikSlider();
      this.slrChannel2 = new ZentevikSlider();
      this.chkEnabled = new ZentevikCheckBox();
      this.lblChannel1 = new ZentevikLabel();
      this.lblChannel2 = new ZentevikLabel();
      this.cboNumberOfChannels = new ZentevikComboBox();
      this.lblChannel5 = new ZentevikLabel();
      this.slrChannel5 = new ZentevikSlider();
      this.slrChannel6 = new ZentevikSlider();
      this.lblChannel6 = new ZentevikLabel();
      this.tlpLanralinMultiChannel.SuspendLayout();
      this.SuspendLayout();
      // 
      // tlpLanralinMultiChannel
      // 
      this.tlpLanralinMultiChannel.ColumnCount = 2;
      this.tlpLanralinMultiChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
      this.tlpLanralinMultiChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tlpLanralinMultiChannel.Controls.Add(this.lblChannel4, 0, 5);
      this.tlpLanralinMultiChannel.Controls.Add(this.slrChannel4, 1, 5);
      this.tlpLanralinMultiChannel.Controls.Add(this.lblChannel3, 0, 4);
      this.tlpLanralinMultiChannel.Controls.Add(this.slrChannel3, 1, 4);
      this.tlpLanralinMultiChannel.Controls.Add(this.lblNumberOfChannels, 0, 1);
      this.tlpLanralinMultiChannel.Controls.Add(this.slrChannel1, 1, 2);
      this.tlpLanralinMultiChannel.Controls.Add(this.slrChannel2, 1, 3);
      this.tlpLanralinMultiChannel.Controls.Add(this.chkEnabled, 0, 0);
      this.tlpLanralinMultiChannel.Controls.Add(this.lblChannel1, 0, 2);
      this.tlpLanralinMultiChannel.Controls.Add(this.lblChannel2, 0, 3);
      this.tlpLanralinMultiChannel.Controls.Add(this.cboNumberOfChannels, 1, 1);
      this.tlpLanralinMultiChannel.Controls.Add(this.lblChannel5, 0, 6);
      this.tlpLanralinMultiChannel.Controls.Add(this.slrChannel5, 1, 6);
      this.tlpLanralinMultiChannel.Controls.Add(this.slrChannel6, 1, 7);
      this.tlpLanralinMultiChannel.Controls.Add(this.lblChannel6, 0, 7);
      this.tlpLanralinMultiChannel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tlpLanralinMultiChannel.Location = new System.Drawing.Point(0, 0);
      this.tlpLanralinMultiChannel.Name = "tlpLanralinMultiChannel";
      this.tlpLanralinMultiChannel.RowCount = 10;
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tlpLanralinMultiChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
      this.tlpLanralinMultiChannel.Size = new System.Drawing.Size(450, 410);
      this.tlpLanralinMultiChannel.TabIndex = 0;
      // 
      // lblChannel4
      // 
      this.lblChannel4.AutoSize = true;
      this.lblChannel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblChannel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblChannel4.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblChannel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblChannel4.Location = new System.Drawing.Point(3, 31);
      this.lblChannel4.Name = StringLookup.ltg(13796);
      this.lblChannel4.Size = new System.Drawing.Size(282, 23);
      this.lblChannel4.TabIndex = 18;
      this.lblChannel4.Text = StringLookup.ltg(13800);
      this.lblChannel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // slrChannel4
      // 
      this.slrChannel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.slrChannel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.slrChannel4.Location = new System.Drawing.Point(472, 416);
      this.slrChannel4.Name = StringLookup.ltg(13708);
      this.slrChannel4.Size = new System.Drawing.Size(480, 184);
      this.slrChannel4.TabIndex = 17;
      this.slrChannel4.Unit = "";
      this.slrChannel4.WidgetStatus = BorderStatus.Disabled;
      this.slrChannel4.ValueChangedEvent += new System.EventHandler(this.SliderValueChangedHandler);
      // 
      // lblChannel3
      // 
      this.lblChannel3.AutoSize = true;
      this.lblChannel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblChannel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblChannel3.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblChannel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblChannel3.Location = new System.Drawing.Point(3, 314);
      this.lblChannel3.Name = StringLookup.ltg(13773);
      this.lblChannel3.Size = new System.Drawing.Size(282, 23);
      this.lblChannel3.TabIndex = 16;
      this.lblChannel3.Text = StringLookup.ltg(13617);
      this.lblChannel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // slrChannel3
      // 
      this.slrChannel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.slrChannel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.slrChannel3.Location = new System.Drawing.Point(472, 326);
      this.slrChannel3.Name = StringLookup.ltg(13778);
      this.slrChannel3.Size = new System.Drawing.Size(480, 184);
      this.slrChannel3.TabIndex = 10;
      this.slrChannel3.Unit = "";
      this.slrChannel3.WidgetStatus = BorderStatus.Disabled;
      this.slrChannel3.ValueChangedEvent += new System.EventHandler(this.SliderValueChangedHandler);
      // 
      // lblNumberOfChannels
      // 
      this.lblNumberOfChannels.AutoSize = true;
      this.lblNumberOfChannels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblNumberOfChannels.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblNumberOfChannels.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblNumberOfChannels.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblNumberOfChannels.Location = new System.Drawing.Point(3, 23);
      this.lblNumberOfChannels.Name = StringLookup.ltg(13627);
      this.lblNumberOfChannels.Size = new System.Drawing.Size(282, 23);
      this.lblNumberOfChannels.TabIndex = 7;
      this.lblNumberOfChannels.Text = StringLookup.ltg(13741);
      this.lblNumberOfChannels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // slrChannel1
      // 
      this.slrChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.slrChannel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.slrChannel1.Location = new System.Drawing.Point(472, 196);
      this.slrChannel1.Name = StringLookup.ltg(13720);
      this.slrChannel1.Size = new System.Drawing.Size(480, 184);
      this.slrChannel1.TabIndex = 4;
      this.slrChannel1.Unit = "";
      this.slrChannel1.WidgetStatus = BorderStatus.Disabled;
      this.slrChannel1.ValueChangedEvent += new System.EventHandler(this.SliderValueChangedHandler);
      // 
      // slrChannel2
      // 
      this.slrChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.slrChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.slrChannel2.Location = new System.Drawing.Point(472, 84);
      this.slrChannel2.Name = StringLookup.ltg(13808);
      this.slrChannel2.Size = new System.Drawing.Size(480, 184);
      this.slrChannel2.TabIndex = 3;
      this.slrChannel2.Unit = "";
      this.slrChannel2.WidgetStatus = BorderStatus.Disabled;
      this.slrChannel2.ValueChangedEvent += new System.EventHandler(this.SliderValueChangedHandler);
      // 
      // chkEnabled
      // 
      this.chkEnabled.Checked = true;
      this.chkEnabled.ChildTag = null;
      this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
      this.chkEnabled.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.chkEnabled.LabelText = StringLookup.ltg(13766);
      this.chkEnabled.Location = new System.Drawing.Point(3, 3);
      this.chkEnabled.Name = StringLookup.ltg(13754);
      this.chkEnabled.ParentTag = null;
      this.chkEnabled.Size = new System.Drawing.Size(282, 184);
      this.chkEnabled.TabIndex = 2;
      this.chkEnabled.WidgetStatus = BorderStatus.Disabled;
      this.chkEnabled.CheckChangedEvent += new System.EventHandler(this.EnabledValueChanged);
      // 
      // lblChannel1
      // 
      this.lblChannel1.AutoSize = true;
      this.lblChannel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblChannel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblChannel1.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblChannel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblChannel1.Location = new System.Drawing.Point(3, 22);
      this.lblChannel1.Name = StringLookup.ltg(13595);
      this.lblChannel1.Size = new System.Drawing.Size(282, 23);
      this.lblChannel1.TabIndex = 5;
      this.lblChannel1.Text = StringLookup.ltg(13583);
      this.lblChannel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblChannel2
      // 
      this.lblChannel2.AutoSize = true;
      this.lblChannel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblChannel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblChannel2.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblChannel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblChannel2.Location = new System.Drawing.Point(3, 138);
      this.lblChannel2.Name = "lblChannel2";
      this.lblChannel2.Size = new System.Drawing.Size(282, 23);
      this.lblChannel2.TabIndex = 6;
      this.lblChannel2.Text = "Channel 2";
      this.lblChannel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cboNumberOfChannels
      // 
      this.cboNumberOfChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
      this.cboNumberOfChannels.BackColor = System.Drawing.Color.White;
      this.cboNumberOfChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboNumberOfChannels.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.cboNumberOfChannels.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
      this.cboNumberOfChannels.FormattingEnabled = true;
      this.cboNumberOfChannels.Location = new System.Drawing.Point(472, 147);
      this.cboNumberOfChannels.Name = "cboNumberOfChannels";
      this.cboNumberOfChannels.Size = new System.Drawing.Size(269, 76);
      this.cboNumberOfChannels.TabIndex = 0;
      this.cboNumberOfChannels.WidgetStatus = BorderStatus.Disabled;
      this.cboNumberOfChannels.SelectedIndexChanged += new System.EventHandler(this.NumberOfChannelsChanged);
      // 
      // lblChannel5
      // 
      this.lblChannel5.AutoSize = true;
      this.lblChannel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblChannel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblChannel5.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblChannel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblChannel5.Location = new System.Drawing.Point(3, 396);
      this.lblChannel5.Name = "lblChannel5";
      this.lblChannel5.Size = new System.Drawing.Size(282, 23);
      this.lblChannel5.TabIndex = 16;
      this.lblChannel5.Text = "Channel 7";
      this.lblChannel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // slrChannel5
      // 
      this.slrChannel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.slrChannel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.slrChannel5.Location = new System.Drawing.Point(472, 164);
      this.slrChannel5.Name = "slrChannel5";
      this.slrChannel5.Size = new System.Drawing.Size(480, 184);
      this.slrChannel5.TabIndex = 7;
      this.slrChannel5.Unit = "";
      this.slrChannel5.WidgetStatus = BorderStatus.Disabled;
      this.slrChannel5.ValueChangedEvent += new System.EventHandler(this.SliderValueChangedHandler);
      // 
      // slrChannel6
      // 
      this.slrChannel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.slrChannel6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.slrChannel6.Location = new System.Drawing.Point(472, 470);
      this.slrChannel6.Name = "slrChannel6";
      this.slrChannel6.Size = new System.Drawing.Size(480, 184);
      this.slrChannel6.TabIndex = 6;
      this.slrChannel6.Unit = "";
      this.slrChannel6.WidgetStatus = BorderStatus.Disabled;
      this.slrChannel6.ValueChangedEvent += new System.EventHandler(this.SliderValueChangedHandler);
      // 
      // lblChannel6
      // 
      this.lblChannel6.AutoSize = true;
      this.lblChannel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.lblChannel6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblChannel6.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F);
      this.lblChannel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.lblChannel6.Location = new System.Drawing.Point(3, 468);
      this.lblChannel6.Name = "lblChannel6";
      this.lblChannel6.Size = new System.Drawing.Size(282, 23);
      this.lblChannel6.TabIndex = 69;
      this.lblChannel6.Text = "Channel 8";
      this.lblChannel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LanralinMultiChannelControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tlpLanralinMultiChannel);
      this.Name = "LanralinMultiChannelControl";
      this.Size = new System.Drawing.Size(450, 410);
      this.tlpLanralinMultiChannel.ResumeLayout(false);
      this.tlpLanralinMultiChannel.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Designer widgets; the constructor regroups the channel labels and sliders into the
    /// per-channel lists.
    /// </summary>
    private System.Windows.Forms.TableLayoutPanel tlpLanralinMultiChannel;
    private ZentevikCheckBox chkEnabled;
    private ZentevikSlider slrChannel2;
    private ZentevikSlider slrChannel1;
    private ZentevikLabel lblChannel1;
    private ZentevikLabel lblNumberOfChannels;
    private ZentevikLabel lblChannel2;
    private ZentevikComboBox cboNumberOfChannels;
    private ZentevikLabel lblChannel3;
    private ZentevikSlider slrChannel3;
    private ZentevikLabel lblChannel4;
    private ZentevikSlider slrChannel4;
    private ZentevikLabel lblChannel5;
    private ZentevikSlider slrChannel5;
    private ZentevikSlider slrChannel6;
    private ZentevikLabel lblChannel6;

    #endregion

    #region Methods

    private void SetEnabledChecked()
    {
      // Pushes the stored flag into the checkbox.
      chkEnabled.Checked = _enabledValue;
    }

    /// <summary>
    /// The channel widgets can be used only while the feature is enabled and configuring is
    /// allowed.
    /// </summary>
    private void SetEnabledVisibility()
    {
      // Uses the current _configuringAllowed, so a later ConfiguringAllowed change applies through
      // SetWidgetsEnabled without rechecking _enabledValue.
      bool enabled = _enabledValue && _configuringAllowed;
      cboNumberOfChannels.Enabled = enabled;
      _labels.ForEach(x => x.Enabled = enabled);
      _sliders.ForEach(x => x.Enabled = enabled);
    }

    private void SetEnabledHide()
    {
      // Hides only the checkbox; the enable flag and the widget states are untouched.
      chkEnabled.Visible = !_hide;
    }

    private void SetWidgetsEnabled(ZentevikLabel x)
    {
      x.Enabled = _configuringAllowed;
    }

    private void SetWidgetsEnabled(ZentevikSlider x)
    {
      x.Enabled = _configuringAllowed;
    }

    #endregion
  }
}
