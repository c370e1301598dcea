/*
 * Exposes the level-4 failure slider's value and on/off state, the minimum and maximum of all four
 * failure sliders, and the first slider's border status as properties of the control. Every
 * accessor first calls VerifyObjectIsNotDisposed. Getters read the widget itself. Setters compare
 * against a private cached field and, only when it differs, store the value and hand the widget
 * assignment to Threading.ExecuteAction together with this control. The cached fields therefore
 * record only the last value set through these properties, not changes made on the widget
 * directly.
 */
namespace LordeMex.Features
{
  using Languages;

  using System.Windows.Forms;

  using Utility;

  public partial class ZentevikDali102MC4Control
  {
    public int SystemFailureLevel4
    {
      get
      {
        VerifyObjectIsNotDisposed();
        // An unchecked box reports 0 whatever the slider shows: slider at 7 and checked gives 7,
        // unchecked gives 0. So 0 means the level is switched off.
        return chkSystemFailureLevel4.Checked ? slSystemFailureLevel4.Value : 0;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        // Setting 0 only unchecks the box. The slider value and the cached field keep their old
        // value, so checking the box again brings back the previous slider reading.
        if (value == 0)
        {
          Threading.ExecuteAction(delegate { chkSystemFailureLevel4.Checked = false; }, this);
        }
        else
        {
          // The cache test skips a redundant slider update. For example, setting 5 twice writes
          // the slider once.
          if ( _systemFailureLevel4 != value )
          {
            _systemFailureLevel4 = value;
            Threading.ExecuteAction(delegate { slSystemFailureLevel4.Value = value; }, this);
          }
          // This runs even when the value matched the cache, so reassigning the current nonzero
          // value still re-enables a box that was unchecked.
          Threading.ExecuteAction(delegate { chkSystemFailureLevel4.Checked = true; }, this);
        }
      }
    }

    /// <summary>
    /// Each Max and Min setter changes one bound independently. Nothing here checks that a minimum
    /// stays at or below its matching maximum.
    /// </summary>
    public int SystemFailureLevelMax
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel.Maximum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMax != value)
        {
          _systemFailureLevelMax = value;
          // The lambda captures value, so the widget receives the same number that was stored in
          // the cache.
          Threading.ExecuteAction(delegate { slSystemFailureLevel.Maximum = value; }, this);
        }
      }
    }

    public int SystemFailureLevelMax2
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel2.Maximum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMax2 != value)
        {
          _systemFailureLevelMax2 = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel2.Maximum = value; }, this);
        }
      }
    }

    public int SystemFailureLevelMax3
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel3.Maximum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMax3 != value)
        {
          _systemFailureLevelMax3 = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel3.Maximum = value; }, this);
        }
      }
    }
    
    public int SystemFailureLevelMax4
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel4.Maximum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMax4 != value)
        {
          _systemFailureLevelMax4 = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel4.Maximum = value; }, this);
        }
      }
    }

    public int SystemFailureLevelMin
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel.Minimum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMin != value)
        {
          _systemFailureLevelMin = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel.Minimum = value; }, this);
        }
      }
    }

    public int SystemFailureLevelMin2
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel2.Minimum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMin2 != value)
        {
          _systemFailureLevelMin2 = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel2.Minimum = value; }, this);
        }
      }
    }
    
    public int SystemFailureLevelMin3
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel3.Minimum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMin3 != value)
        {
          _systemFailureLevelMin3 = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel3.Minimum = value; }, this);
        }
      }
    }

    public int SystemFailureLevelMin4
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel4.Minimum;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelMin4 != value)
        {
          _systemFailureLevelMin4 = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel4.Minimum = value; }, this);
        }
      }
    }

    /// <summary>
    /// Only the first slider's status is exposed. Like the bounds, it is written to the widget only
    /// when it differs from the last status set through this property.
    /// </summary>
    public BorderStatus SystemFailureLevelStatus
    {
      get
      {
        VerifyObjectIsNotDisposed();
        return slSystemFailureLevel.WidgetStatus;
      }
      set
      {
        VerifyObjectIsNotDisposed();
        if (_systemFailureLevelStatus != value)
        {
          _systemFailureLevelStatus = value;
          Threading.ExecuteAction(delegate { slSystemFailureLevel.WidgetStatus = value; }, this);
        }
      }
    }
  }
}
