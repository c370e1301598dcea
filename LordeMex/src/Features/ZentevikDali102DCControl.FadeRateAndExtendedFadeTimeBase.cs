using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Display status message below the FadeTime2 drop down list.
        /// Set to Empty string ("") to clear status message.
        /// </summary>
        public string FadeTimeStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                // This reads the decorator itself, so it can differ from the value last passed to
                // the setter.
                return _decoratorFadeTime_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // The check compares with the last value given to this setter, not with what the
                // decorator shows. Setting that value again does nothing, even if the message was
                // changed elsewhere.
                if (_fadeTimeStatusMessage2 == value)
                    return;
                _fadeTimeStatusMessage2 = value;
                // The field is updated before the call, so a second set with the same value right
                // after is skipped too.
                Threading.ExecuteAction(() => _decoratorFadeTime_2.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Get or Set the selected value
        /// </summary>
        public int FadeRate
        {
            get
            {
                EnsureNotDisposed();
                // Unboxing a null SelectedValue throws, so read this only once the list has a
                // selected item.
                return (int)cboFadeRate.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                // A repeat of the last value set here is ignored, even if the user has picked
                // another item in the list since then.
                if (_fadeRate == value)
                    return;
                _fadeRate = value;
                // The lambda captures value, so the dropdown gets the value passed to this call.
                Threading.ExecuteAction(() => cboFadeRate.SelectedValue = value, this);
            }
        }


        /// <summary>
        /// Get or Set the selected value
        /// </summary>
        public int FadeRate2
        {
            get
            {
                EnsureNotDisposed();
                // The same unboxing rule as in FadeRate applies.
                return (int)cboFadeRate2.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeRate2 == value)
                    return;
                _fadeRate2 = value;
                Threading.ExecuteAction(() => cboFadeRate2.SelectedValue = value, this);
            }
        }

        /// <summary>
        /// Get or Set the current border status (normal, alert or error).
        /// </summary>
        public BorderStatus FadeRateStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboFadeRate.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                // A repeat of the last border status set here is skipped.
                if (_fadeRateStatus == value)
                    return;
                _fadeRateStatus = value;
                Threading.ExecuteAction(() => cboFadeRate.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Get or Set the current border status (normal, alert or error).
        /// </summary>
        public BorderStatus FadeRateStatus2
        {
            get
            {
                EnsureNotDisposed();
                return cboFadeRate2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeRateStatus2 == value)
                    return;
                _fadeRateStatus2 = value;
                Threading.ExecuteAction(() => cboFadeRate2.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Display status message below the FadeRate drop down list.
        /// Set to Empty string ("") to clear status message.
        /// </summary>
        public string FadeRateStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorFadeRate.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // Strings compare by value here, and null and "" count as different, so switching
                // between them still reaches the decorator.
                if (_fadeRateStatusMessage == value)
                    return;
                _fadeRateStatusMessage = value;
                Threading.ExecuteAction(() => _decoratorFadeRate.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Display status message below the FadeRate2 drop down list.
        /// Set to Empty string ("") to clear status message.
        /// </summary>
        public string FadeRateStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorFadeRate_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeRateStatusMessage2 == value)
                    return;
                _fadeRateStatusMessage2 = value;
                Threading.ExecuteAction(() => _decoratorFadeRate_2.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        public int ExtendedFadeTimeBase
        {
            get
            {
                EnsureNotDisposed();
                return (int)cboExtendedFadeTimeBase.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                if (_extendedFadeTimeBase == value)
                    return;
                _extendedFadeTimeBase = value;
                Threading.ExecuteAction(() => cboExtendedFadeTimeBase.SelectedValue = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        public int ExtendedFadeTimeBase2
        {
            get
            {
                EnsureNotDisposed();
                return (int)cboExtendedFadeTimeBase2.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                if (_extendedFadeTimeBase2 == value)
                    return;
                _extendedFadeTimeBase2 = value;
                Threading.ExecuteAction(() => cboExtendedFadeTimeBase2.SelectedValue = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the current border status (normal, alert or error).
        /// </summary>
        public BorderStatus ExtendedFadeTimeBaseStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboExtendedFadeTimeBase.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_extendedFadeTimeBaseStatus == value)
                    return;
                _extendedFadeTimeBaseStatus = value;
                Threading.ExecuteAction(() => cboExtendedFadeTimeBase.WidgetStatus = value, this);
            }
        }
    }
}
