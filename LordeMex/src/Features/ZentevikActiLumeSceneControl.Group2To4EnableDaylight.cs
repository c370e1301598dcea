/*
 * Exposes the daylight-enable checkboxes of groups 2 to 4, their border status for groups 2 and 3,
 * and the status messages for groups 1 to 3 as properties of the scene control. Every accessor
 * first calls ValidateState. Writes and checkbox reads go through Utility.Threading.ExecuteAction
 * with this control as target. Status and message reads return the widget or decorator value
 * directly. Setting a group's enable flag also reruns UpdateDaylightControlStates so dependent
 * controls follow the new checkbox value.
 */
using LordeMex.Features;

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Languages;


using Utility.Types;

namespace LordeMex.Features
{
    // ReSharper disable once InconsistentNaming
    public partial class ZentevikActiLumeSceneControl : ZentevikActiLumeParentControl
    {
        #region Public Properties

        /// <summary>
        /// Text shown by the group 1 daylight decorator; the group 1 checkbox itself is handled
        /// outside this partial.
        /// </summary>
        public string Group1EnableDaylightStatusMessage
        {
            get
            {
                ValidateState();
                return _group1EnableDaylightDecorator.StatusMessage;
            }
            set
            {
                ValidateState();
                // Only the write is passed through ExecuteAction; the getter above reads the
                // decorator without it.
                Utility.Threading.ExecuteAction(() => _group1EnableDaylightDecorator.StatusMessage = value, this);
            }
        }


        /// <summary>
        /// Checked state of the group 2 daylight-enable checkbox.
        /// </summary>
        public bool Group2EnableDaylight
        {
            get
            {
                ValidateState();
                bool isChecked = false;
                // The lambda captures isChecked, so the value read inside it is what gets
                // returned. This relies on ExecuteAction having run the action before it returns;
                // otherwise the initial false is returned.
                Utility.Threading.ExecuteAction(() => isChecked = chkGroup2EnableDaylight.Checked, this);
                return isChecked;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => chkGroup2EnableDaylight.Checked = value, this); 
                // Runs after the checkbox write, so UpdateDaylightControlStates sees the new
                // Checked value.
                Utility.Threading.ExecuteAction(() => UpdateDaylightControlStates(), this);
            }
        }

        /// <summary>
        /// Border status of the group 2 checkbox widget; reads skip ExecuteAction, writes use it.
        /// </summary>
        public BorderStatus Group2EnableDaylightStatus
        {
            get
            {
                ValidateState();
                return chkGroup2EnableDaylight.WidgetStatus;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => chkGroup2EnableDaylight.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Status text of the group 2 decorator, handled the same way as the group 1 message.
        /// </summary>
        public string Group2EnableDaylightStatusMessage
        {
            get
            {
                ValidateState();
                return _group2EnableDaylightDecorator.StatusMessage;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => _group2EnableDaylightDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Same read and write pattern as Group2EnableDaylight, for the group 3 checkbox.
        /// </summary>
        public bool Group3EnableDaylight
        {
            get
            {
                ValidateState();
                bool isChecked = false;
                Utility.Threading.ExecuteAction(() => isChecked = chkGroup3EnableDaylight.Checked, this);
                return isChecked;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => chkGroup3EnableDaylight.Checked = value, this);
                Utility.Threading.ExecuteAction(() => UpdateDaylightControlStates(), this);
            }
        }

        /// <summary>
        /// Border status of the group 3 checkbox, same pattern as group 2.
        /// </summary>
        public BorderStatus Group3EnableDaylightStatus
        {
            get
            {
                ValidateState();
                return chkGroup3EnableDaylight.WidgetStatus;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => chkGroup3EnableDaylight.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Status text of the group 3 decorator.
        /// </summary>
        public string Group3EnableDaylightStatusMessage
        {
            get
            {
                ValidateState();
                return _group3EnableDaylightDecorator.StatusMessage;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => _group3EnableDaylightDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Same pattern for the group 4 checkbox; this partial defines no status or message
        /// property for group 4.
        /// </summary>
        public bool Group4EnableDaylight
        {
            get
            {
                ValidateState();
                bool isChecked = false;
                Utility.Threading.ExecuteAction(() => isChecked = chkGroup4EnableDaylight.Checked, this);
                return isChecked;
            }
            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(() => chkGroup4EnableDaylight.Checked = value, this);
                // Every enable setter ends with this refresh, so changing any group's flag updates
                // the daylight controls.
                Utility.Threading.ExecuteAction(() => UpdateDaylightControlStates(), this);
            }
        }

        #endregion Public Properties
    }
}
