/*
 * Exposes the spinner values for curve points 17 through 20 as typed properties: a CCT value plus
 * warm and cold percentages for points 17 to 19, and only the CCT value for point 20. Each getter
 * reads the spinner's decimal Value directly and casts it. Each setter compares against a cached
 * backing field instead, updates that field, then passes the assignment to the spinner through
 * Threading.ExecuteAction with this control. Both accessors call EnsureNotDisposed first.
 */
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Zentevik_CCT Multi Channel control that allows changing Color Temperature of a group of lights.
    /// </summary>
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        /// <summary>
        ///  CCT Curve Value Numeric 17
        /// </summary>
        public int CctValueNumeric17
        {
            get
            {
                EnsureNotDisposed();
                // The decimal-to-int cast drops any fraction (42.7 gives 42) and raises
                // OverflowException if the value falls outside the int range.
                return (int)nudCctCurveValue17.Value;
            }
            set
            {
                EnsureNotDisposed();
                // The comparison uses the last value stored by this setter, not the spinner's
                // current Value, so edits made directly in the spinner do not update the cache.
                if (_numericUpDownCctCurveValue17 != value)
                {
                    // The cache is written before the spinner assignment is dispatched, so it
                    // already holds the new value even if that assignment fails.
                    _numericUpDownCctCurveValue17 = value;
                    // The lambda captures value, so the spinner receives exactly what was passed
                    // in; a value outside the spinner's Minimum..Maximum makes NumericUpDown raise
                    // ArgumentOutOfRangeException.
                    Threading.ExecuteAction(() => nudCctCurveValue17.Value = value, this);
                }
            }
        }
        /// <summary>
        /// Warm Percentage Numeric 17
        /// </summary>
        public byte WarmPercentageNumeric17
        {
            get
            {
                EnsureNotDisposed();
                // The decimal-to-byte cast truncates any fraction and raises OverflowException for
                // values outside 0..255, so the spinner's range decides which values come back
                // safely.
                return (byte)nudWarmValue17.Value;
            }
            set
            {
                EnsureNotDisposed();
                // The byte value is compared with the cached warm field, so setting 30 twice in a
                // row reaches the spinner only once.
                if (_numericUpDownWarmPercentageValue17 != value)
                {
                    _numericUpDownWarmPercentageValue17 = value;
                    Threading.ExecuteAction(() => nudWarmValue17.Value = value, this);
                }
            }
        }
        /// <summary>
        /// Cold Percentage Numeric 17
        /// </summary>
        public byte ColdPercentageNumeric17
        {
            get
            {
                EnsureNotDisposed();
                // The cold value is read and cast in the same way as the warm value, so the same
                // 0..255 limit applies.
                return (byte)nudColdValue17.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue17 != value)
                {
                    _numericUpDownColdPercentageValue17 = value;
                    Threading.ExecuteAction(() => nudColdValue17.Value = value, this);
                }
            }
        }
        /// <summary>
        /// CCT Curve Value Numeric 18
        /// </summary>
        public int CctValueNumeric18
        {
            get
            {
                EnsureNotDisposed();
                // Point 18 reads its spinner and truncates the fraction in the same way as point
                // 17.
                return (int)nudCctCurveValue18.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue18 != value)
                {
                    _numericUpDownCctCurveValue18 = value;
                    // Any out-of-range error for point 18 comes from the spinner assignment, not
                    // from the cache check.
                    Threading.ExecuteAction(() => nudCctCurveValue18.Value = value, this);
                }
            }
        }
        
        /// <summary>
        /// Warm Percentage Numeric 18
        /// </summary>
        public byte WarmPercentageNumeric18
        {
            get
            {
                EnsureNotDisposed();
                // The byte cast follows the same 0..255 rule as the other percentage getters.
                return (byte)nudWarmValue18.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue18 != value)
                {
                    _numericUpDownWarmPercentageValue18 = value;
                    Threading.ExecuteAction(() => nudWarmValue18.Value = value, this);
                }
            }
        }
        /// <summary>
        /// Cold Percentage Numeric 18
        /// </summary>
        public byte ColdPercentageNumeric18
        {
            get
            {
                EnsureNotDisposed();
                // The cast has no clamping, so a spinner value of 256 would throw here rather than
                // wrap to 0.
                return (byte)nudColdValue18.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue18 != value)
                {
                    _numericUpDownColdPercentageValue18 = value;
                    Threading.ExecuteAction(() => nudColdValue18.Value = value, this);
                }
            }
        }
        /// <summary>
        /// CCT Curve Value Numeric 19
        /// </summary>
        public int CctValueNumeric19
        {
            get
            {
                EnsureNotDisposed();
                // Point 19 follows the same read-and-truncate pattern.
                return (int)nudCctCurveValue19.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue19 != value)
                {
                    _numericUpDownCctCurveValue19 = value;
                    Threading.ExecuteAction(() => nudCctCurveValue19.Value = value, this);
                }
            }
        }
        /// <summary>
        /// Warm Percentage Numeric 19
        /// </summary>
        public byte WarmPercentageNumeric19
        {
            get
            {
                EnsureNotDisposed();
                // The fraction is dropped by truncation, so 19.9 reads back as 19.
                return (byte)nudWarmValue19.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue19 != value)
                {
                    _numericUpDownWarmPercentageValue19 = value;
                    Threading.ExecuteAction(() => nudWarmValue19.Value = value, this);
                }
            }
        }
        /// <summary>
        /// Cold Percentage Numeric 19
        /// </summary>
        public byte ColdPercentageNumeric19
        {
            get
            {
                EnsureNotDisposed();
                // The cast truncates toward zero with no rounding.
                return (byte)nudColdValue19.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue19 != value)
                {
                    _numericUpDownColdPercentageValue19 = value;
                    Threading.ExecuteAction(() => nudColdValue19.Value = value, this);
                }
            }
        }
        /// <summary>
        /// CCT Curve Value Numeric 20
        /// </summary>
        public int CctValueNumeric20
        {
            get
            {
                EnsureNotDisposed();
                // Point 20 has only a CCT value in this part of the class, read the same way as
                // the earlier points.
                return (int)nudCctCurveValue20.Value;
            }
            set
            {
                EnsureNotDisposed();
                // When the value matches the cached value, the setter does not call ExecuteAction
                // at all.
                if (_numericUpDownCctCurveValue20 != value)
                {
                    _numericUpDownCctCurveValue20 = value;
                    // The spinner change is dispatched together with this control, matching every
                    // other setter for the earlier points.
                    Threading.ExecuteAction(() => nudCctCurveValue20.Value = value, this);
                }
            }
        }
    }
}
