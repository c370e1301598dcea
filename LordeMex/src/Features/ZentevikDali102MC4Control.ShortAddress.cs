/*
 * Exposes four short-address number fields, their upper limits, a status for the first field and a
 * status message on the fourth operating-mode decorator as properties of this user control. Each
 * getter checks for disposal and then reads the live value straight from its widget. Each setter
 * checks for disposal and compares the new value with a private backing field. Only when they
 * differ does it store the value and write it to the widget, through a delegate given to
 * Utility.Threading.ExecuteAction together with this control. The backing fields change only
 * through these setters, so a user edit shows up in a getter but not in the setters' comparisons.
 */
namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The getter returns the decorator's current StatusMessage, not the cached
        /// _operatingModeStatusMessage4 field, so it can differ from the last value assigned here.
        /// </summary>
        public string OperatingModeStatusMessage4 { 
            get 
            { 
                VerifyObjectIsNotDisposed(); 
                return this._decoratorOperatingMode_4.StatusMessage;
            } 
            set
            {
                VerifyObjectIsNotDisposed();
                // Comparing with the cache skips the update when the same string is assigned
                // twice. It also skips it when the value equals the last one set here, even if the
                // decorator now shows something else.
                if(this._operatingModeStatusMessage4 != value)
                {
                    this._operatingModeStatusMessage4 = value;
                    // The lambda captures the setter's value parameter, so the decorator receives
                    // exactly the string that was assigned.
                    Utility.Threading.ExecuteAction(delegate { this._decoratorOperatingMode_4.StatusMessage = value; }, this);
                }
            }
        }

        /// <summary>
        /// First short-address field, typed as byte although the widget holds a decimal.
        /// </summary>
        public byte ShortAddress
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // The explicit decimal-to-byte cast truncates any fraction, so 12.7 gives 12. A
                // widget value above 255 makes the cast throw OverflowException.
                return (byte)this.nudShortAddress.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // Repeating a value that is already cached does not touch the widget.
                if (this._shortAddress != value)
                {
                    this._shortAddress = value;
                    // The disposal check is repeated inside the delegate, so it applies both when
                    // the setter is called and when the delegate runs.
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress.Value = value; }, this);
                }
            }
        }

        /// <summary>
        /// The maximum is decimal, so it can be set above 255, beyond what the byte ShortAddress
        /// getter can return.
        /// </summary>
        public decimal ShortAddressMax
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.nudShortAddress.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddressMax != value)
                {
                    this._shortAddressMax = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress.Maximum = value; }, this);
                }
            }
        }

        /// <summary>
        /// Only the first short-address field exposes a WidgetStatus; fields 2 to 4 have no status
        /// property here.
        /// </summary>
        public BorderStatus ShortAddressStatus
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.nudShortAddress.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddressStatus != value)
                {
                    this._shortAddressStatus = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress.WidgetStatus = value; }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as ShortAddress, bound to nudShortAddress2 and its own cache
        /// _shortAddress2.
        /// </summary>
        public byte ShortAddress2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)this.nudShortAddress2.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddress2 != value)
                {
                    this._shortAddress2 = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress2.Value = value; }, this);
                }
            }
        }

        /// <summary>
        /// Limit for nudShortAddress2, cached separately in _shortAddressMax2.
        /// </summary>
        public decimal ShortAddressMax2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.nudShortAddress2.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddressMax2 != value)
                {
                    this._shortAddressMax2 = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress2.Maximum = value; }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as ShortAddress, bound to nudShortAddress3 and its own cache.
        /// </summary>
        public byte ShortAddress3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)this.nudShortAddress3.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddress3 != value)
                {
                    this._shortAddress3 = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress3.Value = value; }, this);
                }
            }
        }

        public decimal ShortAddressMax3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.nudShortAddress3.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddressMax3 != value)
                {
                    this._shortAddressMax3 = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress3.Maximum = value; }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as ShortAddress, bound to nudShortAddress4. The byte cast in the getter can
        /// overflow as described for the first field.
        /// </summary>
        public byte ShortAddress4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return (byte)this.nudShortAddress4.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddress4 != value)
                {
                    this._shortAddress4 = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress4.Value = value; }, this);
                }
            }
        }

        /// <summary>
        /// Limit for nudShortAddress4, with the same dispose check, change test and deferred write
        /// as the other maximum setters.
        /// </summary>
        public decimal ShortAddressMax4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.nudShortAddress4.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (this._shortAddressMax4 != value)
                {
                    this._shortAddressMax4 = value;
                    Utility.Threading.ExecuteAction(delegate { VerifyObjectIsNotDisposed(); this.nudShortAddress4.Maximum = value; }, this);
                }
            }
        }
    }  // class ZentevikDali102MC4Control
}  // namespace LordeMex.Features
