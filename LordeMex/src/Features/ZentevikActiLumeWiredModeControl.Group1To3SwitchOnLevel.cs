/*
 * Exposes each group's switch-on level, the border status of its widget and its status message as
 * public properties of the wired-mode control, along with a status message for the group 5
 * daylight offset. Every accessor first calls EnsureNotDisposed, so it is checked before any
 * field, widget or decorator is touched. Integer levels live in private fields, border statuses
 * are read from and written to the tbGroupN widgets, and status messages are held by per-group
 * decorator objects. Setters pass their writes to Threading.ExecuteAction with this control, while
 * getters read directly.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Summary description for ZentevikActiLumeWiredModeControl.
    /// </summary>
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        #region Public properties

        /// <summary>
        /// Group 5 appears here only for its daylight offset message, which is stored on
        /// _group5DaylightOffsetDecorator rather than on the control itself.
        /// </summary>
        public string Group5DaylightOffsetStatusMessage {
            get
            {
                EnsureNotDisposed();
                return _group5DaylightOffsetDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // The lambda captures the value, so the decorator receives the value passed to
                // this setter whenever ExecuteAction runs the action with this control.
                Threading.ExecuteAction(() => _group5DaylightOffsetDecorator.StatusMessage = value, this);
            }
        }
        /// <summary>
        ///  Specifies the int property of the Switch On Level property.
        /// </summary>
        public int Group1SwitchOnLevel
        {
            get
            {
                EnsureNotDisposed();
                return _group1SwitchOnLevel;
            }

            set
            {
                EnsureNotDisposed();
                // Assigning the value already held, such as 50 when the field is 50, skips both
                // the store and the ExecuteAction call.
                if (_group1SwitchOnLevel != value)
                {
                    // The field is written on the caller's thread first, so a getter called right
                    // after the setter returns the new value regardless of when ExecuteAction runs
                    // its action.
                    _group1SwitchOnLevel = value;
                    Threading.ExecuteAction(() => _group1SwitchOnLevel = value, this);
                }
            }
        }

        /// <summary>
        ///  Specifies the status of the Switch On Level property.
        /// </summary>

        public BorderStatus Group1SwitchOnLevelStatus {
            get {
                EnsureNotDisposed();
                // Status is not cached here but read straight from the widget, so it reflects
                // whatever was last applied to tbGroup1SwitchOnLevel.
                return tbGroup1SwitchOnLevel.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // Unlike the integer setters, no equality check is made, so every assignment
                // reaches ExecuteAction even when the status is unchanged.
                Threading.ExecuteAction(() => tbGroup1SwitchOnLevel.WidgetStatus = value, this);
            }
        }
        /// <summary>
        ///  Specifies the status message of the Switch On Level property.
        /// </summary>
        public string Group1SwitchOnLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group1SwitchOnLevelDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => _group1SwitchOnLevelDecorator.StatusMessage = value, this);
            }
        }
        /// <summary>
        ///  Specifies the int property of the Switch On Level property.
        /// </summary>

        public int Group2SwitchOnLevel
        {
            get
            {
                EnsureNotDisposed();
                return _group2SwitchOnLevel;
            }

            set
            {
                EnsureNotDisposed();
                // Same change check as group 1: an equal value leaves _group2SwitchOnLevel alone
                // and makes no ExecuteAction call.
                if (_group2SwitchOnLevel != value)
                {
                    _group2SwitchOnLevel = value;
                    Threading.ExecuteAction(() => _group2SwitchOnLevel = value, this);
                }
            }
        }

        /// <summary>
        /// Follows the group 1 pattern for border status, with tbGroup2SwitchOnLevel as the backing
        /// widget.
        /// </summary>
        public BorderStatus Group2SwitchOnLevelStatus {
            get {
                EnsureNotDisposed();
                return tbGroup2SwitchOnLevel.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => tbGroup2SwitchOnLevel.WidgetStatus = value, this);
            }
        }
        public string Group2SwitchOnLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Each group has its own decorator, so the messages for groups 1, 2 and 3 are
                // independent of one another.
                return _group2SwitchOnLevelDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => _group2SwitchOnLevelDecorator.StatusMessage = value, this);
            }
        }
        /// <summary>
        ///  Specifies the int property of the Switch On Level property.
        /// </summary>
        public int Group3SwitchOnLevel
        {
            get
            {
                EnsureNotDisposed();
                return _group3SwitchOnLevel;
            }

            set
            {
                EnsureNotDisposed();
                // Same guard for group 3: only a different value updates the field and calls
                // ExecuteAction.
                if (_group3SwitchOnLevel != value)
                {
                    _group3SwitchOnLevel = value;
                    Threading.ExecuteAction(() => _group3SwitchOnLevel = value, this);
                }
            }
        }

        /// <summary>
        ///  Specifies the status of the Switch On Level property.
        /// </summary>

        public BorderStatus Group3SwitchOnLevelStatus {
            get {
                EnsureNotDisposed();
                return tbGroup3SwitchOnLevel.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => tbGroup3SwitchOnLevel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        ///  Specifies the status message of the Switch On Level property.
        /// </summary>
        public string Group3SwitchOnLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group3SwitchOnLevelDecorator.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // No equality check is made, so setting the same message again still hands a new
                // action to ExecuteAction.
                Threading.ExecuteAction(() => _group3SwitchOnLevelDecorator.StatusMessage = value, this);
            }
        }

        #endregion Public properties

    }
}
