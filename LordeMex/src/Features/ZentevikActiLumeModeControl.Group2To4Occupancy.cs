/*
 * Exposes the occupancy-mode selectors for groups 2, 3 and 4 on this mode control as public
 * properties. Each group has its combo box's selected index and its border status, and groups 2
 * and 3 also have a status message held by a separate decorator field. Every accessor first calls
 * ThrowIfDisposed. Index reads and all writes are routed through Threading.ExecuteAction with this
 * control as the target, while status and message reads go straight to the widget or decorator.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        #region Group2 Occupancy Mode
        /// <summary>
        /// Group 2's mode as the combo box's selected index rather than as an item value.
        /// </summary>
        public int Group2OccupancyMode
        {
            get
            {
                ThrowIfDisposed();
                // Stays 0 unless the lambda has written the captured local by the time
                // ExecuteAction returns, so 0 is the fallback result.
                int option = 0;
                Threading.ExecuteAction(() => option = cboGroup2OccupancyMode.SelectedIndex, this);
                return option;
            }
            set
            {
                ThrowIfDisposed();
                // The index is handed to SelectedIndex unchanged, with no range check in this
                // setter.
                Threading.ExecuteAction(() => cboGroup2OccupancyMode.SelectedIndex = value, this);
            }
        }

        public BorderStatus Group2OccupancyModeStatus
        {
            get
            {
                ThrowIfDisposed();
                // Read directly from WidgetStatus without ExecuteAction, unlike the setter below.
                return cboGroup2OccupancyMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup2OccupancyMode.WidgetStatus = value, this);
            }
        }


        public string Group2OccupancyModeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // The message is kept on the decorator, not on the combo box that carries the
                // border status.
                return _group2OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group2OccupancyModeDecorator.StatusMessage = value, this);
            }
        }
        #endregion

        #region Group3 Occupancy Mode

        /// <summary>
        /// Same index pattern as group 2, bound to cboGroup3OccupancyMode.
        /// </summary>
        public int Group3OccupancyMode
        {
            get 
            {
                ThrowIfDisposed();
                int option = 0;
                Threading.ExecuteAction(() => option = cboGroup3OccupancyMode.SelectedIndex, this);
                return option;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup3OccupancyMode.SelectedIndex = value, this);
            }
        }

        /// <summary>
        /// Reads WidgetStatus directly; writes go through ExecuteAction.
        /// </summary>
        public BorderStatus Group3OccupancyModeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboGroup3OccupancyMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup3OccupancyMode.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Backed by _group3OccupancyModeDecorator, so setting it leaves the combo box's border
        /// status alone.
        /// </summary>
        public string Group3OccupancyModeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group3OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group3OccupancyModeDecorator.StatusMessage = value, this);
            }
        }
        #endregion

        #region Group4 Occupancy Mode

        /// <summary>
        /// Same index pattern as groups 2 and 3, bound to cboGroup4OccupancyMode.
        /// </summary>
        public int Group4OccupancyMode
        {
            get
            {
                ThrowIfDisposed();
                int option = 0;
                Threading.ExecuteAction(() => option = cboGroup4OccupancyMode.SelectedIndex, this);
                return option;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup4OccupancyMode.SelectedIndex = value, this);
            }
        }

        /// <summary>
        /// Group 4's border status, read directly and written through ExecuteAction.
        /// </summary>
        public BorderStatus Group4OccupancyModeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboGroup4OccupancyMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup4OccupancyMode.WidgetStatus = value, this);
            }
        }
        #endregion
    }
}
