/*
 * Adds the runtime behaviour of a WinForms settings control: properties that mirror group
 * checkboxes and the enabled state of panel1, helpers that bind integer-keyed option dictionaries
 * to combo boxes, and private methods that raise change events. One _holdEvents flag, set by
 * SuspentEvents and cleared by ResumeEvents, gates every Raise method, so callers can fill the
 * control without notifying subscribers. The properties and the suspend/resume methods call
 * ThrowIfDisposed first, and Dispose releases the decorator fields before the base control.
 */
namespace LordeMex.Features
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;
  using System.Windows;
  using Utility;

  public partial class ZentevikDali102Control : UserControl
  {

    #region Public Properties

    /// <summary>
    /// The getter reads the checkbox itself, while the setter compares against the cached _group12
    /// field and only hands the assignment to Utility.Threading.ExecuteAction when that field
    /// changes. The same pattern repeats for Group13 to Group15.
    /// </summary>
    public bool Group12
    {
      get
      {
        this.ThrowIfDisposed();
        return this.chkGroup12.Checked;
      }

      set
      {
        this.ThrowIfDisposed();

        if (this._group12 != value)
        {
          this._group12 = value;
          Utility.Threading.ExecuteAction(() => this.chkGroup12.Checked = value, this);
        }
      }
    }

    public bool Group13
    {
      get
      {
        this.ThrowIfDisposed();
        return this.chkGroup13.Checked;
      }

      set
      {
        this.ThrowIfDisposed();

        if (this._group13 != value)
        {
          this._group13 = value;
          Utility.Threading.ExecuteAction(() => this.chkGroup13.Checked = value, this);
        }
      }
    }

    public bool Group14
    {
      get
      {
        this.ThrowIfDisposed();
        return this.chkGroup14.Checked;
      }

      set
      {
        this.ThrowIfDisposed();

        if (this._group14 != value)
        {
          this._group14 = value;
          Utility.Threading.ExecuteAction(() => this.chkGroup14.Checked = value, this);
        }
      }
    }

    public bool Group15
    {
      get
      {
        this.ThrowIfDisposed();
        return this.chkGroup15.Checked;
      }

      set
      {
        this.ThrowIfDisposed();

        if (this._group15 != value)
        {
          this._group15 = value;
          Utility.Threading.ExecuteAction(() => this.chkGroup15.Checked = value, this);
        }
      }
    }

    /// <summary>
    /// Setting this toggles panel1.Enabled, which also enables or disables every control nested
    /// inside the panel. The getter returns the cached field rather than reading the panel.
    /// </summary>
    public bool ConfiguringAllowed
    {
      get
      {
        this.ThrowIfDisposed();
        return this._configuringAllowed;
      }

      set
      {
        this.ThrowIfDisposed();

        if (this._configuringAllowed != value)
        {
          this._configuringAllowed = value;
          Utility.Threading.ExecuteAction(() => this.panel1.Enabled = value, this);
        }
      }
    }

    #endregion
    #region Public Methods

    /// <summary>
    /// Walks the whole control tree, not just direct children, so NumericUpDown controls nested in
    /// panels are also updated. Maximum is set before Minimum; with a range of 0 to 100 and a call
    /// of (254, 0), Maximum becomes 254 and Minimum stays 0.
    /// </summary>
    public void InitializeSceneDefaults(int max, int min)
    {
      ZentevikDali102Control.ForEachControl(this, delegate(Control control)
      {
        NumericUpDown numeric = control as NumericUpDown;

        if (numeric == null)
          return;

        numeric.Maximum = max;
        numeric.Minimum = min;
      });
    }

    public void FadeTimeConfigurations(Dictionary<int, string> configurations)
    {
      this.BindComboBox(this.cboFadeTime, configurations);
    }

    public void FadeRateConfigurations(Dictionary<int, string> configurations)
    {
      this.BindComboBox(this.cboFadeRate, configurations);
    }

    public void ExtendedFadeTimeBaseConfigurations(Dictionary<int, string> configurations)
    {
      this.BindComboBox(this.cboExtendedFadeTimeBase, configurations);
    }

    public void ExtendedFadeTimeMuliplierConfigurations(Dictionary<int, string> configurations)
    {
      this.BindComboBox(this.cboExtendedFadeTimeMultiplier, configurations);
    }

    /// <summary>
    /// The flag is a plain bool, not a counter: two calls to SuspentEvents are undone by a single
    /// ResumeEvents.
    /// </summary>
    public void SuspentEvents()
    {
      this.ThrowIfDisposed();
      this._holdEvents = true;
    }

    public void ResumeEvents()
    {
      this.ThrowIfDisposed();
      this._holdEvents = false;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// The decorators are disposed before base.Dispose, and this happens whatever the value of
    /// disposing.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      this._decoratorPowerOnLevel.Dispose();
      this._decoratorSystemFailureLevel.Dispose();
      this._decoratorMinLevel.Dispose();
      this._decoratorMaxLevel.Dispose();
      this._decoratorFadeTime.Dispose();
      this._decoratorFadeRate.Dispose();
      this._decoratorExtendedFadeTimeBase.Dispose();
      this._decoratorExtendedFadeTimeMultiplier.Dispose();
      this._decoratorOperatingMode.Dispose();
      this._decoratorShortAddress.Dispose();
      this._decoratorScenes.Dispose();
      this._decoratorGearGroups.Dispose();

      base.Dispose(disposing);
    }

    #endregion
    #region Private Methods

    /// <summary>
    /// Pre-order, depth-first recursion: for panel1 holding a NumericUpDown, the action runs on
    /// panel1 and then on the NumericUpDown before moving to panel1's next sibling.
    /// </summary>
    private static void ForEachControl(Control parent, Action<Control> action)
    {
      // Execute for each direct child but only iterate over them once
      foreach (Control control in parent.Controls)
      {
        action(control);

        // Now, execute for all children of the child control
        ZentevikDali102Control.ForEachControl(control, action);
      }
    }


    /// <summary>
    /// The exception message carries the runtime type name, so a derived control reports its own
    /// name.
    /// </summary>
    private void ThrowIfDisposed()
    {
      if (this.IsDisposed)
        throw new ObjectDisposedException(this.GetType().Name);
    }

    /// <summary>
    /// Rejects null and empty input because SelectComboBoxValue needs at least one record to fall
    /// back on.
    /// </summary>
    private void BindComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
    {
      if (dataSource == null)
        throw new ArgumentNullException(nameof(dataSource));

      if (dataSource.Count == 0)
        throw new ArgumentOutOfRangeException(nameof(dataSource), "Collection is empty");

      // Create a copy of the collection
      List<KeyValuePair<int, string>> copy = dataSource.ToList();

      // ValueMember and DisplayMember name the Key and Value properties of KeyValuePair, so
      // SelectedValue works with the integer key and the list shows the string.
      comboBox.ValueMember = "Key";
      comboBox.DisplayMember = "Value";
      comboBox.DataSource = copy;
      // The initial selection is the first entry in the dictionary's enumeration order.
      this.SelectComboBoxValue(comboBox, copy[0].Key);
    }

    /// <summary>
    /// Requires DataSource to be the List&lt;KeyValuePair&lt;int, string&gt;&gt; that BindComboBox
    /// assigns. With keys 0, 1 and 2, a value of 5 is not found and key 0 is selected instead.
    /// </summary>
    private void SelectComboBoxValue(ComboBox comboBox, int value)
    {
      // Verify that the value is valid and use first record if matching record not found
      if (((List<KeyValuePair<int, string>>)comboBox.DataSource).Any(r => r.Key == value))
        comboBox.SelectedValue = value;
      else
        // Use the first record if not found
        comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
    }

    /// <summary>
    /// Each Raise method returns early while events are held or when no handler is attached. It
    /// copies the handler into a local first, so a subscriber removed between the null check and
    /// the call cannot cause a null invocation.
    /// </summary>
    private void RaiseGroup12Changed()
    {
      if (this._holdEvents)
        return;

      // This method invokes ChangedPowerOnLevel. The Raise methods below each invoke the handler
      // field named in their own body, which need not match the method's name.
      EventHandler handler = this.ChangedPowerOnLevel;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseGroup13Changed()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.ChangedSystemFailureLevel;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseGroup14Changed()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.ChangedMaxLevel;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseGroup15Changed()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.ChangedMinLevel;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseConfiguringAllowedChanged()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.fadeTimeHandler;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseFadeTimeChanged()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.fadeRateHandler;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseFadeRateChanged()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.extendedFadeTimeBaseHandler;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseExtendedFadeTimeBaseChanged()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.extendedFadeTimeMultiplierHandler;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseExtendedFadeTimeMultiplierChanged()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.operatingModeHandler;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }

    private void RaiseSceneChanged()
    {
      if (this._holdEvents)
        return;

      EventHandler handler = this.changedShortAddressHandler;

      if (handler == null)
        return;

      handler(this, EventArgs.Empty);
    }
    #endregion
  }
}
