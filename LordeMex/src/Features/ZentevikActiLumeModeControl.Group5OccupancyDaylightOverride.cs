/*
 * Exposes the Group 5 occupancy mode and the Group 1 and Group 2 daylight overrides as typed
 * properties, plus a status and status message for each except Group 2, and the Group 4 status
 * message. Every accessor calls ThrowIfDisposed first. Setters, and the getters that read a value,
 * go through Threading.ExecuteAction with this control. Status and message getters read the widget
 * or decorator directly.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        #region Public properties
        public string Group4OccupancyModeStatusMessage
        {
            set
            {
                // Checking disposal first means a disposed control throws before any work is
                // handed to ExecuteAction.
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group4OccupancyModeDecorator.StatusMessage = value, this);
            }
            get
            {
                ThrowIfDisposed();

                return _group4OccupancyModeDecorator.StatusMessage;
            }
        }

        public int Group5OccupancyMode
        {
            get
            {
                ThrowIfDisposed();
                // The lambda writes into this captured local, and the getter returns it after
                // ExecuteAction; it stays 0 only if the lambda never assigns it.
                int value = 0;
                // Unboxing with (int) throws if SelectedValue is null or holds a type other than
                // int.
                Threading.ExecuteAction(() => value = (int)cboGroup5OccupancyMode.SelectedValue, this);
                return value;
            }
            set
            {
                ThrowIfDisposed();
                // The setter stores a plain int as the selected value (the key), and the getter above casts
                // it back to int.
                Threading.ExecuteAction(() => cboGroup5OccupancyMode.SelectedValue = value, this);
            }
        }

        /// <summary>
        /// The border status lives on the combo's WidgetStatus, while the message text lives on a
        /// separate decorator.
        /// </summary>
        public BorderStatus Group5OccupancyModeStatus
        {
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup5OccupancyMode.WidgetStatus = value, this);
            }
            get
            {
                ThrowIfDisposed();

                // Unlike the value getter, this reads WidgetStatus directly rather than through
                // ExecuteAction.
                return cboGroup5OccupancyMode.WidgetStatus;
            }
        }

        public string Group5OccupancyModeStatusMessage
        {
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group5OccupancyModeDecorator.StatusMessage = value, this);
            }
            get
            {
                ThrowIfDisposed();

                return _group5OccupancyModeDecorator.StatusMessage;
            }
        }

        public bool Group1DaylightOverride
        {
            get
            {
                ThrowIfDisposed();
                // This uses the same captured-local pattern as the combo getter, defaulting to
                // false.
                bool isChecked = false;
                Threading.ExecuteAction(() => isChecked = chkGroup1DaylightOverride.Checked, this);
                return isChecked;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => chkGroup1DaylightOverride.Checked = value, this);
            }
        }

        public BorderStatus Group1DaylightOverrideStatus
        {
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => chkGroup1DaylightOverride.WidgetStatus = value, this);
            }
            get
            {
                ThrowIfDisposed();

                return chkGroup1DaylightOverride.WidgetStatus;
            }
        }

        /// <summary>
        /// The message for the Group 1 checkbox is kept on its own decorator, apart from the
        /// checkbox's WidgetStatus.
        /// </summary>
        public string Group1DaylightOverrideStatusMessage
        {
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group1DaylightOverrideDecorator.StatusMessage = value, this);
            }
            get
            {
                ThrowIfDisposed();

                return _group1DaylightOverrideDecorator.StatusMessage;
            }
        }

        /// <summary>
        /// Group 2 exposes only the checked state here, with no status or message property.
        /// </summary>
        public bool Group2DaylightOverride
        {
            get
            {
                ThrowIfDisposed();
                bool isChecked = false;
                Threading.ExecuteAction(() => isChecked = chkGroup2DaylightOverride.Checked, this);
                return isChecked;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => chkGroup2DaylightOverride.Checked = value, this);
            }
        }
        #endregion
    }
}
