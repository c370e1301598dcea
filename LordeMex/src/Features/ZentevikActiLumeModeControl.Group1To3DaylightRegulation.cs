/*
 * Exposes daylight regulation flags, widget statuses and status messages for groups 1 to 3, plus a
 * group 5 daylight switching message, as properties backed by checkbox widgets and status
 * decorators. Every accessor calls ThrowIfDisposed first. Every setter does its widget or
 * decorator write inside Utility.Threading.ExecuteAction with this control. Of the getters, only
 * the Checked getters use that wrapper. After writing the checkbox, each regulation flag setter
 * makes a second ExecuteAction call that runs UpdateDaylightOffsetEnabled.
 */
using System.Xml.Serialization;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        #region Public Properties

        /// <summary>
        /// Reads and writes the status message held by the group 5 daylight switching decorator,
        /// not a group 1 to 3 widget.
        /// </summary>
        public string Group5DaylightSwitchingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // The getter reads the decorator directly, without passing through ExecuteAction.
                return _group5DaylightSwitchingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();

                // Setting the value on the object.
                Utility.Threading.ExecuteAction(() =>
                {
                    // Setting the value.
                    _group5DaylightSwitchingDecorator.StatusMessage = value;
                }, this);
            }
        }

        public bool Group1DaylightRegulation
        {
            get
            {
                ThrowIfDisposed();
                // The lambda assigns this captured local so that a value read inside ExecuteAction
                // can be returned. The result stays false if the action has not assigned it by the
                // time of the return.
                bool isChecked = false;
                Utility.Threading.ExecuteAction(() =>
                {
                    isChecked = chkGroup1DaylightRegulation.Checked;
                }, this);
                return isChecked;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    // General Null Check.
                    if (chkGroup1DaylightRegulation != null)
                    {
                        // Saving the value.
                        chkGroup1DaylightRegulation.Checked = value;
                    }
                }, this);
                // This is a separate ExecuteAction call made after the checkbox write. If the two
                // actions run in order, UpdateDaylightOffsetEnabled sees the new Checked value.
                Utility.Threading.ExecuteAction(UpdateDaylightOffsetEnabled, this);
            }
        }

        public BorderStatus Group1DaylightRegulationStatus
        {
            get
            {
                ThrowIfDisposed();
                // Unlike the Checked getter, this reads WidgetStatus directly without
                // ExecuteAction.
                return chkGroup1DaylightRegulation.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();

                // Setting the value on the object.
                Utility.Threading.ExecuteAction(() =>
                {
                    // Setting the value.
                    chkGroup1DaylightRegulation.WidgetStatus = value;
                }, this);
            }
        }

        public string Group1DaylightRegulationStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // The group 1 decorator holds this message separately from the checkbox's
                // WidgetStatus, so the two are set independently.
                return _group1DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();

                // Setting the value on the object.
                Utility.Threading.ExecuteAction(() =>
                {
                    // Setting the value.
                    _group1DaylightRegulationDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Works like the group 1 flag: it reads Checked through ExecuteAction and then runs
        /// UpdateDaylightOffsetEnabled.
        /// </summary>
        public bool Group2DaylightRegulation
        {
            get
            {
                ThrowIfDisposed();
                bool isChecked = false;
                Utility.Threading.ExecuteAction(() =>
                {
                    isChecked = chkGroup2DaylightRegulation.Checked;
                }, this);
                return isChecked;
            }
            set
            {
                ThrowIfDisposed();
                // This setter writes Checked without the null check used by the group 1 and group
                // 3 setters.
                Utility.Threading.ExecuteAction(() =>
                {
                    // Setting the value.
                    chkGroup2DaylightRegulation.Checked = value;
                }, this);
                Utility.Threading.ExecuteAction(UpdateDaylightOffsetEnabled, this);
            }
        }

        public BorderStatus Group2DaylightRegulationStatus
        {
            get
            {
                ThrowIfDisposed();
                // This read is direct, like the group 1 status getter.
                return chkGroup2DaylightRegulation.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();

                // Setting the value on the object.
                Utility.Threading.ExecuteAction(() =>
                {
                    // Setting the value.
                    chkGroup2DaylightRegulation.WidgetStatus = value;
                }, this);
            }
        }

        public string Group2DaylightRegulationStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // This reads the group 2 decorator's message directly.
                return _group2DaylightRegulationDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();

                // Setting the value on the object.
                Utility.Threading.ExecuteAction(() =>
                {
                    // Setting the value.
                    _group2DaylightRegulationDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// The group 3 flag follows the group 1 pattern, including the null check before writing
        /// Checked.
        /// </summary>
        public bool Group3DaylightRegulation
        {
            get
            {
                ThrowIfDisposed();
                bool isChecked = false;
                Utility.Threading.ExecuteAction(() =>
                {
                    isChecked = chkGroup3DaylightRegulation.Checked;
                }, this);
                return isChecked;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    // General Null Check.
                    if (chkGroup3DaylightRegulation != null)
                    {
                        // Saving the value.
                        chkGroup3DaylightRegulation.Checked = value;
                    }
                }, this);
                // The offset update runs here too, so changing any of the three group flags
                // triggers the same UpdateDaylightOffsetEnabled call.
                Utility.Threading.ExecuteAction(UpdateDaylightOffsetEnabled, this);
            }
        }
        #endregion
    }
}
