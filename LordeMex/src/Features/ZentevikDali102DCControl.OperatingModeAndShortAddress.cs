/*
 * Wraps the operating-mode and short-address numeric inputs as public properties. It covers their
 * maximums, border statuses and status messages, in a first set and a set ending in 2. Every
 * accessor first calls EnsureNotDisposed. Getters read straight from the numeric input or its
 * decorator. Setters compare with a private cached field, update that field, and only on change
 * hand the control update, with this control, to Threading.ExecuteAction. The cached fields
 * therefore hold the last value set through code, which can differ from what the input shows after
 * the user edits it.
 */
namespace LordeMex.Features
{
    using System.Windows.Forms;
    using LordeMex;
    using Utility;

    public partial class ZentevikDali102DCControl
    {
        #region Public Properties

        /// <summary> 
        /// The operating mode 
        /// </summary>
        public byte OperatingMode2
        {
            get
            {
                EnsureNotDisposed();
                // The input's decimal Value is cast to byte, so a fraction is dropped (3.7 gives
                // 3) and a value outside 0 to 255 throws OverflowException; the input's range must
                // stay within a byte.
                return (byte)this.nudOperatingMode2.Value;
            }
            set
            {
                EnsureNotDisposed();
                // This compares with the cached _operatingMode2, not the input: if code last set 5
                // and the user then changed the input to 7, setting 5 again is skipped and the
                // input keeps showing 7.
                if (_operatingMode2 != value)
                {
                    // The cache is updated before the control write is handed to ExecuteAction, so
                    // a later set compares against the requested value even if that write has not
                    // yet run.
                    _operatingMode2 = value;
                    Threading.ExecuteAction(() => this.nudOperatingMode2.Value = value, this);
                }
            }
        }

        /// <summary> 
        /// Maximum operating mode
        /// </summary>
        public decimal OperatingModeMax
        {
            get
            {
                EnsureNotDisposed();
                // This reads the maximum of the first operating-mode input, nudOperatingMode,
                // while OperatingModeMax2 reads the second.
                return nudOperatingMode.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                if (_operatingModeMax != value)
                {
                    _operatingModeMax = value;
                    Threading.ExecuteAction(() => nudOperatingMode.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// Maximum operating mode 
        /// </summary>
        public decimal OperatingModeMax2
        {
            get
            {
                EnsureNotDisposed();
                // OperatingMode2 casts this input's Value to byte, so a maximum above 255 lets
                // that getter throw once the user goes past 255.
                return this.nudOperatingMode2.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                if (_operatingModeMax2 != value)
                {
                    _operatingModeMax2 = value;
                    Threading.ExecuteAction(() => this.nudOperatingMode2.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the operating mode status.
        /// </summary>
        /// <value>
        /// The operating mode status.
        /// </value>
        public BorderStatus OperatingModeStatus
        {
            get
            {
                EnsureNotDisposed();
                // The border status lives on the numeric input itself, while the matching text
                // lives on _decoratorOperatingMode.
                return nudOperatingMode.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_operatingModeStatus != value)
                {
                    _operatingModeStatus = value;
                    Threading.ExecuteAction(() => nudOperatingMode.WidgetStatus = value, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the operating mode status.
        /// </summary>
        /// <value>
        /// The operating mode2 status.
        /// </value>
        public BorderStatus OperatingModeStatus2
        {
            get
            {
                EnsureNotDisposed();
                return this.nudOperatingMode2.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_operatingModeStatus2 != value)
                {
                    _operatingModeStatus2 = value;
                    Threading.ExecuteAction(() => this.nudOperatingMode2.WidgetStatus = value, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the operating mode status message.
        /// </summary>
        /// <value>
        /// The operating mode status message.
        /// </value>
        public string OperatingModeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Status text comes from the decorator object, not from nudOperatingMode, so
                // status and message are set through two separate properties.
                return _decoratorOperatingMode.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_operatingModeStatusMessage != value)
                {
                    _operatingModeStatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorOperatingMode.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the operating mode status message.
        /// </summary>
        /// <value>
        /// The operating mode2 status message.
        /// </value>
        public string OperatingModeStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                // The second message uses _decoratorOperatingMode_2, paired with nudOperatingMode2
                // as OperatingModeStatus2 uses it.
                return this._decoratorOperatingMode_2.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_operatingModeStatusMessage2 != value)
                {
                    _operatingModeStatusMessage2 = value;
                    Threading.ExecuteAction(() => this._decoratorOperatingMode_2.StatusMessage = value, this);
                }
            }
        }

        /// <summary>     
        /// The short address 
        /// </summary>
        public byte ShortAddress
        {
            get
            {
                EnsureNotDisposed();
                // This uses the same byte cast as OperatingMode2: fractions truncate and values
                // over 255 throw.
                return (byte)this.nudShortAddress.Value;
            }
            set
            {
                EnsureNotDisposed();
                // As with the other setters, a value equal to the cached one skips the control
                // update entirely, whatever the input currently shows.
                if (_shortAddress != value)
                {
                    _shortAddress = value;
                    Threading.ExecuteAction(() => this.nudShortAddress.Value = value, this);
                }
            }
        }

        /// <summary>     
        /// The short address 
        /// </summary>
        public byte ShortAddress2
        {
            get
            {
                EnsureNotDisposed();
                // This reads the second short-address input independently; nothing here links its
                // value to ShortAddress.
                return (byte)this.nudShortAddress2.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_shortAddress2 != value)
                {
                    _shortAddress2 = value;
                    Threading.ExecuteAction(() => this.nudShortAddress2.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Maximum short address
        /// </summary>
        public decimal ShortAddressMax
        {
            get
            {
                EnsureNotDisposed();
                // Only the first short-address input has a maximum property; no property here
                // changes the maximum of nudShortAddress2.
                return this.nudShortAddress.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                if (_shortAddressMax != value)
                {
                    _shortAddressMax = value;
                    // The new maximum reaches the input only through ExecuteAction, while the
                    // getter reads the input directly, so a read right after a set returns
                    // whatever the input holds at that moment.
                    Threading.ExecuteAction(() => this.nudShortAddress.Maximum = value, this);
                }
            }
        }
        #endregion
    }
}
