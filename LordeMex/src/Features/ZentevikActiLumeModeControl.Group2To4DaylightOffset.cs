/*
 * Exposes the daylight offset combo boxes for groups 2, 3 and 4 as typed properties, plus their
 * border status and, for groups 2 and 3, a status message held by a decorator field. Every
 * accessor first calls ThrowIfDisposed. Setters and the offset getters then run their control
 * access through Threading.ExecuteAction with this control. The status and message getters read
 * their values directly instead.
 */
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// The combo box's SelectedValue is read back as an int and written as the int given.
        /// </summary>
        public int Group2DaylightOffset
        {
            get
            {
                // The check runs before any delegate is built, so a disposed control fails here
                // rather than inside ExecuteAction.
                ThrowIfDisposed();
                int offset = ValueLookup.ltj(2);
                // offset is set inside the delegate and read after the call. The result reflects the
                // combo box only when ExecuteAction has run the delegate before returning;
                // otherwise the initial value is returned.
                Threading.ExecuteAction(delegate
                {
                    // SafeConvert.ToInt gets -1 as its second argument, so both -1 and the ltj(2)
                    // value can reach callers as the result.
                    offset = Utility.SafeConvert.ToInt(cboGroup2DaylightOffset.SelectedValue, -1);
                }, this);
                return offset;
            }
            set
            {
                ThrowIfDisposed();
                // The assignment to SelectedValue happens inside the delegate, so when it takes
                // effect depends on ExecuteAction.
                Threading.ExecuteAction(delegate
                {
                    cboGroup2DaylightOffset.SelectedValue = value;
                }, this);
            }
        }

        public BorderStatus Group2DaylightOffsetStatus
        {
            get
            {
                ThrowIfDisposed();
                // Unlike the setter below, this read does not go through ExecuteAction.
                return cboGroup2DaylightOffset.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    cboGroup2DaylightOffset.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// The text is stored on _group2DaylightOffsetDecorator, not on the combo box itself.
        /// </summary>
        public string Group2DaylightOffsetStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // Read directly from the decorator field, without ExecuteAction.
                return _group2DaylightOffsetDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    // Written inside the delegate, like the status and offset setters.
                    _group2DaylightOffsetDecorator.StatusMessage = value;
                }, this);
            }
        }

        public int Group3DaylightOffset
        {
            get
            {
                ThrowIfDisposed();
                // As for group 2, the initial value is returned only if the delegate does not
                // assign offset.
                int offset = ValueLookup.ltj(2);
                Threading.ExecuteAction(delegate
                {
                    // Same conversion as group 2, applied to cboGroup3DaylightOffset.
                    offset = Utility.SafeConvert.ToInt(cboGroup3DaylightOffset.SelectedValue, -1);
                }, this);
                return offset;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    // Marshalled through ExecuteAction in the same way as the group 2 setter.
                    cboGroup3DaylightOffset.SelectedValue = value;
                }, this);
            }
        }

        public BorderStatus Group3DaylightOffsetStatus
        {
            get
            {
                ThrowIfDisposed();
                // Read directly, while the matching setter goes through ExecuteAction.
                return cboGroup3DaylightOffset.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    cboGroup3DaylightOffset.WidgetStatus = value;
                }, this);
            }
        }

        public string Group3DaylightOffsetStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // Reads _group3DaylightOffsetDecorator directly, without ExecuteAction.
                return _group3DaylightOffsetDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    _group3DaylightOffsetDecorator.StatusMessage = value;
                }, this);
            }
        }

        public int Group4DaylightOffset
        {
            get
            {
                ThrowIfDisposed();
                // Starts from the same ltj(2) value as groups 2 and 3, and is kept only if the
                // delegate does not assign offset.
                int offset = ValueLookup.ltj(2);
                Threading.ExecuteAction(delegate
                {
                    // Same conversion, with -1 as the second argument, applied to
                    // cboGroup4DaylightOffset.
                    offset = Utility.SafeConvert.ToInt(cboGroup4DaylightOffset.SelectedValue, -1);
                }, this);
                return offset;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    cboGroup4DaylightOffset.SelectedValue = value;
                }, this);
            }
        }

        public BorderStatus Group4DaylightOffsetStatus
        {
            get
            {
                ThrowIfDisposed();
                // Direct read, matching the group 2 and 3 status getters.
                return cboGroup4DaylightOffset.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Threading.ExecuteAction(delegate
                {
                    // Marshalled through ExecuteAction like the other status setters.
                    cboGroup4DaylightOffset.WidgetStatus = value;
                }, this);
            }
        }
    }
}
