/*
 * Exposes a border status and a status message as public properties for each driver and lamp field
 * on the control. Getters read the current value straight from the field's widget or decorator on
 * the calling thread. Setters instead pass the assignment as a delegate, together with this
 * control, to Threading.ExecuteAction. Every accessor calls ThrowIfDisposed first. The lamp life
 * time field has only a message property and no border status.
 */
#region using directives

using System.Windows.Forms;
using Utility;

#endregion

namespace LordeMex.Features {
  public partial class ZentevikComBoxControl : UserControl {
    #region ZentevikStatusZentevikStatus
    #region LampLIfeTime

    /// <summary>
    /// Message text held by the lamp life time decorator; no matching BorderStatus property exists
    /// for this field.
    /// </summary>
    public string LampLifeTimeStatusMessage {
      get   {
        ThrowIfDisposed();
        return _lampLifeTimeDecorator.StatusMessage;
      }
      set {
        // The disposed check runs on the caller's thread before the assignment is handed to
        // Threading.ExecuteAction, so it does not depend on when the delegate itself runs.
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          // The lambda captures value, so the decorator receives the value passed to this setter
          // call.
          _lampLifeTimeDecorator.StatusMessage = value;
        }, this);
      }
    }
    #endregion
    #region DimmingInterface

    /// <summary>
    /// Border status of the dimming interface widget; its message lives on a separate decorator,
    /// not on the widget.
    /// </summary>
    public BorderStatus DimmingInterfaceStatus {
      get {
        ThrowIfDisposed();
        // Unlike the setter, the read is not routed through Threading.ExecuteAction.
        return slrDimmingInterface.WidgetStatus;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          slrDimmingInterface.WidgetStatus = value;
        }, this);
      }
    }

    public string DimmingInterfaceStatusMessage {
      get {
        ThrowIfDisposed();
        return _dimmingInterfaceDecorator.StatusMessage;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          _dimmingInterfaceDecorator.StatusMessage = value;
        }, this);
      }
    }
    #endregion
    #region NumberOfDrivers

    /// <summary>
    /// Same split as the dimming interface pair: the status is on slrNumberOfDrivers and the
    /// message is on its decorator.
    /// </summary>
    public BorderStatus NumberOfDriversStatus {
      get {
        ThrowIfDisposed();
        return slrNumberOfDrivers.WidgetStatus;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          slrNumberOfDrivers.WidgetStatus = value;
        }, this);
      }
    }

    public string NumberOfDriversStatusMessage {
      get {
        ThrowIfDisposed();
        return _numberOfDriversDecorator.StatusMessage;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          _numberOfDriversDecorator.StatusMessage = value;
        }, this);
      }
    }
    #endregion
    #region NumberOfLamps

    /// <summary>
    /// The number of lamps status and message follow the same widget and decorator split.
    /// </summary>
    public BorderStatus NumberOfLampsStatus {
      get {
        ThrowIfDisposed();
        return slrNumberOfLamps.WidgetStatus;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          slrNumberOfLamps.WidgetStatus = value;
        }, this);
      }
    }

    public string NumberOfLampsStatusMessage {
      get {
        ThrowIfDisposed();
        return _numberOfLampsDecorator.StatusMessage;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          _numberOfLampsDecorator.StatusMessage = value;
        }, this);
      }
    }
    #endregion
    #region LampTechnology

    /// <summary>
    /// The lamp technology pair keeps the same pattern: read directly, set through ExecuteAction.
    /// </summary>
    public BorderStatus LampTechnologyStatus {
      get {
        ThrowIfDisposed();
        return slrLampTechnology.WidgetStatus;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          slrLampTechnology.WidgetStatus = value;
        }, this);
      }
    }

    public string LampTechnologyStatusMessage {
      get {
        ThrowIfDisposed();
        return _lampTechnologyDecorator.StatusMessage;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          _lampTechnologyDecorator.StatusMessage = value;
        }, this);
      }
    }
    #endregion
    #region LuxLumGain

    /// <summary>
    /// The LuxLumGain status and message repeat the pattern used by the other fields.
    /// </summary>
    public BorderStatus LuxLumGainStatus {
      get {
        ThrowIfDisposed();
        return slrLuxLumGain.WidgetStatus;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          slrLuxLumGain.WidgetStatus = value;
        }, this);
      }
    }

    public string LuxLumGainStatusMessage {
      get {
        ThrowIfDisposed();
        return _luxLumGainDecorator.StatusMessage;
      }
      set {
        ThrowIfDisposed();
        Threading.ExecuteAction(() => {
          _luxLumGainDecorator.StatusMessage = value;
        }, this);
      }
    }
    #endregion
    #endregion
  }
}
