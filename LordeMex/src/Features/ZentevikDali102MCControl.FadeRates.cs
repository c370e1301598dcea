/*
 * Exposes the fade-rate inputs of this control as three combo-box values, their border statuses
 * and the status messages of their decorators, plus a third fade-time message. Every accessor
 * calls CheckDisposed first. Getters read straight from the widget or decorator, while setters
 * compare against a private backing field, store the new value there and pass the widget update as
 * a delegate to Threading.ExecuteAction with this control. A getter therefore reflects the widget,
 * not the cached field, until that delegate has run.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// The setter compares against _fadeTimeStatusMessage3, not the decorator. If the decorator
        /// text was changed elsewhere, setting the cached value again does nothing.
        /// </summary>
        public string FadeTimeStatusMessage3
        {
            get
            {
                CheckDisposed();
                return _decoratorFadeTime_3.StatusMessage;
            }

            set
            {
	            CheckDisposed();
	            // Repeated sets of the same value skip the ExecuteAction call entirely.
	            if (_fadeTimeStatusMessage3 != value)
	            {
		            _fadeTimeStatusMessage3 = value;
		            Threading.ExecuteAction(() => _decoratorFadeTime_3.StatusMessage = value, this);
	            }
            }
        }
        public int FadeRate
        {
            get
            {
                CheckDisposed();
                // Unboxing SelectedValue as int requires a selected item whose value is a boxed
                // int. A null selection or another value type makes the cast throw.
                return (int)cboFadeRate.SelectedValue;
            }

            set
            {
	            CheckDisposed();
	            // The check uses the cached _fadeRate. For example, if _fadeRate is 5 but the user
	            // picked another item, setting FadeRate = 5 leaves the combo box unchanged.
	            if (_fadeRate != value)
	            {
		            _fadeRate = value;
		            // The value is captured by the closure, so the item chosen is the one passed
		            // to this setter even if the delegate runs later.
		            Threading.ExecuteAction(() => SelectComboBoxItem(cboFadeRate, value), this);
	            }
            }
        }


        public int FadeRate2
        {
            get
            {
                CheckDisposed();
                // Same unboxing rule as FadeRate, applied to the second combo box.
                return (int)cboFadeRate2.SelectedValue;
            }

            set
            {
	            CheckDisposed();
	            if (_fadeRate2 != value)
	            {
		            _fadeRate2 = value;
		            Threading.ExecuteAction(() => SelectComboBoxItem(cboFadeRate2, value), this);
	            }
            }
        }


        public int FadeRate3
        {
            get
            {
                CheckDisposed();
                // Same unboxing rule, applied to the third combo box.
                return (int)cboFadeRate3.SelectedValue;
            }

            set
            {
	            CheckDisposed();
	            if (_fadeRate3 != value)
	            {
		            _fadeRate3 = value;
		            Threading.ExecuteAction(() => SelectComboBoxItem(cboFadeRate3, value), this);
	            }
            }
        }
        
        

        public BorderStatus FadeRateStatus
        {
            get
            {
                CheckDisposed();
                // The border status lives on the combo box itself, so this reads the widget rather
                // than _fadeRateStatus.
                return cboFadeRate.WidgetStatus;
            }

            set
            {
	            CheckDisposed();
	            if (_fadeRateStatus != value)
	            {
		            _fadeRateStatus = value;
		            // Only the border of the first combo box changes; the other two have their own
		            // status properties.
		            Threading.ExecuteAction(() => cboFadeRate.WidgetStatus = value, this);
	            }
            }
        }
        public BorderStatus FadeRateStatus2
        {
            get
            {
                CheckDisposed();
                return cboFadeRate2.WidgetStatus;
            }

            set
            {
	            CheckDisposed();
	            if (_fadeRateStatus2 != value)
	            {
		            _fadeRateStatus2 = value;
		            Threading.ExecuteAction(() => cboFadeRate2.WidgetStatus = value, this);
	            }
            }
        }

        public BorderStatus FadeRateStatus3
        {
            get
            {
                CheckDisposed();
                return cboFadeRate3.WidgetStatus;
            }

            set
            {
	            CheckDisposed();
	            if (_fadeRateStatus3 != value)
	            {
		            _fadeRateStatus3 = value;
		            Threading.ExecuteAction(() => cboFadeRate3.WidgetStatus = value, this);
	            }
            }
        }
        public string FadeRateStatusMessage
        {
            get
            {
                CheckDisposed();
                // The message for the first fade rate is held by _decoratorFadeRate, separate from
                // the combo box's border status.
                return _decoratorFadeRate.StatusMessage;
            }
            set
            {
	            CheckDisposed();
	            if (_fadeRateStatusMessage != value)
	            {
		            _fadeRateStatusMessage = value;
		            Threading.ExecuteAction(() => _decoratorFadeRate.StatusMessage = value, this);
	            }
            }
        }
        public string FadeRateStatusMessage2
        {
            get
            {
                CheckDisposed();
                return _decoratorFadeRate_2.StatusMessage;
            }
            set
            {
	            CheckDisposed();
	            if (_fadeRateStatusMessage2 != value)
	            {
		            _fadeRateStatusMessage2 = value;
		            Threading.ExecuteAction(() => _decoratorFadeRate_2.StatusMessage = value, this);
	            }
            }
        }
        public string FadeRateStatusMessage3
        {
            get
            {
                CheckDisposed();
                return _decoratorFadeRate_3.StatusMessage;
            }

            set
            {
	            CheckDisposed();
	            if (_fadeRateStatusMessage3 != value)
	            {
		            _fadeRateStatusMessage3 = value;
		            // As with the other message setters, the decorator text is replaced only when
		            // the value differs from the cached _fadeRateStatusMessage3.
		            Threading.ExecuteAction(() => _decoratorFadeRate_3.StatusMessage = value, this);
	            }
            }
        }
	}
}
