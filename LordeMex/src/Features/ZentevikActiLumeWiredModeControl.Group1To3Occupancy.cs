/*
 * Exposes the occupancy-mode selectors for groups 1 to 3, their border statuses and status
 * messages, and the daylight regulation cutoff message as properties of the wired-mode control.
 * Every accessor first calls EnsureNotDisposed. Each setter, and each occupancy-mode getter,
 * passes its work as a lambda to Threading.ExecuteAction along with this control. The status and
 * message getters read their widget or decorator directly. Each status and message pair acts on
 * two separate objects: the selector's WidgetStatus and a per-group decorator's StatusMessage.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        #region Public Properties

        /// <summary>
        /// Only the decorator's message is exposed here. The getter reads it directly, while the
        /// setter hands the assignment to Threading.ExecuteAction.
        /// </summary>
        public string DaylightRegulationCutoffStatusMessage
        {
            get
            {
                this.EnsureNotDisposed();

                return _daylightRegulationCutoffDecorator.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    _daylightRegulationCutoffDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// The value is the selector's SelectedIndex, not a separate mode code, so its meaning
        /// follows the order of entries in cboGroup1OccupancyMode; for example, 2 selects the third
        /// entry.
        /// </summary>
        public int Group1OccupancyMode
        {
            get
            {
                this.EnsureNotDisposed();

                // Starts at 0 and is returned as whatever the lambda stored by the time
                // ExecuteAction returns; if the lambda has not run yet, the caller gets 0 instead
                // of the selector's index.
                int result = 0;

                Threading.ExecuteAction(() =>
                {
                    result = cboGroup1OccupancyMode.SelectedIndex;
                }, this);

                return result;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    // The index is passed on without any range check here, so any limit comes from
                    // the selector itself.
                    cboGroup1OccupancyMode.SelectedIndex = value;
                }, this);
            }
        }

        public BorderStatus Group1OccupancyModeStatus
        {
            get
            {
                this.EnsureNotDisposed();

                // Read straight off the selector without ExecuteAction, unlike the setter below.
                return cboGroup1OccupancyMode.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    cboGroup1OccupancyMode.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// The message is kept on _group1OccupancyModeDecorator, separate from the selector's
        /// WidgetStatus, so setting one of the two properties leaves the other unchanged.
        /// </summary>
        public string Group1OccupancyModeStatusMessage
        {
            get
            {
                this.EnsureNotDisposed();

                return _group1OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    _group1OccupancyModeDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Follows the same pattern as Group1OccupancyMode, including the 0 default, but uses
        /// cboGroup2OccupancyMode.
        /// </summary>
        public int Group2OccupancyMode
        {
            get
            {
                this.EnsureNotDisposed();

                int result = 0;

                Threading.ExecuteAction(() =>
                {
                    result = cboGroup2OccupancyMode.SelectedIndex;
                }, this);

                return result;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    cboGroup2OccupancyMode.SelectedIndex = value;
                }, this);
            }
        }

        public BorderStatus Group2OccupancyModeStatus
        {
            get
            {
                this.EnsureNotDisposed();

                return cboGroup2OccupancyMode.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    cboGroup2OccupancyMode.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// The group 2 decorator is separate from the selector, as in group 1.
        /// </summary>
        public string Group2OccupancyModeStatusMessage
        {
            get
            {
                this.EnsureNotDisposed();

                return _group2OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    _group2OccupancyModeDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Follows the same index-based pattern for cboGroup3OccupancyMode.
        /// </summary>
        public int Group3OccupancyMode
        {
            get
            {
                this.EnsureNotDisposed();

                int result = 0;

                Threading.ExecuteAction(() =>
                {
                    result = cboGroup3OccupancyMode.SelectedIndex;
                }, this);

                return result;
            }
            set
            {
                this.EnsureNotDisposed();

                Threading.ExecuteAction(() =>
                {
                    cboGroup3OccupancyMode.SelectedIndex = value;
                }, this);
            }
        }

        #endregion
    }
}
