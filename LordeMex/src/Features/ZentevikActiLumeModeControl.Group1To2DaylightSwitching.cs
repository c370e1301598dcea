/*
 * Exposes the Group 5 regulation checkbox and the Group 1 and Group 2 daylight-switching
 * checkboxes as public properties: a checked state (Groups 1 and 2), a border status and a status
 * message for each. Every accessor calls ThrowIfDisposed before touching a widget. Every setter,
 * and the bool getters, route the widget access through Threading.ExecuteAction with this control.
 * Border-status and message getters read the widget or decorator directly. Status messages live on
 * per-group decorator fields rather than on the checkboxes themselves.
 */
#region using

using Utility;
using System.Windows.Forms;

#endregion using

namespace LordeMex.Features
{
    /// <summary>
    /// User control to handle ActiLume's Mode menu features - Light Regulation, Scene setting
    /// and Day light switching
    /// </summary>
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Gets or sets border status of Group 5 ActLight regulation
        /// </summary>
        public BorderStatus Group5ActivateRegulationStatus
        {
            get
            {
                // The disposal check runs before the widget is read, so a disposed control reports
                // through ThrowIfDisposed instead of reading a released checkbox.
                ThrowIfDisposed();
                return chkGroup5Activate.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                // The new status is applied inside the helper action rather than assigned inline,
                // matching every other setter in this file.
                Threading.ExecuteAction(() =>
                {
                    chkGroup5Activate.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Reads and writes the message held by the Group 5 regulation decorator, which is paired
        /// with the chkGroup5Activate border status above.
        /// </summary>
        public string Group5ActivateRegulationStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group5ActivateRegulationDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    _group5ActivateRegulationDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets Group 1 day light switching status.
        /// </summary>
        public bool Group1DaylightSwitching
        {
            get
            {
                // The lambda writes into this captured local, which starts false. The getter
                // returns whatever it holds once the helper call returns.
                bool exists = false;
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    exists = chkGroup1DaylightSwitching.Checked;
                }, this);
                return exists;

            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    chkGroup1DaylightSwitching.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets border status of Day light switching of group 1
        /// </summary>
        public BorderStatus Group1DaylightSwitchingStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup1DaylightSwitching.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    chkGroup1DaylightSwitching.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Same pattern as the Group 5 message, but backed by the Group 1 daylight-switching
        /// decorator.
        /// </summary>
        public string Group1DaylightSwitchingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group1DaylightSwitchingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    _group1DaylightSwitchingDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets Group 2 day light switching status
        /// </summary>
        public bool Group2DaylightSwitching
        {
            get
            {
                // Same captured-local pattern as the Group 1 getter, with an extra configuration
                // override applied inside the action.
                bool exists = false;
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    // The result is forced to false when Config.HWGroup equals Config.HG_ACTILUME
                    // and Config.SW_ACTILUMECOLORTEMPERATURE equals ValueLookup.ltj(2), whatever
                    // the checkbox shows. If either comparison fails, the checkbox state is
                    // returned. The setter has no such override, so a value written here may read
                    // back as false.
                    exists = (Config.HG_ACTILUME == Config.HWGroup &&
                           (Config.SW_ACTILUMECOLORTEMPERATURE == ValueLookup.ltj(2))) ?
                           false : chkGroup2DaylightSwitching.Checked;
                }, this);

                return exists;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    chkGroup2DaylightSwitching.Checked = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets border status of Day light switching of group 2
        /// </summary>
        public BorderStatus Group2DaylightSwitchingStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup2DaylightSwitching.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    chkGroup2DaylightSwitching.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Backed by the Group 2 daylight-switching decorator. Unlike Group2DaylightSwitching, it
        /// has no configuration override.
        /// </summary>
        public string Group2DaylightSwitchingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group2DaylightSwitchingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() =>
                {
                    _group2DaylightSwitchingDecorator.StatusMessage = value;
                }, this);
            }
        }
    }
}
