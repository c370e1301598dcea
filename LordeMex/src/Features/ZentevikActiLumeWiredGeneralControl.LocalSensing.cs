/*
 * Exposes the local daylight and presence sensing settings, the presence sensor sensitivity, and
 * status messages for those settings and for occupancy sharing, as properties over this control's
 * checkboxes, combo box and status decorators. Every accessor calls ThrowIfDisposed first, so any
 * use after disposal fails before a control is touched. All setters, and the getters for checkbox
 * and combo box values, pass their work to Utility.Threading.ExecuteAction together with this
 * control. The getters for status and message read the widget or decorator directly.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// The getter reads the decorator's message directly, while the setter goes through
        /// ExecuteAction like the other setters.
        /// </summary>
        public string OccupancySharingStatusMessage
        {
                get
                {
                    ThrowIfDisposed();
                    return     _occupancySharingDecorator.StatusMessage;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() =>    _occupancySharingDecorator.StatusMessage =     value, this);
                }
        }
        public bool LocalDaylightSensing
        {
                get
                {
                    ThrowIfDisposed();
                    // The lambda copies Checked into this local. The result is only the checkbox
                    // state if ExecuteAction has run the action by the time it returns; otherwise
                    // the initial false is returned.
                    bool isChecked = false;
                    Utility.Threading.ExecuteAction(() => isChecked = chkLocalDaylightSensing.Checked, this);
                    return isChecked;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() => chkLocalDaylightSensing.Checked = value, this);
                }
        }
        public BorderStatus     LocalDaylightSensingStatus
        {
                get
                {
                    ThrowIfDisposed();
                    // The getter reads WidgetStatus without ExecuteAction, while the setter below
                    // uses it.
                    return chkLocalDaylightSensing.WidgetStatus;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() => chkLocalDaylightSensing.WidgetStatus =     value,  this);
                }
        }
        public string LocalDaylightSensingStatusMessage
        {
                get
                {
                    ThrowIfDisposed();
                    return     _localDaylightSensingDecorator.StatusMessage;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() =>  _localDaylightSensingDecorator.StatusMessage =  value, this);
                }
        }
        public bool LocalPresenceSensing
        {
                get
                {
                    ThrowIfDisposed();
                    // This uses the same capture as LocalDaylightSensing, so the getter returns
                    // false if the action has not run.
                    bool isChecked = false;
                    Utility.Threading.ExecuteAction(() => isChecked = chkLocalPresenceSensing.Checked, this);
                    return isChecked;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() => chkLocalPresenceSensing.Checked = value, this);
                }
        }
        public BorderStatus     LocalPresenceSensingStatus
        {
                get
                {
                    ThrowIfDisposed();
                    return chkLocalPresenceSensing.WidgetStatus;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() =>  chkLocalPresenceSensing.WidgetStatus = value, this);
                }
        }
        public string LocalPresenceSensingStatusMessage
        {
                get
                {
                    ThrowIfDisposed();
                    return     _localPresenceSensingDecorator.StatusMessage;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() =>     _localPresenceSensingDecorator.StatusMessage =      value, this);
                }
        }
        /// <summary>
        /// The value is read with GetComboBoxValue and written with SetComboBoxValue, so converting
        /// between this int and the combo box's selection happens in those helpers, not here.
        /// </summary>
        public int PresenceSensorSensitivity
        {
                get
                {
                    ThrowIfDisposed();
                    int sensitivity = 0;
                    // Same capture pattern, with 0 as the default.
                    Utility.Threading.ExecuteAction(() => sensitivity = GetComboBoxValue(cboPresenceSensorSensitivity), this);
                    return sensitivity;
                }
                set
                {
                    ThrowIfDisposed();
                    Utility.Threading.ExecuteAction(() =>  SetComboBoxValue(cboPresenceSensorSensitivity, value), this);
                }
        }
    }
}
