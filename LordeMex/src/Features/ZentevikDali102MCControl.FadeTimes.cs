/*
 * Exposes properties for the three fade-time combo boxes, their border statuses, and the status
 * messages of the short-address and fade-time decorators. Every getter calls ThrowIfDisposed and
 * then reads live state from a widget or decorator. Every setter calls ThrowIfDisposed, compares
 * the value with a private backing field, and only when it differs stores it and calls
 * Threading.ExecuteAction with this control. The getters never read those backing fields.
 */
using System.Windows.Forms;
using LordeMex.Properties;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// The getter returns _decoratorShortAddress_2.StatusMessage, while an assigned value lands
        /// in _shortAddressStatusMessage2, so reading right after writing gives the decorator's
        /// text, not necessarily the text just set.
        /// </summary>
        public string ShortAddressStatusMessage2
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorShortAddress_2.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                // String != compares contents, so assigning equal text, or null when the field is
                // null, skips both the store and the ExecuteAction call.
                if (_shortAddressStatusMessage2 != value)
                {
                    _shortAddressStatusMessage2 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// Same split as ShortAddressStatusMessage2, with reads from _decoratorShortAddress_3 and
        /// writes to _shortAddressStatusMessage3.
        /// </summary>
        public string ShortAddressStatusMessage3
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorShortAddress_3.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                if (_shortAddressStatusMessage3 != value)
                {
                    _shortAddressStatusMessage3 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        #region FadeTime...

        public int FadeTime
        {
            get
            {
                ThrowIfDisposed();
                // Unboxing needs SelectedValue to hold a boxed int. A null SelectedValue throws
                // NullReferenceException, and a value of any other type, such as a boxed long,
                // throws InvalidCastException.
                return (int)cboFadeTime.SelectedValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTime != value)
                {
                    _fadeTime = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as FadeTime for cboFadeTime2 and _fadeTime2, with the same unboxing rule in
        /// the getter.
        /// </summary>
        public int FadeTime2
        {
            get
            {
                ThrowIfDisposed();
                return (int)cboFadeTime2.SelectedValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTime2 != value)
                {
                    _fadeTime2 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as FadeTime for cboFadeTime3 and _fadeTime3.
        /// </summary>
        public int FadeTime3
        {
            get
            {
                ThrowIfDisposed();
                return (int)cboFadeTime3.SelectedValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTime3 != value)
                {
                    _fadeTime3 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// The getter reports cboFadeTime.WidgetStatus, while the setter only records a changed
        /// value in _fadeTimeStatus.
        /// </summary>
        public BorderStatus FadeTimeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboFadeTime.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTimeStatus != value)
                {
                    _fadeTimeStatus = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        public BorderStatus FadeTimeStatus2
        {
            get
            {
                ThrowIfDisposed();
                return cboFadeTime2.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTimeStatus2 != value)
                {
                    _fadeTimeStatus2 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// Third copy of the status pattern, paired with cboFadeTime3 and _fadeTimeStatus3.
        /// </summary>
        public BorderStatus FadeTimeStatus3
        {
            get
            {
                ThrowIfDisposed();
                return cboFadeTime3.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTimeStatus3 != value)
                {
                    _fadeTimeStatus3 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// The getter reads _decoratorFadeTime, and the setter writes _fadeTimeStatusMessage when
        /// the text differs.
        /// </summary>
        public string FadeTimeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTimeStatusMessage != value)
                {
                    _fadeTimeStatusMessage = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        /// <summary>
        /// The getter reads _decoratorFadeTime_2, and the setter writes _fadeTimeStatusMessage2
        /// when the text differs.
        /// </summary>
        public string FadeTimeStatusMessage2
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorFadeTime_2.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTimeStatusMessage2 != value)
                {
                    _fadeTimeStatusMessage2 = value;
                    Threading.ExecuteAction(() => { }, this);
                }
            }
        }

        #endregion
    }
}
