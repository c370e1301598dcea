/*
 * Exposes the daylight-override checkboxes of groups 2 to 4 as properties: a checked flag for
 * groups 3 and 4, plus a border status and a status message for groups 2 to 4. Each accessor first
 * calls ThrowIfDisposed, so any use after disposal fails before the checkbox or decorator is
 * touched. Every setter and the checked getters route their work through Threading.ExecuteAction
 * with this control, while the status and message getters read their values directly.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Border status of the group 2 checkbox; the getter reads WidgetStatus without going
        /// through Threading.ExecuteAction, unlike the setter.
        /// </summary>
        public BorderStatus Group2DaylightOverrideStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup2DaylightOverride.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { chkGroup2DaylightOverride.WidgetStatus = value; },
                                        this);
            }
        }

        /// <summary>
        /// Text held by the group 2 decorator; the setter hands the assignment to
        /// Threading.ExecuteAction rather than writing it inline.
        /// </summary>
        public string Group2DaylightOverrideStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group2DaylightOverrideDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { _group2DaylightOverrideDecorator.StatusMessage = value; },
                                        this);
            }
        }

        public bool Group3DaylightOverride
        {
            get
            {
                ThrowIfDisposed();
                // Starts at false and is filled by the lambda, so the getter returns false if the
                // lambda has not run by the time ExecuteAction returns.
                bool value = false;
                Threading.ExecuteAction(
                                        () => { value = chkGroup3DaylightOverride.Checked; },
                                        this);
                // Returns whatever the captured local holds after ExecuteAction, not a fresh read
                // of the checkbox.
                return value;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { chkGroup3DaylightOverride.Checked = value; },
                                        this);
            }
        }

        /// <summary>
        /// Same pattern as group 2, applied to the group 3 checkbox: a direct read and a setter
        /// routed through Threading.ExecuteAction.
        /// </summary>
        public BorderStatus Group3DaylightOverrideStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup3DaylightOverride.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { chkGroup3DaylightOverride.WidgetStatus = value; },
                                        this);
            }
        }

        /// <summary>
        /// Message from the group 3 decorator, read directly and written through
        /// Threading.ExecuteAction.
        /// </summary>
        public string Group3DaylightOverrideStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group3DaylightOverrideDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { _group3DaylightOverrideDecorator.StatusMessage = value; },
                                        this);
            }
        }

        /// <summary>
        /// Mirrors Group3DaylightOverride for the group 4 checkbox, including the false default
        /// when the lambda has not run.
        /// </summary>
        public bool Group4DaylightOverride
        {
            get
            {
                ThrowIfDisposed();
                bool value = false;
                Threading.ExecuteAction(
                                        () => { value = chkGroup4DaylightOverride.Checked; },
                                        this);
                return value;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { chkGroup4DaylightOverride.Checked = value; },
                                        this);
            }
        }

        /// <summary>
        /// Group 4 border status, with the same direct read and routed write as groups 2 and 3.
        /// </summary>
        public BorderStatus Group4DaylightOverrideStatus
        {
            get
            {
                ThrowIfDisposed();
                return chkGroup4DaylightOverride.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { chkGroup4DaylightOverride.WidgetStatus = value; },
                                        this);
            }
        }

        /// <summary>
        /// Group 4 decorator message; changes here touch only _group4DaylightOverrideDecorator, not
        /// the other groups.
        /// </summary>
        public string Group4DaylightOverrideStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group4DaylightOverrideDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(
                                        () => { _group4DaylightOverrideDecorator.StatusMessage = value; },
                                        this);
            }
        }
    }
}
