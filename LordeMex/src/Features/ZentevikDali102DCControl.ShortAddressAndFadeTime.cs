/*
 * Exposes the short address and fade time settings of two widget sets as public properties. Each
 * getter reads the current widget or decorator state, and each setter updates a backing field
 * before changing the widget. Every accessor first calls EnsureNotDisposed. Every setter compares
 * the new value with its backing field and, only when they differ, stores it and passes the widget
 * assignment to Threading.ExecuteAction together with this control. The backing fields therefore
 * hold the last value assigned through a property, while reads always come from the widgets.
 */
using System.Windows.Forms;
using Utility;
using Languages;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Reads and writes the Maximum of the second short address spinner only; the getter
        /// returns nudShortAddress2.Maximum rather than the cached _shortAddressMax2.
        /// </summary>
        public decimal ShortAddressMax2
        {
            get
            {
                EnsureNotDisposed();
                return nudShortAddress2.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                // The comparison is against the last value set here, not the spinner's current
                // Maximum, so assigning the same value twice in a row sends no second update, even
                // if the spinner's Maximum was changed some other way in between.
                if (_shortAddressMax2 != value)
                {
                    _shortAddressMax2 = value;
                    Threading.ExecuteAction(() => nudShortAddress2.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// Border state of the first short address spinner, read back directly from its
        /// WidgetStatus rather than from _shortAddressStatus.
        /// </summary>
        public BorderStatus ShortAddressStatus
        {
            get
            {
                EnsureNotDisposed();
                return nudShortAddress.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_shortAddressStatus != value)
                {
                    _shortAddressStatus = value;
                    Threading.ExecuteAction(() => { nudShortAddress.WidgetStatus = value; }, this);
                }
            }
        }

        public BorderStatus ShortAddressStatus2
        {
            get
            {
                EnsureNotDisposed();
                return nudShortAddress2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_shortAddressStatus2 != value)
                {
                    _shortAddressStatus2 = value;
                    Threading.ExecuteAction(() => { nudShortAddress2.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// Message text held by _decoratorShortAddress; the getter returns the decorator's text, so
        /// it can differ from _shortAddressStatusMessage if the decorator is changed elsewhere.
        /// </summary>
        public string ShortAddressStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorShortAddress.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_shortAddressStatusMessage != value)
                {
                    _shortAddressStatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorShortAddress.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as the property above, but for the second set through
        /// _decoratorShortAddress_2.
        /// </summary>
        public string ShortAddressStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorShortAddress_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_shortAddressStatusMessage2 != value)
                {
                    _shortAddressStatusMessage2 = value;
                    Threading.ExecuteAction(() => _decoratorShortAddress_2.StatusMessage = value, this);
                }
            }
        }

        public int FadeTime
        {
            get
            {
                EnsureNotDisposed();
                // Unboxes SelectedValue straight to int, so a selection must exist and its value
                // must be a boxed int; with no selection the cast throws.
                return (int)cboFadeTime.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeTime != value)
                {
                    _fadeTime = value;
                    // For example, assigning 3 twice stores 3 once and updates the combo once,
                    // while a later read still returns whatever value the combo currently has
                    // selected.
                    Threading.ExecuteAction(() => cboFadeTime.SelectedValue = value, this);
                }
            }
        }

        /// <summary>
        /// Second fade time combo, with the same unboxing requirement on its getter as FadeTime.
        /// </summary>
        public int FadeTime2
        {
            get
            {
                EnsureNotDisposed();
                return (int)cboFadeTime2.SelectedValue;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeTime2 != value)
                {
                    _fadeTime2 = value;
                    Threading.ExecuteAction(() => cboFadeTime2.SelectedValue = value, this);
                }
            }
        }

        /// <summary>
        /// Border state of the first fade time combo; FadeTimeStatus2 below follows the same
        /// pattern for cboFadeTime2.
        /// </summary>
        public BorderStatus FadeTimeStatus
        {
            get
            {
                EnsureNotDisposed();
                return cboFadeTime.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeTimeStatus != value)
                {
                    _fadeTimeStatus = value;
                    Threading.ExecuteAction(() => cboFadeTime.WidgetStatus = value, this);
                }
            }
        }

        public BorderStatus FadeTimeStatus2
        {
            get
            {
                EnsureNotDisposed();
                return cboFadeTime2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeTimeStatus2 != value)
                {
                    _fadeTimeStatus2 = value;
                    Threading.ExecuteAction(() => cboFadeTime2.WidgetStatus = value, this);
                }
            }
        }

        /// <summary>
        /// This is the only fade time message property shown here, and it is backed by
        /// _decoratorFadeTime for the first fade time combo.
        /// </summary>
        public string FadeTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_fadeTimeStatusMessage != value)
                {
                    _fadeTimeStatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorFadeTime.StatusMessage = value, this);
                }
            }
        }

        #endregion
    }
}
