/*
 * A WinForms control's power-on level settings and its change events. The events hand subscribers
 * to existing handlers, so ChangedScenes and ChangedGearGroups share the numeric and check-box
 * property events. PowerOnLevel is either a checked box, meaning the value from
 * ValueLookup.ltj(33), or a slider position. Setters check disposal, skip when their cached field
 * already holds the value, and update widgets through Threading.ExecuteAction, while getters read
 * the widgets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Languages;
using Utility;

namespace LordeMex.Features
{
  public partial class ZentevikDali102Control : UserControl
  {
    public event EventHandler ChangedShortAddress
    {
      add { changedShortAddressHandler += value; }
      remove { changedShortAddressHandler -= value; }
    }

    public event EventHandler<PropertyEventArgs> ChangedScenes
    {
      add { NumericPropertyChanged += value; }
      remove { NumericPropertyChanged -= value; }
    }

    public event EventHandler<PropertyEventArgs> ChangedGearGroups
    {
      add { CheckBoxPropertyChanged += value; }
      remove { CheckBoxPropertyChanged -= value; }
    }

    public int PowerOnLevel
    {
      get
      {
        ThrowIfDisposed();
        if (chkPowerOnLevel.Checked)
        {
          // While the box is checked, the slider's position is ignored and this value is reported
          // instead.
          return ValueLookup.ltj(33);
        }
        else
        {
          return slPowerOnLevel.Value;
        }
      }
      set
      {
        ThrowIfDisposed();
        // This value only checks the box and returns, leaving the slider and _powerOnLevel
        // unchanged.
        if (value == ValueLookup.ltj(33))
        {
          Threading.ExecuteAction(() => chkPowerOnLevel.Checked = true, this);
          return;
        }
        // The check is against the cached field rather than the slider, so a slider moved
        // elsewhere keeps its position if the value equals the cache.
        if (_powerOnLevel != value)
        {
          _powerOnLevel = value;

          Threading.ExecuteAction(() => slPowerOnLevel.Value = value, this);
        }
        // Any other value clears the box, even when the slider itself was not changed.
        Threading.ExecuteAction(() => chkPowerOnLevel.Checked = false, this);
      }
    }

    public int PowerOnLevelMax
    {
      get
      {
        ThrowIfDisposed();
        return slPowerOnLevel.Maximum;
      }
      set
      {
        ThrowIfDisposed();
        if (_powerOnLevelMax == value)
          return;

        _powerOnLevelMax = value;

        Threading.ExecuteAction(() => slPowerOnLevel.Maximum = value, this);
      }
    }

    public int PowerOnLevelMin
    {
      get
      {
        ThrowIfDisposed();
        return slPowerOnLevel.Minimum;
      }
      set
      {
        ThrowIfDisposed();
        if (_powerOnLevelMin == value)
          return;

        _powerOnLevelMin = value;

        Threading.ExecuteAction(() => slPowerOnLevel.Minimum = value, this);
      }
    }

    public BorderStatus PowerOnLevelStatus
    {
      get
      {
        ThrowIfDisposed();
        return slPowerOnLevel.WidgetStatus;
      }
      set
      {
        ThrowIfDisposed();
        if (_powerOnLevelStatus == value)
          return;

        _powerOnLevelStatus = value;

        Threading.ExecuteAction(() => slPowerOnLevel.WidgetStatus = value, this);
      }
    }
  }
}
