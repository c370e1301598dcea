/*
 * Exposes the control's settings as public properties: a configuring flag, the number of active
 * curves, and the CCT, warm and cold spinner values for curves one to three. Getters read straight
 * from the NumericUpDown controls. Setters compare against private backing fields and hand the
 * control update to Utility.Threading.ExecuteAction together with this control. Changing the curve
 * count also runs UpdateCurveRowVisibility, and changing the configuring flag runs
 * UpdateSliderEnabledState.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Unlike the other properties, this reads and writes only _configuringAllowed and not a
        /// control, so UpdateSliderEnabledState runs only when the flag actually flips; setting
        /// true twice triggers it once.
        /// </summary>
        public Boolean ConfiguringAllowed
        {
            get
            {
                EnsureNotDisposed();
                return (_configuringAllowed);
            }
            set
            {
                EnsureNotDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateSliderEnabledState), this);
                }
            }
        }

        public Int32 NumberOfCurvesValue
        {
            get
            {
                EnsureNotDisposed();
                // The decimal-to-Int32 cast truncates toward zero (3.9 becomes 3) and throws
                // OverflowException outside the Int32 range.
                return (Int32)nudNumberOfCurves.Value;
            }
            set
            {
                EnsureNotDisposed();
                // The check is against _numberOfActiveCurves, not the spinner, so if the spinner
                // was changed some other way, assigning the value last stored here skips both
                // queued actions.
                if(_numberOfActiveCurves != value)
                {
                    // The field is stored before either action is handed over, and the spinner
                    // update is handed over before UpdateCurveRowVisibility, keeping that order.
                    _numberOfActiveCurves = value;
                    // NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies
                    // outside the spinner's Minimum and Maximum.
                    Utility.Threading.ExecuteAction(new Action(() => { nudNumberOfCurves.Value = value; }), this);
                    Utility.Threading.ExecuteAction(new Action(UpdateCurveRowVisibility), this);
                }
            }
        }

        /// <summary>
        /// Property for the Cct Value Numeric [1]
        /// </summary>
        public Int32 CctValueNumeric01
        {
            get
            {
                EnsureNotDisposed();
                // Reads the spinner, not _numericUpDownCctCurveValue01, so the result reflects
                // edits made in the control itself.
                return (Int32)nudCctCurveValue01.Value;
            }
            set
            {
                EnsureNotDisposed();
                // Same pattern as the curve count: the comparison uses the cached field, and the
                // lambda captures this call's value.
                if (_numericUpDownCctCurveValue01 != value)
                {
                    _numericUpDownCctCurveValue01 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudCctCurveValue01.Value = value; }), this);
                }
            }
        }

        public Byte WarmPercentageNumeric01
        {
            get
            {
                EnsureNotDisposed();
                // The decimal-to-Byte cast truncates (42.7 becomes 42) and throws
                // OverflowException above 255, so the spinner's Maximum must stay at or below 255.
                return (Byte)nudWarmValue01.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue01 != value)
                {
                    _numericUpDownWarmPercentageValue01 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudWarmValue01.Value = value; }), this);
                }
            }
        }

        public Byte ColdPercentageNumeric01
        {
            get
            {
                EnsureNotDisposed();
                // Same Byte conversion as the warm value, so the same 0 to 255 range applies.
                return (Byte)nudColdValue01.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue01 != value)
                {
                    _numericUpDownColdPercentageValue01 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudColdValue01.Value = value; }), this);
                }
            }
        }

        /// <summary>
        /// Property for the Cct Value Numeric [2]
        /// </summary>
        public Int32 CctValueNumeric02
        {
            get
            {
                EnsureNotDisposed();
                // Curve two repeats the curve one pattern with its own spinners and backing
                // fields.
                return (Int32)nudCctCurveValue02.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue02 != value)
                {
                    _numericUpDownCctCurveValue02 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudCctCurveValue02.Value = value; }), this);
                }
            }
        }

        public Byte WarmPercentageNumeric02
        {
            get
            {
                EnsureNotDisposed();
                return (Byte)nudWarmValue02.Value;
            }
            set
            {
                EnsureNotDisposed();
                // Compared against _numericUpDownWarmPercentageValue02 only; the spinner's current
                // value plays no part in deciding whether to update.
                if (_numericUpDownWarmPercentageValue02 != value)
                {
                    _numericUpDownWarmPercentageValue02 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudWarmValue02.Value = value; }), this);
                }
            }
        }

        public Byte ColdPercentageNumeric02
        {
            get
            {
                EnsureNotDisposed();
                // Truncates and range-checks like the other Byte getters.
                return (Byte)nudColdValue02.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue02 != value)
                {
                    _numericUpDownColdPercentageValue02 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudColdValue02.Value = value; }), this);
                }
            }
        }

        /// <summary>
        /// Property for the Cct Value Numeric [3]
        /// </summary>
        public Int32 CctValueNumeric03
        {
            get
            {
                EnsureNotDisposed();
                // Curve three exposes CCT and warm values here, with the same conversion rules as
                // curves one and two.
                return (Int32)nudCctCurveValue03.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue03 != value)
                {
                    _numericUpDownCctCurveValue03 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudCctCurveValue03.Value = value; }), this);
                }
            }
        }

        public Byte WarmPercentageNumeric03
        {
            get
            {
                EnsureNotDisposed();
                return (Byte)nudWarmValue03.Value;
            }
            set
            {
                EnsureNotDisposed();
                // An unchanged value against the cached field means no control update is handed
                // over.
                if (_numericUpDownWarmPercentageValue03 != value)
                {
                    _numericUpDownWarmPercentageValue03 = value;
                    Utility.Threading.ExecuteAction(new Action(() => { nudWarmValue03.Value = value; }), this);
                }
            }
        }

        #endregion
    }
}
