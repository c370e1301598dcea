/*
 * Exposes the limits, statuses and status messages of the two minimum-level sliders and their
 * decorators, plus the operating-mode spinner, as public properties of the control. Each getter
 * reads the value straight from the child control. Each setter stores the value in a backing field
 * and passes the assignment to Threading.ExecuteAction as a lambda, along with this control. Most
 * setters skip that call when the new value equals the backing field, so they compare against the
 * last value set through the property, not against what the child shows now. Every accessor calls
 * EnsureNotDisposed first.
 */
using System.Windows.Forms;
using Utility;
using System.Windows.Automation.Provider;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Example: setting 100 twice makes one call to ExecuteAction, because the second call
        /// finds _minLevelMax2 already at 100 and does nothing.
        /// </summary>
        public int MinLevelMax2
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel2.Maximum;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelMax2 != value)
                {
                    this._minLevelMax2 = value;
                    // The lambda captures value, so the slider gets the number passed to this
                    // setter whenever ExecuteAction runs it.
                    Threading.ExecuteAction(() => this.slMinLevel2.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// No check here compares the new minimum with the slider's current maximum, so the value
        /// goes to the slider as given.
        /// </summary>
        public int MinLevelMin
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel.Minimum;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelMin != value)
                {
                    this._minLevelMin = value;
                    Threading.ExecuteAction(() => this.slMinLevel.Minimum = value, this);
                }
            }
        }

        public int MinLevelMin2
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel2.Minimum;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelMin2 != value)
                {
                    this._minLevelMin2 = value;
                    Threading.ExecuteAction(() => this.slMinLevel2.Minimum = value, this);
                }
            }
        }

        /// <summary>
        /// This setter has no change test, unlike the limit and status setters. Every assignment,
        /// even a repeat, updates _minLevelMaxInner and calls ExecuteAction.
        /// </summary>
        public int MinLevelMaxInner
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel.InnerMaxValue;
            }
            set
            {
                this.EnsureNotDisposed();
                this._minLevelMaxInner = value;
                Threading.ExecuteAction(() => this.slMinLevel.InnerMaxValue = value, this);
            }
        }

        public int MinLevelMaxInner2
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel2.InnerMaxValue;
            }
            set
            {
                this.EnsureNotDisposed();
                this._minLevelMaxInner2 = value;
                Threading.ExecuteAction(() => this.slMinLevel2.InnerMaxValue = value, this);
            }
        }

        public BorderStatus MinLevelStatus
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelStatus != value)
                {
                    this._minLevelStatus = value;
                    Threading.ExecuteAction(() => this.slMinLevel.WidgetStatus = value, this);
                }
            }
        }

        public BorderStatus MinLevelStatus2
        {
            get
            {
                this.EnsureNotDisposed();
                return this.slMinLevel2.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelStatus2 != value)
                {
                    this._minLevelStatus2 = value;
                    Threading.ExecuteAction(() => this.slMinLevel2.WidgetStatus = value, this);
                }
            }
        }

        /// <summary>
        /// The != operator on C# strings compares contents, so setting an equal string built
        /// elsewhere is skipped.
        /// </summary>
        public string MinLevelStatusMessage
        {
            get
            {
                this.EnsureNotDisposed();
                return this._decoratorMinLevel.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelStatusMessage != value)
                {
                    this._minLevelStatusMessage = value;
                    Threading.ExecuteAction(() => this._decoratorMinLevel.StatusMessage = value, this);
                }
            }
        }

        public string MinLevelStatusMessage2
        {
            get
            {
                this.EnsureNotDisposed();
                return this._decoratorMinLevel_2.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minLevelStatusMessage2 != value)
                {
                    this._minLevelStatusMessage2 = value;
                    Threading.ExecuteAction(() => this._decoratorMinLevel_2.StatusMessage = value, this);
                }
            }
        }

        /// <summary>
        /// The getter's explicit decimal-to-byte cast drops any fraction and throws
        /// OverflowException if the spinner holds a value outside 0 to 255.
        /// </summary>
        public byte OperatingMode
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudOperatingMode.Value;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._operatingMode != value)
                {
                    this._operatingMode = value;
                    // The byte widens to decimal implicitly. NumericUpDown.Value throws
                    // ArgumentOutOfRangeException when the value lies outside the spinner's
                    // Minimum and Maximum.
                    Threading.ExecuteAction(() => this.nudOperatingMode.Value = value, this);
                }
            }
        }
    }
}
