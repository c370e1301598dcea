using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl
    {
        #region Properties
        public byte WarmPercentageNumeric20
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue20.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue20 != value)
                {
                    _numericUpDownWarmPercentageValue20 = value;
                    Threading.ExecuteAction(() => { nudWarmValue20.Value = value; }, this);
                }
            }
        }

        public byte ColdPercentageNumeric20
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudColdValue20.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue20 != value)
                {
                    _numericUpDownColdPercentageValue20 = value;
                    Threading.ExecuteAction(() => { nudColdValue20.Value = value; }, this);
                }
            }
        }

        public int CctValueNumeric21
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue21.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue21 != value)
                {
                    _numericUpDownCctCurveValue21 = value;
                    Threading.ExecuteAction(() => { nudCctCurveValue21.Value = value; }, this);
                }
            }
        }

        public byte WarmPercentageNumeric21
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue21.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue21 != value)
                {
                    _numericUpDownWarmPercentageValue21 = value;
                    Threading.ExecuteAction(() => { nudWarmValue21.Value = value; }, this);
                }
            }
        }

        public byte ColdPercentageNumeric21
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudColdValue21.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue21 != value)
                {
                    _numericUpDownColdPercentageValue21 = value;
                    Threading.ExecuteAction(() => { nudColdValue21.Value = value; }, this);
                }
            }
        }

        public int CctValueNumeric22
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue22.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue22 != value)
                {
                    _numericUpDownCctCurveValue22 = value;
                    Threading.ExecuteAction(() => { nudCctCurveValue22.Value = value; }, this);
                }
            }
        }

        public byte WarmPercentageNumeric22
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue22.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue22 != value)
                {
                    _numericUpDownWarmPercentageValue22 = value;
                    Threading.ExecuteAction(() => { nudWarmValue22.Value = value; }, this);
                }
            }
        }

        public byte ColdPercentageNumeric22
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudColdValue22.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownColdPercentageValue22 != value)
                {
                    _numericUpDownColdPercentageValue22 = value;
                    Threading.ExecuteAction(() => { nudColdValue22.Value = value; }, this);
                }
            }
        }

        public int CctValueNumeric23
        {
            get
            {
                EnsureNotDisposed();
                return (int)nudCctCurveValue23.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownCctCurveValue23 != value)
                {
                    _numericUpDownCctCurveValue23 = value;
                    Threading.ExecuteAction(() => { nudCctCurveValue23.Value = value; }, this);
                }
            }
        }

        public byte WarmPercentageNumeric23
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudWarmValue23.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_numericUpDownWarmPercentageValue23 != value)
                {
                    _numericUpDownWarmPercentageValue23 = value;
                    Threading.ExecuteAction(() => { nudWarmValue23.Value = value; }, this);
                }
            }
        }
        #endregion
    }
}
