/*
 * Exposes the checked state, border status and status message of the group 4 and group 5 daylight
 * switching checkboxes, plus the checked state and border status of the group 1 daylight
 * regulation checkbox, as properties of the wired mode control. Every accessor first calls
 * EnsureNotDisposed. Checked-state reads and writes, status writes and message writes go through
 * Threading.ExecuteAction with this control, while status and message reads touch the widget or
 * decorator directly. Setting Group1DaylightRegulation is the only setter here that also runs
 * UpdateControlStates.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        public bool Group4DaylightSwitching
        {
            get
            {
                EnsureNotDisposed();
                // The lambda writes this captured local; if it has not run by the time
                // ExecuteAction returns, the getter reports false.
                bool isChecked = false;
                Threading.ExecuteAction(() => isChecked = chkGroup4DaylightSwitching.Checked, this);
                return isChecked;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup4DaylightSwitching.Checked = value, this);
            }
        }

        public BorderStatus Group4DaylightSwitchingStatus
        {
            get
            {
                EnsureNotDisposed();
                // Read without ExecuteAction, unlike the setter, so the value comes straight from
                // the widget on the calling thread.
                return chkGroup4DaylightSwitching.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup4DaylightSwitching.WidgetStatus = value, this);
            }
        }

        public string Group4DaylightSwitchingStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // The message lives on the decorator field rather than on the checkbox itself;
                // only the write path goes through ExecuteAction.
                return _group4DaylightSwitchingDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => _group4DaylightSwitchingDecorator.StatusMessage = value, this);
            }
        }
        public bool Group5DaylightSwitching
        {
            get
            {
                EnsureNotDisposed();
                bool isChecked = false;
                // Same captured-local pattern as Group4DaylightSwitching, defaulting to false.
                Threading.ExecuteAction(() => isChecked = chkGroup5DaylightSwitching.Checked, this);
                return isChecked;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup5DaylightSwitching.Checked = value, this);
            }
        }

        public BorderStatus Group5DaylightSwitchingStatus
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup5DaylightSwitching.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup5DaylightSwitching.WidgetStatus = value, this);
            }
        }

        public string Group5DaylightSwitchingStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Like the group 4 message, read directly from its own decorator.
                return _group5DaylightSwitchingDecorator.StatusMessage;
            }
            
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => _group5DaylightSwitchingDecorator.StatusMessage = value, this);
            }
        }

        public bool Group1DaylightRegulation
        {
            get
            {
                EnsureNotDisposed();
                bool isChecked = false;
                Threading.ExecuteAction(() => isChecked = chkGroup1DaylightRegulation.Checked, this);
                return isChecked;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup1DaylightRegulation.Checked = value, this);
                // Runs only after the new checked state is applied, so
                // UpdateControlStates works from the value just set rather than
                // the previous one.
                Threading.ExecuteAction(UpdateControlStates, this);
            }
        }

        public BorderStatus Group1DaylightRegulationStatus
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup1DaylightRegulation.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // Only the border status changes here; unlike the checked-state setter,
                // UpdateControlStates is not run afterwards.
                Threading.ExecuteAction(() => chkGroup1DaylightRegulation.WidgetStatus = value, this);
            }
        }
    }
}
