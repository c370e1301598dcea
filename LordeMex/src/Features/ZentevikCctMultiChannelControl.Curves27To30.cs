/*
 * Exposes the CCT value and the warm and cold percentages of curves 27 to 29, and the CCT value of
 * curve 30, as properties backed by NumericUpDown fields on this control. Each getter calls
 * EnsureNotDisposed, then reads the field's decimal Value and casts it to the property type. Each
 * setter calls EnsureNotDisposed and compares the new number with a private copy kept for that
 * field. When the number differs, the setter stores it in the copy and hands the field write to
 * Threading.ExecuteAction together with this control.
 */
#region Using Directives
using System.Windows.Forms;
using Utility;

#endregion

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        #region Public Properties

        #region CCT Value

        #region Light Source Information Area

        #region 27

        /// <summary>
        /// CCT value of curve 27; its setter is the one property here that also compares the field
        /// itself, not only the copy.
        /// </summary>
        public int CctValueNumeric27
        {
            get
            {
                EnsureNotDisposed();
                // Casting decimal to int truncates toward zero, so 6500.9 reads as 6500; the cast
                // throws OverflowException beyond the int range.
                return (int)nudCctCurveValue27.Value;
            }
            set
            {
                EnsureNotDisposed();
                // A value typed into the field by hand does not update the copy. Setting the
                // copied number again is still written when the field holds a different value.
                if (_numericUpDownCctCurveValue27 != value || nudCctCurveValue27.Value != value)
                {
                    // The copy changes before the write is handed to Threading.ExecuteAction; a
                    // repeat of the same value is skipped once the field already shows it.
                    _numericUpDownCctCurveValue27 = value;
                    // The lambda captures value, and the int widens to decimal on assignment; a
                    // NumericUpDown throws ArgumentOutOfRangeException for a Value outside its
                    // Minimum to Maximum range.
                    Threading.ExecuteAction(() => nudCctCurveValue27.Value = value, this);
                }
            }
        }

        public byte WarmPercentageNumeric27
        {
            get
            {
                EnsureNotDisposed();
                // Casting decimal to byte drops any fraction, so 42.6 reads as 42, and throws
                // OverflowException outside 0 to 255.
                return (byte)nudWarmValue27.Value;
            }
            set
            {
                EnsureNotDisposed();
                // Only the copy is compared. If the copy is 40 while the field shows 55, setting
                // 40 does nothing and the field keeps 55.
                if (_numericUpDownWarmPercentageValue27 != value)
                {
                    _numericUpDownWarmPercentageValue27 = value;
                    Threading.ExecuteAction(() => nudWarmValue27.Value = value, this);
                }
            }
        }

        public byte ColdPercentageNumeric27
        {
            get
            {
                EnsureNotDisposed();
                // Same cast as the warm value: fractions dropped, OverflowException outside 0 to
                // 255.
                return (byte)nudColdValue27.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue27 != value)
                {
                    _numericUpDownColdPercentageValue27 = value;
                    Threading.ExecuteAction(() => nudColdValue27.Value = value, this);
                }
            }
        }

        #endregion

        #region 28

        public int CctValueNumeric28
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue28.Value;
            }
            set
            {
                EnsureNotDisposed();
                // Unlike curve 27, this setter compares only the copy, so repeating the copied
                // number never rewrites the field.
                if (_numericUpDownCctCurveValue28 != value)
                {
                    _numericUpDownCctCurveValue28 = value;
                    Threading.ExecuteAction(() => nudCctCurveValue28.Value = value, this);
                }
            }
        }

        public byte WarmPercentageNumeric28
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue28.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue28 != value)
                {
                    _numericUpDownWarmPercentageValue28 = value;
                    // The write reaches the field only when ExecuteAction runs the delegate, while
                    // the copy already holds the new number.
                    Threading.ExecuteAction(() => nudWarmValue28.Value = value, this);
                }
            }
        }

        public byte ColdPercentageNumeric28
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudColdValue28.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue28 != value)
                {
                    _numericUpDownColdPercentageValue28 = value;
                    // Cold percentage of curve 28 follows the same copy-then-write order as its
                    // warm percentage.
                    Threading.ExecuteAction(() => nudColdValue28.Value = value, this);
                }
            }
        }

        #endregion

        #region 29

        public int CctValueNumeric29
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue29.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue29 != value)
                {
                    _numericUpDownCctCurveValue29 = value;
                    // Curve 29 repeats the curve 28 pattern: the copy is checked and updated
                    // before the write is handed over.
                    Threading.ExecuteAction(() => nudCctCurveValue29.Value = value, this);
                }
            }
        }

        public byte WarmPercentageNumeric29
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue29.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue29 != value)
                {
                    _numericUpDownWarmPercentageValue29 = value;
                    // A byte always converts to decimal without loss, so the assignment itself
                    // needs no cast.
                    Threading.ExecuteAction(() => nudWarmValue29.Value = value, this);
                }
            }
        }

        public byte ColdPercentageNumeric29
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudColdValue29.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue29 != value)
                {
                    _numericUpDownColdPercentageValue29 = value;
                    // Warm and cold percentages are stored and written independently; nothing here
                    // makes them add up to 100.
                    Threading.ExecuteAction(() => nudColdValue29.Value = value, this);
                }
            }
        }

        #endregion

        #region 30

        public int CctValueNumeric30
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue30.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue30 != value)
                {
                    _numericUpDownCctCurveValue30 = value;
                    // Curve 30 has only a CCT property in this part of the class, with the same
                    // copy-only comparison as curves 28 and 29.
                    Threading.ExecuteAction(() => nudCctCurveValue30.Value = value, this);
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
