/*
 * Public setters and properties that let outside code push option lists, a status message, a
 * calibrated setpoint and an editing flag into this control. Each member first calls
 * ThrowIfDisposed, then passes the real work as a delegate to Threading.ExecuteAction together
 * with this control, where private Set...Values methods update the control. Only SetModes and
 * SetCalibratedSetpoint call InvokeValuesChanged; the other setters do not raise it here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        #region DaliOccupancyReportingDecorator

        public string DaliOccupancyReportingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // The getter reads the decorator's StatusMessage directly without going through
                // ExecuteAction, while the setter changes it only through
                // SetDaliOccupancyReportingValues.
                return _daliOccupancyReportingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => SetDaliOccupancyReportingValues(value), this);
            }
        }

        #endregion DaliOccupancyReportingDecorator

        #region ConfiguringAllowed

        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                ThrowIfDisposed();

                // An unchanged value returns early, so ApplyConfiguringAllowed runs only on a real
                // change; setting true twice applies it once.
                if (_configuringAllowed == value) return;

                // The field is written on the calling side before the apply step is handed to
                // ExecuteAction, so the getter returns the new value as soon as this setter
                // returns.
                _configuringAllowed = value;

                Threading.ExecuteAction(ApplyConfiguringAllowed, this);
            }
        }

        #endregion ConfiguringAllowed

        #region SetCalibratedSetpoint

        public void SetCalibratedSetpoint(int value)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetCalibratedSetpointValues(value), this);
            // InvokeValuesChanged is called outside the delegate, after ExecuteAction returns,
            // unlike SetModes, which raises it inside its delegate.
            InvokeValuesChanged();
        }

        #endregion SetCalibratedSetpoint

        #region SetConfigurations

        /// <summary>
        /// Like the list setters below, the int-to-string dictionary is handed to its private
        /// Set...Values helper, and no values-changed notification is raised.
        /// </summary>
        public void SetConfigurations(Dictionary<int, string> configurations)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetConfigurationValues(configurations), this);
        }

        #endregion SetConfigurations

        #region SetModes

        public void SetModes(Dictionary<int, string> modes)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() =>
            {
                SetModesValues(modes);
                // Placed inside the delegate, so the notification follows SetModesValues within
                // the same executed action.
                InvokeValuesChanged();
            }, this);
        }

        #endregion SetModes

        #region SetIrChannels

        public void SetIrChannels(Dictionary<int, string> irChannels)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetIrChannelsValues(irChannels), this);
        }

        #endregion SetIrChannels

        #region SetRegions

        public void SetRegions(Dictionary<int, string> regions)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetRegionsValues(regions), this);
        }

        #endregion SetRegions

        #region SetOccupancySharingValues

        public void SetOccupancySharingValues(Dictionary<int, string> occupancySharingValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetOccupancySharingValuesValues(occupancySharingValues), this);
        }

        #endregion SetOccupancySharingValues

        #region SetPresenceSensorSensitivityValues

        public void SetPresenceSensorSensitivityValues(Dictionary<int, string> presenceSensorSensitivityValues)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetPresenceSensorSensitivityValuesValues(presenceSensorSensitivityValues), this);
        }

        #endregion SetPresenceSensorSensitivityValues

        #region SetNightModeHoldTimes

        public void SetNightModeHoldTimes(Dictionary<int, string> nightModeHoldTimes)
        {
            ThrowIfDisposed();
            // Forwards to SetNightModeHoldTimesValue, whose name is singular, unlike the other
            // helpers.
            Threading.ExecuteAction(() => SetNightModeHoldTimesValue(nightModeHoldTimes), this);
        }

        #endregion SetNightModeHoldTimes

        #region SetNightModeBackgroundLevels

        public void SetNightModeBackgroundLevels(Dictionary<int, string> nightModeBackgroundLevels)
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(() => SetNightModeBackgroundLevelsValues(nightModeBackgroundLevels), this);
        }

        #endregion SetNightModeBackgroundLevels
    }
}
