/*
 * Exposes curve points 3 to 6 of the multi-channel CCT control as typed properties. Point 3 has
 * only a cold percentage here, while points 4, 5 and 6 each have a CCT value, a warm percentage
 * and a cold percentage. Every getter reads the live NumericUpDown value and converts it from
 * decimal. Every setter checks a cached backing field, returns early if the value is unchanged,
 * updates the cache, and then hands the write to Threading.ExecuteAction together with this
 * control. The cache and the control are separate state, so a getter can return something other
 * than the last value set.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        /// <summary>
        /// Gets or sets the value of the cold percentage numeric 3.
        /// </summary>
        public byte ColdPercentageNumeric03
        {
            get
            {
                // EnsureNotDisposed runs before any access to the child control, in the getter and
                // the setter alike.
                this.EnsureNotDisposed();
                // The explicit decimal-to-byte conversion drops any fraction, so 37.6 becomes 37.
                // It throws OverflowException for values below 0 or above 255.
                return (byte)this.nudColdValue03.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // The comparison is against the cached field, not nudColdValue03.Value. If the
                // control was changed by another route, setting the value the cache still holds
                // returns without touching the control.
                if (_numericUpDownColdPercentageValue03 == value)
                {
                    return;
                }

                // The cache is updated before the write is handed off. A second set with the same
                // value therefore returns early, even if the first write has not reached the
                // control yet.
                _numericUpDownColdPercentageValue03 = value;
                // The lambda captures this call's value. The NumericUpDown assignment inside it
                // throws ArgumentOutOfRangeException when the value lies outside the control's
                // Minimum to Maximum range, and by then the cache already holds the new value.
                Threading.ExecuteAction(() =>
                {
                    this.nudColdValue03.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the CCT value numeric 4.
        /// </summary>
        public int CctValueNumeric04
        {
            get
            {
                this.EnsureNotDisposed();
                // Converting decimal to int truncates toward zero, so 3200.9 reads as 3200.
                return (int)this.nudCctCurveValue04.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // Equal values end the setter here, so repeated sets of the same CCT do not
                // reassign nudCctCurveValue04.Value.
                if (_numericUpDownCctCurveValue04 == value)
                {
                    return;
                }

                _numericUpDownCctCurveValue04 = value;
                Threading.ExecuteAction(() =>
                {
                    // The int converts implicitly to decimal, so no precision is lost on the way
                    // into the control.
                    this.nudCctCurveValue04.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the warm percentage numeric 4.
        /// </summary>
        public byte WarmPercentageNumeric04
        {
            get
            {
                this.EnsureNotDisposed();
                // This reads the control each time, not the cached
                // _numericUpDownWarmPercentageValue04.
                return (byte)this.nudWarmValue04.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue04 == value)
                {
                    return;
                }

                _numericUpDownWarmPercentageValue04 = value;
                Threading.ExecuteAction(() =>
                {
                    this.nudWarmValue04.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the cold percentage numeric 4.
        /// </summary>
        public byte ColdPercentageNumeric04
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudColdValue04.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue04 == value)
                {
                    return;
                }

                _numericUpDownColdPercentageValue04 = value;
                // The same cache-then-dispatch order as the other setters applies, so the cache
                // and the control can differ until the action has run.
                Threading.ExecuteAction(() =>
                {
                    this.nudColdValue04.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the CCT value numeric 5.
        /// </summary>
        public int CctValueNumeric05
        {
            get
            {
                this.EnsureNotDisposed();
                // Truncation as for point 4 applies: a fractional control value is cut, not
                // rounded.
                return (int)this.nudCctCurveValue05.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownCctCurveValue05 == value)
                {
                    return;
                }

                _numericUpDownCctCurveValue05 = value;
                Threading.ExecuteAction(() =>
                {
                    // The range of nudCctCurveValue05 limits which CCT values this write accepts.
                    this.nudCctCurveValue05.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the warm percentage numeric 5.
        /// </summary>
        public byte WarmPercentageNumeric05
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudWarmValue05.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue05 == value)
                {
                    return;
                }

                _numericUpDownWarmPercentageValue05 = value;
                // The write goes through Threading.ExecuteAction rather than being assigned
                // directly, like every other setter in this group.
                Threading.ExecuteAction(() =>
                {
                    this.nudWarmValue05.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the cold percentage numeric 5.
        /// </summary>
        public byte ColdPercentageNumeric05
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudColdValue05.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue05 == value)
                {
                    return;
                }

                _numericUpDownColdPercentageValue05 = value;
                Threading.ExecuteAction(() =>
                {
                    this.nudColdValue05.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the CCT value numeric 6.
        /// </summary>
        public int CctValueNumeric06
        {
            get
            {
                this.EnsureNotDisposed();
                // The getter reflects user edits in nudCctCurveValue06 immediately, since it never
                // consults the cache.
                return (int)this.nudCctCurveValue06.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownCctCurveValue06 == value)
                {
                    return;
                }

                _numericUpDownCctCurveValue06 = value;
                Threading.ExecuteAction(() =>
                {
                    this.nudCctCurveValue06.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the warm percentage numeric 6.
        /// </summary>
        public byte WarmPercentageNumeric06
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudWarmValue06.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue06 == value)
                {
                    return;
                }

                _numericUpDownWarmPercentageValue06 = value;
                Threading.ExecuteAction(() =>
                {
                    // A value above the control's Maximum fails here, while
                    // _numericUpDownWarmPercentageValue06 keeps the rejected value.
                    this.nudWarmValue06.Value = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the cold percentage numeric 6.
        /// </summary>
        public byte ColdPercentageNumeric06
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudColdValue06.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue06 == value)
                {
                    return;
                }

                // After this assignment, another set with the same byte is ignored until a
                // different value is set in between.
                _numericUpDownColdPercentageValue06 = value;
                Threading.ExecuteAction(() =>
                {
                    this.nudColdValue06.Value = value;
                }, this);
            }
        }
    }
}
