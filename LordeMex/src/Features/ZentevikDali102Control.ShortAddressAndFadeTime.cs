/*
 * Exposes the operating-mode, short-address and fade settings of the control as properties that
 * read and write its input widgets and decorators. Each getter reads the widget's current state,
 * while each setter first compares the new value with a private field holding the last value set
 * through that property. If the value differs, the setter updates the field and passes the widget
 * assignment to Utility.Threading.ExecuteAction together with this control. Setting a value equal
 * to the last one set is skipped, even if the user has since changed the widget. Every accessor
 * calls ThrowIfDisposed first.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control : UserControl
    {
        #region Properties
        /// <summary>
        /// The getter returns the widget's own status, not _operatingModeStatus, so it reflects
        /// changes made outside this setter.
        /// </summary>
        public BorderStatus OperatingModeStatus
        {
            get
            {
                ThrowIfDisposed();
                return nudOperatingMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_operatingModeStatus != value)
                {
                    _operatingModeStatus = value;
                    Utility.Threading.ExecuteAction(() => { nudOperatingMode.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// The text is kept on the decorator that wraps the operating-mode widget, so the getter
        /// reads it from there rather than from _operatingModeStatusMessage.
        /// </summary>
        public string OperatingModeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorOperatingMode.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                if (_operatingModeStatusMessage != value)
                {
                    _operatingModeStatusMessage = value;
                    Utility.Threading.ExecuteAction(() => { _decoratorOperatingMode.StatusMessage = value; }, this);
                }
            }
        }
        /// <summary>
        /// The getter converts the widget's decimal Value to byte. For example, 12.7 becomes 12,
        /// and a value outside 0–255 throws an OverflowException.
        /// </summary>
        public byte ShortAddress
        {
            get
            {
                ThrowIfDisposed();
                return (byte)nudShortAddress.Value;
            }
            set
            {
                ThrowIfDisposed();
                if (_shortAddress != value)
                {
                    _shortAddress = value;
                    // The assignment runs inside ExecuteAction, so _shortAddress changes before
                    // the widget does. A getter called in between may still see the old value.
                    Utility.Threading.ExecuteAction(() => { nudShortAddress.Value = value; }, this);
                }
            }
        }

        /// <summary>
        /// This property is a decimal and is not limited to the byte range, while the ShortAddress
        /// getter fails for any widget value above 255.
        /// </summary>
        public decimal ShortAddressMax
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress.Maximum;
            }
            set
            {
                ThrowIfDisposed();
                if (_shortAddressMax != value)
                {
                    _shortAddressMax = value;
                    Utility.Threading.ExecuteAction(() => { nudShortAddress.Maximum = value; }, this);
                }
            }
        }

        public BorderStatus ShortAddressStatus
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_shortAddressStatus != value)
                {
                    _shortAddressStatus = value;
                    Utility.Threading.ExecuteAction(() => { nudShortAddress.WidgetStatus = value; }, this);
                }
            }
        }

        public string ShortAddressStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorShortAddress.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                if (_shortAddressStatusMessage != value)
                {
                    _shortAddressStatusMessage = value;
                    Utility.Threading.ExecuteAction(() => { _decoratorShortAddress.StatusMessage = value; }, this);
                }
            }
        }

        /// <summary>
        /// Unlike ShortAddress, this value comes from the combo box's SelectedValue rather than a
        /// numeric field, so it can only be one of the values the combo box offers.
        /// </summary>
        public int FadeTime
        {
            get
            {
                ThrowIfDisposed();
                // SelectedValue is unboxed to int, so this throws if nothing is selected or the
                // list's values are not ints.
                return (int)cboFadeTime.SelectedValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeTime != value)
                {
                    _fadeTime = value;
                    // Setting SelectedValue selects the matching entry, so a value absent from the
                    // list leaves the combo box out of step with _fadeTime.
                    Utility.Threading.ExecuteAction(() => { cboFadeTime.SelectedValue = value; }, this);
                }
            }
        }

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
                    Utility.Threading.ExecuteAction(() => { cboFadeTime.WidgetStatus = value; }, this);
                }
            }
        }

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
                    Utility.Threading.ExecuteAction(() => { _decoratorFadeTime.StatusMessage = value; }, this);
                }
            }
        }

        /// <summary>
        /// FadeRate uses the same pattern as FadeTime, but on cboFadeRate, and it has no status or
        /// message property here. Its getter has the same unboxing requirement.
        /// </summary>
        public int FadeRate
        {
            get
            {
                ThrowIfDisposed();
                return (int)cboFadeRate.SelectedValue;
            }
            set
            {
                ThrowIfDisposed();
                if (_fadeRate != value)
                {
                    _fadeRate = value;
                    Utility.Threading.ExecuteAction(() => { cboFadeRate.SelectedValue = value; }, this);
                }
            }
        }

        #endregion
        
    }
}
