/*
 * Exposes the daylight-switching check boxes for groups 3, 4 and 5 as properties: a checked flag,
 * a border status and, for groups 3 and 4, a status message held by a decorator field. Every
 * accessor first calls ThrowIfDisposed before touching any control. The flag getters and setters,
 * the status setters and the message setters then hand their work as a lambda to
 * Threading.ExecuteAction together with this control. The status getters and message getters read
 * their source directly instead. The groups repeat one pattern, differing only in which check box
 * and decorator they touch.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Reports or sets whether the group 3 daylight-switching check box is checked.
        /// </summary>
        public bool Group3DaylightSwitching
        {
            get
            {
                ThrowIfDisposed();
                // Starts as false and is filled in by the lambda. The getter returns whatever is
                // stored when ExecuteAction comes back, so it depends on the lambda having run by
                // then.
                bool value = false;
                Threading.ExecuteAction(() => value = chkGroup3DaylightSwitching.Checked, this);
                return value;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => chkGroup3DaylightSwitching.Checked = value, this);
            }
        }

        /// <summary>
        /// Border status of the group 3 check box. Unlike the Checked getter above, this getter
        /// reads WidgetStatus without passing through ExecuteAction.
        /// </summary>
        public BorderStatus Group3DaylightSwitchingStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup3DaylightSwitching.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Action execution =
                    () =>
                    {
                        // Only Normal, Required and Error are copied to the widget. Any other
                        // value, such as an integer cast to BorderStatus outside the defined
                        // members, falls to default and leaves the current status unchanged.
                        switch (value)
                        {
                            case BorderStatus.Normal:
                               chkGroup3DaylightSwitching.WidgetStatus=BorderStatus.Normal;
                               break;
                            case BorderStatus.Required:
                               chkGroup3DaylightSwitching.WidgetStatus = BorderStatus.Required;
                               break;
                            case BorderStatus.Error:
                               chkGroup3DaylightSwitching.WidgetStatus = BorderStatus.Error;
                               break;
                            default:
                               break;
                         }
                    };
                
                Threading.ExecuteAction(execution, this);
            }
        }

        /// <summary>
        /// Message text kept by the group 3 decorator. Only the setter is routed through
        /// ExecuteAction; the getter reads the decorator directly.
        /// </summary>
        public string Group3DaylightSwitchingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group3DaylightSwitchingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Action execution = () => _group3DaylightSwitchingDecorator.StatusMessage = value;
                Threading.ExecuteAction(execution, this);
            }
        }

        /// <summary>
        /// Group 4 flag, built the same way as group 3: reads and writes of Checked both go through
        /// ExecuteAction.
        /// </summary>
        public bool Group4DaylightSwitching
        {
            get
            {
                ThrowIfDisposed();
                // As for group 3, false is returned unless the lambda has stored the check box
                // state by the time ExecuteAction returns.
                bool value = false;
                Threading.ExecuteAction(() => value = chkGroup4DaylightSwitching.Checked, this);
                return value;
            }
            set
            {
                ThrowIfDisposed();
                Action executingAction = () => chkGroup4DaylightSwitching.Checked = value;
                Threading.ExecuteAction(executingAction, this);
            }
        }

        public BorderStatus Group4DaylightSwitchingStatus
        {
            get
            {
                ThrowIfDisposed();
                // Read directly, without ExecuteAction, as in the other status getters.
                return chkGroup4DaylightSwitching.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Action execution =
                    () =>
                    {
                        // Same filter as group 3: values other than Normal, Required and Error are
                        // ignored and the widget keeps its previous status.
                        switch (value)
                        {
                            case BorderStatus.Normal:
                               chkGroup4DaylightSwitching.WidgetStatus=BorderStatus.Normal;
                               break;
                            case BorderStatus.Required:
                               chkGroup4DaylightSwitching.WidgetStatus = BorderStatus.Required;
                               break;
                            case BorderStatus.Error:
                               chkGroup4DaylightSwitching.WidgetStatus = BorderStatus.Error;
                               break;
                            default:
                               break;
                         }
                    };
                Threading.ExecuteAction(execution, this);
                
            }
        }

        /// <summary>
        /// Message text for group 4, read straight from its decorator and written through
        /// ExecuteAction.
        /// </summary>
        public string Group4DaylightSwitchingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group4DaylightSwitchingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Action execution = () => _group4DaylightSwitchingDecorator.StatusMessage = value;
                Threading.ExecuteAction(execution, this);

            }
        }

        /// <summary>
        /// Group 5 flag, following the same pattern as groups 3 and 4.
        /// </summary>
        public bool Group5DaylightSwitching
        {
            get
            {
                ThrowIfDisposed();
                // Stays false unless the lambda stores the group 5 check box state before
                // ExecuteAction returns.
                bool value = false;
                Threading.ExecuteAction(() => value = chkGroup5DaylightSwitching.Checked, this);
                return value;
            }
            set
            {
                ThrowIfDisposed();
                Action execution = () => chkGroup5DaylightSwitching.Checked = value;
                Threading.ExecuteAction(execution, this);
            }
        }

        /// <summary>
        /// Border status of the group 5 check box; the getter returns WidgetStatus directly.
        /// </summary>
        public BorderStatus Group5DaylightSwitchingStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup5DaylightSwitching.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Action execution =
                    () =>
                    {
                        // Unrecognised status values reach default and leave the group 5 widget as
                        // it was.
                        switch (value)
                        {
                            case BorderStatus.Normal:
                               chkGroup5DaylightSwitching.WidgetStatus=BorderStatus.Normal;
                               break;
                            case BorderStatus.Required:
                               chkGroup5DaylightSwitching.WidgetStatus = BorderStatus.Required;
                               break;
                            case BorderStatus.Error:
                               chkGroup5DaylightSwitching.WidgetStatus = BorderStatus.Error;
                               break;
                            default:
                               break;

                         }
                    };
                Threading.ExecuteAction(execution, this);
                
            }
        }
    }
}
