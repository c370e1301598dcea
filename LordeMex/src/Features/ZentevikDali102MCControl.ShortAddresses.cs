/*
 * Exposes three numeric address inputs of the control as typed properties: a byte value, a decimal
 * maximum and a border status for each, plus a status message for the first input only. Every
 * getter calls ThrowIfDisposed and then reads the live child control. Every setter first compares
 * the new value with a private backing field. Only when the value differs does it store the value
 * there and pass the assignment to Threading.ExecuteAction together with this control. The backing
 * fields therefore hold the last value written through these properties, not what the control
 * currently shows.
 */
#region Using directives

using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Utility;
#endregion

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
         #region shortAddress

        /// <summary>
        /// Sets and gets Controls displyed in shortAddress
        /// </summary>
        public byte ShortAddress
        {
            get
            {
                ThrowIfDisposed();
                // The decimal-to-byte cast drops any fraction (12.7 gives 12) and throws
                // OverflowException when the truncated value lies outside 0–255, so this getter
                // works only while the input stays in that range.
                return (byte)nudShortAddress.Value;
            }

            set
            {
                // The check compares against the last value set through this property, not against
                // the control, so if the input has changed since then, setting that same value
                // again does nothing.
                if (_shortAddress != value)
                {
                    _shortAddress = value;
                    Threading.ExecuteAction(() => nudShortAddress.Value = value, this);
                }

            }
        }

        /// <summary>
        /// Maximum of the first input. It is a decimal, so values above 255 are accepted here even
        /// though ShortAddress can only return a byte.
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
                // Same change check as ShortAddress: repeating the last value written skips the
                // call to Threading.ExecuteAction.
                if (_shortAddressMax != value)
                {
                    _shortAddressMax = value;
                    Threading.ExecuteAction(() => nudShortAddress.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// Sets and gets Controls shortAddressStatus
        /// </summary>
        public BorderStatus ShortAddressStatus
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress.WidgetStatus;
            }

            set
            {
                if (_shortAddressStatus != value)
                {
                    _shortAddressStatus = value;
                    Threading.ExecuteAction(() => nudShortAddress.WidgetStatus = value, this);
                }
            }
        }


        /// <summary>
        /// Sets and gets the status message displayed for shortAddress
        /// </summary>
        public string ShortAddressStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // Unlike the other properties, the message is held by _decoratorShortAddress
                // rather than by the input itself, and only the first input has such a property.
                return _decoratorShortAddress.StatusMessage;
            }
            set
            {
                if (_shortAddressStatusMessage != value)
                {
                    _shortAddressStatusMessage = value;
                    Threading.ExecuteAction(() => _decoratorShortAddress.StatusMessage = value, this);
                }
            }
        }

        #endregion shortAddress

        #region shortAddress2

        /// <summary>
        /// Sets and gets Controls displyed in shortAddress2
        /// </summary>
        public byte ShortAddress2
        {
            // Reads the second input the same way ShortAddress reads the first, with the same
            // 0–255 limit on the cast.
            get
            {
                ThrowIfDisposed();
                return (byte)nudShortAddress2.Value;
            }

            set
            {
                if (_shortAddress2 != value)
                {
                    _shortAddress2 = value;
                    Threading.ExecuteAction(() => nudShortAddress2.Value = value, this);
                }

            }
        }

        /// <summary>
        /// The number comes after Max in this name, unlike ShortAddress2 and ShortAddressStatus2.
        /// </summary>
        public decimal ShortAddressMax2
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress2.Maximum;
            }

            set
            {
                if (_shortAddressMax2 != value)
                {
                    _shortAddressMax2 = value;
                    Threading.ExecuteAction(() => nudShortAddress2.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// Sets and gets Controls shortAddressStatus2
        /// </summary>
        public BorderStatus ShortAddressStatus2
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress2.WidgetStatus;
            }

            set
            {
                if (_shortAddressStatus2 != value)
                {
                    _shortAddressStatus2 = value;
                    Threading.ExecuteAction(() => nudShortAddress2.WidgetStatus = value, this);
                }
            }
        }

        #endregion shortAddress2

        #region shortAddress3

        /// <summary>
        /// Sets and gets Controls displyed in shortAddress3
        /// </summary>
        public byte ShortAddress3
        {
            get
            {
                ThrowIfDisposed();
                return (byte)nudShortAddress3.Value;
            }

            // Same pattern as the first input, with _shortAddress3 as the change-check field.
            set
            {
                if (_shortAddress3 != value)
                {
                    _shortAddress3 = value;
                    Threading.ExecuteAction(() => nudShortAddress3.Value = value, this);
                }

            }
        }

        public decimal ShortAddressMax3
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress3.Maximum;
            }

            set
            {
                if (_shortAddressMax3 != value)
                {
                    _shortAddressMax3 = value;
                    Threading.ExecuteAction(() => nudShortAddress3.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// Sets and gets Controls shortAddressStatus3
        /// </summary>
        public BorderStatus ShortAddressStatus3
        {
            get
            {
                ThrowIfDisposed();
                return nudShortAddress3.WidgetStatus;
            }

            // As with the other statuses, the new status reaches the input only through
            // Threading.ExecuteAction, and only when it differs from _shortAddressStatus3.
            set
            {
                if (_shortAddressStatus3 != value)
                {
                    _shortAddressStatus3 = value;
                    Threading.ExecuteAction(() => nudShortAddress3.WidgetStatus = value, this);
                }
            }
        }

        #endregion shortAddress3
    }
}
