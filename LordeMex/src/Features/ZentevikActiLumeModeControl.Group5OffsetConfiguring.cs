/*
 * Exposes the daylight-offset and linking widgets of the mode control as properties, each checking
 * disposal first and handing its widget writes to Threading.ExecuteAction with the control as
 * target. Status and message getters read the widget or decorator directly, while setters and the
 * offset getter go through ExecuteAction. ConfiguringAllowed keeps its own flag and refreshes the
 * configurable state only on a change, and SetModeBasedLinkingValue fills in one bold dimming
 * label.
 */
using System;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        #region Public members

        public string Group4DaylightOffsetStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group4DaylightOffsetDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group4DaylightOffsetDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The combo box holds the offset shifted by LowerOffsetValue: with a LowerOffsetValue of
        /// -3, an offset of 2 is stored as 5 and read back as 5 + (-3) = 2.
        /// </summary>
        public int Group5DaylightOffset
        {
            get
            {
                ThrowIfDisposed();
                // The result is captured in this local inside the action and returned after
                // ExecuteAction. Convert.ToInt32 turns a null SelectedValue into 0, so an empty
                // selection reads as LowerOffsetValue.
                int offset = 0;
                Threading.ExecuteAction(() => offset = Convert.ToInt32(cboGroup5DaylightOffset.SelectedValue) + LowerOffsetValue, this);
                return offset;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup5DaylightOffset.SelectedValue = value - LowerOffsetValue, this);
            }
        }

        public BorderStatus Group5DaylightOffsetStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboGroup5DaylightOffset.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => cboGroup5DaylightOffset.WidgetStatus = value, this);
            }
        }

        public string Group5DaylightOffsetStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _group5DaylightOffsetDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _group5DaylightOffsetDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus ModeBasedLinkingStatus
        {
            get
            {
                ThrowIfDisposed();
                return gbModeBasedLink.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => gbModeBasedLink.WidgetStatus = value, this);
            }
        }

        public string ModeBasedLinkingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _modeBasedLinkingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _modeBasedLinkingDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus GroupBasedLinkingStatus
        {
            get
            {
                ThrowIfDisposed();
                return gbGroupBasedLinking.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => gbGroupBasedLinking.WidgetStatus = value, this);
            }
        }

        public string GroupBasedLinkingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _groupBasedLinkingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(() => _groupBasedLinkingDecorator.StatusMessage = value, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                ThrowIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                ThrowIfDisposed();
                // Assigning the value it already has does nothing, so SetConfigurableState runs
                // only on a real change.
                if (_configuringAllowed != value)
                {
                    // The field is assigned before SetConfigurableState is handed to
                    // ExecuteAction, so the field already holds the new value when that method
                    // runs.
                    _configuringAllowed = value;
                    Threading.ExecuteAction(SetConfigurableState, this);
                }
            }
        }

        public void SetModeBasedLinkingValue(int index, int value)
        {
            ThrowIfDisposed();
            // Valid indexes run from 0 through ByteMax inclusive. The check happens before
            // ExecuteAction, so an out-of-range index throws in this method rather than inside the
            // action.
            if ((index < 0) || (index > Utility.Constants.ByteMax))
                throw new ArgumentOutOfRangeException("index", Resources.ELanguageDorbebex_Index_out_of_range);

            Threading.ExecuteAction(() =>
            {
                // The label array is offset by one from the index, so index 0 writes
                // lblModeBasedDimming[1] and index ByteMax writes the label at ByteMax + 1.
                lblModeBasedDimming[index + 1].Text = value.ToString();
                lblModeBasedDimming[index + 1].MakeBold(); 
            }, this);
        }

        #endregion

    }
}
