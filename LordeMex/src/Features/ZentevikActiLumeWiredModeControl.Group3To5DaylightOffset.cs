/*
 * Exposes the daylight offset combo boxes of groups 3, 4 and 5 as an integer value and a border
 * status, plus a status message for groups 3 and 4. Every accessor calls EnsureNotDisposed first.
 * All writes, and reads of the integer value, run through Threading.ExecuteAction with this
 * control. Status and message reads take the widget or decorator property directly.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Integer value of the group 3 combo box, converted both ways by GetComboBoxValue and
        /// SetComboBoxValue.
        /// </summary>
        public int Group3DaylightOffset
        {
            get
            {
                EnsureNotDisposed();
                // Seeds result from ValueLookup.GetValue(2). The lambda below overwrites this
                // captured local, so the seed is returned only if that lambda has not run by the
                // return.
                int result = ValueLookup.GetValue(2);
                Threading.ExecuteAction(() => { result = GetComboBoxValue(cboGroup3DaylightOffset); }, this);
                return result;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { SetComboBoxValue(cboGroup3DaylightOffset, value); }, this);
            }
        }

        /// <summary>
        /// Border status drawn on the group 3 combo box. The getter reads WidgetStatus without
        /// ExecuteAction, while the setter goes through it.
        /// </summary>
        public BorderStatus Group3DaylightOffsetStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboGroup3DaylightOffset.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { cboGroup3DaylightOffset.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Text held by the group 3 decorator. Reading it skips ExecuteAction; setting it goes
        /// through ExecuteAction like the other writes.
        /// </summary>
        public string Group3DaylightOffsetStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group3DaylightOffsetDecorator.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _group3DaylightOffsetDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Same pattern as Group3DaylightOffset, bound to cboGroup4DaylightOffset, including the
        /// seeded result.
        /// </summary>
        public int Group4DaylightOffset
        {
            get
            {
                EnsureNotDisposed();
                int result = ValueLookup.GetValue(2);
                Threading.ExecuteAction(() => { result = GetComboBoxValue(cboGroup4DaylightOffset); }, this);
                return result;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { SetComboBoxValue(cboGroup4DaylightOffset, value); }, this);
            }
        }

        /// <summary>
        /// Group 4 border status, read directly and written through ExecuteAction.
        /// </summary>
        public BorderStatus Group4DaylightOffsetStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboGroup4DaylightOffset.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { cboGroup4DaylightOffset.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Group 4 decorator text, read directly and written through ExecuteAction.
        /// </summary>
        public string Group4DaylightOffsetStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _group4DaylightOffsetDecorator.StatusMessage;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { _group4DaylightOffsetDecorator.StatusMessage = value; }, this);
            }
        }

        /// <summary>
        /// Group 5 counterpart of Group3DaylightOffset, with the same seeded-result read.
        /// </summary>
        public int Group5DaylightOffset
        {
            get
            {
                EnsureNotDisposed();
                int result = ValueLookup.GetValue(2);
                Threading.ExecuteAction(() => { result = GetComboBoxValue(cboGroup5DaylightOffset); }, this);
                return result;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { SetComboBoxValue(cboGroup5DaylightOffset, value); }, this);
            }
        }

        /// <summary>
        /// Group 5 border status, read directly and written through ExecuteAction.
        /// </summary>
        public BorderStatus Group5DaylightOffsetStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboGroup5DaylightOffset.WidgetStatus;
            }

            set
            {
                EnsureNotDisposed();
                Threading.ExecuteAction(() => { cboGroup5DaylightOffset.WidgetStatus = value; }, this);
            }
        }

    }
}
