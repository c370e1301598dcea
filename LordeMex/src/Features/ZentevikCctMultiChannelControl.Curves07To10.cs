/*
 * Exposes curve points 07 to 10 as properties: a CCT value plus warm and cold percentages for
 * points 07, 08 and 09, and only a CCT value for point 10. Every getter reads its NumericUpDown
 * directly. Every setter first compares the new value with its own private cached field and writes
 * to the control only when the value differs. Each accessor calls EnsureNotDisposed before it
 * touches a field or control.
 */
#region Using Directives

using System.Windows.Forms;

using Utility;

#endregion

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl
    {
        #region Public Properties

        /// <summary>
        ///     The cct value.
        /// </summary>

        public int CctValueNumeric07
        {
            // Reads the control, not the cached field, so an edit made in the UI shows up here
            // even while the cache still holds the last value set in code.
            get
            {
                EnsureNotDisposed();
                // NumericUpDown.Value is a decimal, and the explicit cast truncates toward zero,
                // so 2700.9 becomes 2700.
                return (int)nudCctCurveValue07.Value;
            }

            set
            {
                EnsureNotDisposed();
                // The check is against the cache, not the control. Setting the same value twice in
                // a row skips the second write, even if the user changed the control in between.
                if (_numericUpDownCctCurveValue07 != value)
                {
                    _numericUpDownCctCurveValue07 = value;
                    // The cache is updated before the control assignment is handed to
                    // Threading.ExecuteAction along with this control. If the value lies outside
                    // the control's Minimum to Maximum range, NumericUpDown throws.
                    Threading.ExecuteAction(() => nudCctCurveValue07.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The warm percentage value
        /// </summary>
        public byte WarmPercentageNumeric07
        {
            get
            {
                EnsureNotDisposed();
                // Casting the decimal to byte truncates, so 42.7 gives 42. It throws
                // OverflowException if the control holds a value below 0 or above 255.
                return (byte)nudWarmValue07.Value;
            }

            set
            {
                EnsureNotDisposed();
                // Warm, cold and CCT each keep a separate cache field, so changing one never
                // suppresses a write to another.
                if (_numericUpDownWarmPercentageValue07 != value)
                {
                    _numericUpDownWarmPercentageValue07 = value;
                    // The byte widens implicitly to decimal, so 0 to 255 reach the control
                    // unchanged, and its own range still applies.
                    Threading.ExecuteAction(() => nudWarmValue07.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The cold percentage value
        /// </summary>
        public byte ColdPercentageNumeric07
        {
            get
            {
                EnsureNotDisposed();
                // Uses the same truncating byte conversion as the warm getter.
                return (byte)nudColdValue07.Value;
            }

            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue07 != value)
                {
                    _numericUpDownColdPercentageValue07 = value;
                    Threading.ExecuteAction(() => nudColdValue07.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The cct value.
        /// </summary>

        public int CctValueNumeric08
        {
            get
            {
                EnsureNotDisposed();
                // Point 08 repeats the point 07 pattern: it reads the control and truncates the
                // decimal to int.
                return (int)nudCctCurveValue08.Value;
            }

            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue08 != value)
                {
                    _numericUpDownCctCurveValue08 = value;
                    Threading.ExecuteAction(() => nudCctCurveValue08.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The warm percentage value
        /// </summary>
        public byte WarmPercentageNumeric08
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue08.Value;
            }

            set
            {
                EnsureNotDisposed();
                // Compares against the point 08 warm cache only, never against point 07.
                if (_numericUpDownWarmPercentageValue08 != value)
                {
                    _numericUpDownWarmPercentageValue08 = value;
                    Threading.ExecuteAction(() => nudWarmValue08.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The cold percentage value
        /// </summary>
        public byte ColdPercentageNumeric08
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudColdValue08.Value;
            }

            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue08 != value)
                {
                    _numericUpDownColdPercentageValue08 = value;
                    Threading.ExecuteAction(() => nudColdValue08.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The cct value.
        /// </summary>

        public int CctValueNumeric09
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue09.Value;
            }

            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue09 != value)
                {
                    _numericUpDownCctCurveValue09 = value;
                    // If this assignment throws because the value is out of range, the cache has
                    // already been set. The next setter call with the same value is then skipped.
                    Threading.ExecuteAction(() => nudCctCurveValue09.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The warm percentage value
        /// </summary>
        public byte WarmPercentageNumeric09
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue09.Value;
            }

            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue09 != value)
                {
                    _numericUpDownWarmPercentageValue09 = value;
                    Threading.ExecuteAction(() => nudWarmValue09.Value = value, this);
                }
            }
        }

        /// <summary>
        ///     The cold percentage value
        /// </summary>
        public byte ColdPercentageNumeric09
        {
            get
            {
                EnsureNotDisposed();
                // For example, 100.0 converts to 100, while 255.5 truncates to 255.
                return (byte)nudColdValue09.Value;
            }

            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue09 != value)
                {
                    _numericUpDownColdPercentageValue09 = value;
                    Threading.ExecuteAction(() => nudColdValue09.Value = value, this);
                }
            }
        }


        /// <summary>
        ///     The cct value.
        /// </summary>

        public int CctValueNumeric10
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue10.Value;
            }

            set
            {
                EnsureNotDisposed();
                // This is the last curve point's cached CCT value, and the change test works as
                // for the earlier points.
                if (_numericUpDownCctCurveValue10 != value)
                {
                    _numericUpDownCctCurveValue10 = value;
                    // Only the CCT control is written for point 10, because no warm or cold
                    // properties exist for it.
                    Threading.ExecuteAction(() => nudCctCurveValue10.Value = value, this);
                }
            }
        }

        #endregion Public Properties
    }
}
