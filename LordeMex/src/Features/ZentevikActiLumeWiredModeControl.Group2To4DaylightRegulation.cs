/*
 * Exposes the daylight regulation settings of lighting groups 1 to 4 on the wired mode control as
 * properties that outside code can read and write. Each group has a checkbox for on or off, a
 * border status drawn on that checkbox, and a status message held by a decorator object. Every
 * accessor first calls EnsureNotDisposed, and most reads and writes of the controls go through
 * Threading.ExecuteAction with this control as the target. Changing a group's checkbox also calls
 * UpdateControlStates so that dependent controls follow the new value.
 */
using LordeMex.Properties;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        public string Group1DaylightRegulationStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Unlike the setter, this read skips Threading.ExecuteAction and returns the
                // decorator's current message directly.
                return _group1DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _group1DaylightRegulationDecorator.StatusMessage = value; }, this);
            }
        }

        public bool Group2DaylightRegulation
        {
            get
            {
                EnsureNotDisposed();
                // The lambda writes the checkbox state into this local, so if the action has not
                // run by the time of return, the getter yields false.
                var value = false;
                Threading.ExecuteAction(() => value = chkGroup2DaylightRegulation.Checked, this);
                return value;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup2DaylightRegulation.Checked = value, this);
                // Called after the checkbox is set, so UpdateControlStates works from the new
                // checked value.
                Threading.ExecuteAction(UpdateControlStates, this);
            }
        }

        public BorderStatus Group2DaylightRegulationStatus
        {
            get
            {
                EnsureNotDisposed();
                // WidgetStatus is read straight from the checkbox without Threading.ExecuteAction,
                // unlike the setter below.
                return chkGroup2DaylightRegulation.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup2DaylightRegulation.WidgetStatus = value, this);
            }
        }

        public string Group2DaylightRegulationStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group2DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _group2DaylightRegulationDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Group 3 follows the same pattern as group 2, with the checked state read and written
        /// through Threading.ExecuteAction and a state refresh after each write.
        /// </summary>
        public bool Group3DaylightRegulation
        {
            get
            {
                EnsureNotDisposed();
                var value = false;
                Threading.ExecuteAction(() => value = chkGroup3DaylightRegulation.Checked, this);
                return value;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup3DaylightRegulation.Checked = value, this);
                Threading.ExecuteAction(UpdateControlStates, this);
            }
        }

        public BorderStatus Group3DaylightRegulationStatus
        {
            get
            {
                EnsureNotDisposed();
                return chkGroup3DaylightRegulation.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup3DaylightRegulation.WidgetStatus = value, this);
            }
        }

        public string Group3DaylightRegulationStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group3DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _group3DaylightRegulationDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Group 4 only exposes its checked state here, and setting it also refreshes the dependent
        /// control states.
        /// </summary>
        public bool Group4DaylightRegulation
        {
            get
            {
                EnsureNotDisposed();
                var value = false;
                Threading.ExecuteAction(() => value = chkGroup4DaylightRegulation.Checked, this);
                return value;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => chkGroup4DaylightRegulation.Checked = value, this);
                Threading.ExecuteAction(UpdateControlStates, this);
            }
        }
    }
}
