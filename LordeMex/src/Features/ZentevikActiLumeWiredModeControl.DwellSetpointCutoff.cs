/*
 * Exposes the background level, dwell time, calibrated setpoint and daylight regulation cutoff
 * settings of the wired mode control as properties, each with a border status and, except for the
 * cutoff, a status message. Every accessor first calls EnsureNotDisposed. The dwell time, setpoint
 * and cutoff values live in backing fields, which their getters return. Their setters store the
 * field and then pass the text box update to Utility.Threading.ExecuteAction along with this
 * control. Status and message setters go through the same helper, but their getters read the
 * widget or decorator directly.
 */
using System;
using Utility;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        public BorderStatus BackgroundLevelStatus
        {
            get
            {
                EnsureNotDisposed();
                // The read goes straight to the text box widget and does not pass through the
                // ExecuteAction helper used by the setter.
                return tbBackgroundLevel.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // The lambda captures the incoming value, so the status applied is the one given
                // to this call.
                Utility.Threading.ExecuteAction(new System.Action(() => tbBackgroundLevel.WidgetStatus = value), this);
            }
        }

        public string BackgroundLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _backgroundLevelDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new System.Action(() => _backgroundLevelDecorator.StatusMessage = value), this);
            }
        }

        public int DwellTime
        {
            get
            {
                EnsureNotDisposed();
                return _dwellTime;
            }
            set
            {
                EnsureNotDisposed();
                // An unchanged value is ignored, so assigning the current value does not rewrite
                // the text box, even if the text shown there has since been edited to something
                // else.
                if (_dwellTime != value)
                {
                    // The field is set before the UI update is requested, so the getter returns
                    // the new number straight away whenever the text box assignment actually runs.
                    _dwellTime = value;
                    Utility.Threading.ExecuteAction(new System.Action(() =>
                    {
                        // The lambda uses the captured value rather than _dwellTime, so the text
                        // matches this assignment even if the field changes again first.
                        tbDwellTime.Text = value.ToString();
                    }), this);
                }
            }
        }

        public BorderStatus DwellTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbDwellTime.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new System.Action(() => tbDwellTime.WidgetStatus = value), this);
            }
        }

        public string DwellTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _dwellTimeDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new System.Action(() => _dwellTimeDecorator.StatusMessage = value), this);
            }
        }

        public int CalibratedSetpoint
        {
            get
            {
                EnsureNotDisposed();
                return _calibratedSetpoint;
            }
            set
            {
                EnsureNotDisposed();
                // Same pattern as DwellTime: equal values are skipped, and the field is updated
                // before the text box.
                if (_calibratedSetpoint != value)
                {
                    _calibratedSetpoint = value;
                    Utility.Threading.ExecuteAction(new System.Action(() =>
                    {
                        tbCalibratedSetpoint.Text = value.ToString();
                    }), this);
                }
            }
        }

        public BorderStatus CalibratedSetpointStatus
        {
            get
            {
                EnsureNotDisposed();
                return tbCalibratedSetpoint.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new System.Action(() => tbCalibratedSetpoint.WidgetStatus = value), this);
            }
        }

        public string CalibratedSetpointStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _calibratedSetpointDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new System.Action(() => _calibratedSetpointDecorator.StatusMessage = value), this);
            }
        }

        /// <summary>
        /// As a byte, the cutoff is limited to 0 to 255; for example, 200 is shown in the text box
        /// as "200".
        /// </summary>
        public byte DaylightRegulationCutoff
        {
            get
            {
                EnsureNotDisposed();
                return _daylightRegulationCutoff;
            }
            set
            {
                EnsureNotDisposed();
                if (_daylightRegulationCutoff != value)
                {
                    // The field is updated first, so reading DaylightRegulationCutoff returns 200
                    // right after assigning 200, whatever happens to the text box.
                    _daylightRegulationCutoff = value;
                    Utility.Threading.ExecuteAction(new System.Action(() =>
                    {
                        tbDaylightRegulationCutoff.Text = value.ToString();
                    }), this);
                }
            }
        }

        public BorderStatus DaylightRegulationCutoffStatus
        {
            get
            {
                EnsureNotDisposed();
                // Unlike the other settings, the cutoff exposes only a border status here, with no
                // status message property.
                return tbDaylightRegulationCutoff.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Utility.Threading.ExecuteAction(new System.Action(() => tbDaylightRegulationCutoff.WidgetStatus = value), this);
            }
        }
    }
}
