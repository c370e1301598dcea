using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using LordeMex;
using LordeMex.Features;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control : UserControl
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the border status of the MaxLevel range.
        /// </summary>
        public BorderStatus MaxLevelStatus
        {
            get
            {
                // Reads the slider rather than the cached field, so right after a set this can
                // still return the previous status until the queued action has run.
                ThrowIfDisposed();
                return slMaxLevel.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                // Compares with the last value set through this property, not with the slider, so
                // a change made on the slider itself goes unnoticed and setting the earlier value
                // again pushes nothing.
                if (_maxLevelStatus != value)
                {
                    _maxLevelStatus = value;
                    // The delegate captures this call's value, so the UI thread applies exactly
                    // what was passed here.
                    Threading.ExecuteAction(delegate ()
                    {
                        slMaxLevel.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the message that will be displayed over the MaxLevel Slider when it is being edited.
        /// </summary>
        public string MaxLevelStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorMaxLevel.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                // String inequality compares by content and accepts null, so equal text in a new
                // string instance is not pushed again.
                if (_maxLevelStatusMessage != value)
                {
                    _maxLevelStatusMessage = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        _decoratorMaxLevel.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Minimum fade level value
        /// </summary>
        public int MinLevel
        {
            get
            {
                ThrowIfDisposed();
                return slMinLevel.Value;
            }
            set
            {
                ThrowIfDisposed();
                // The cached value and the slider can differ after the user drags it, so the
                // getter and this check may disagree.
                if (_minLevel != value)
                {
                    _minLevel = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        slMinLevel.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the max value of the minLevel range.
        /// </summary>
        public int MinLevelMax
        {
            get
            {
                ThrowIfDisposed();
                return slMinLevel.Maximum;
            }
            set
            {
                ThrowIfDisposed();
                if (_minLevelMax != value)
                {
                    _minLevelMax = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        slMinLevel.Maximum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the min value of the minLevel range.
        /// </summary>
        public int MinLevelMin
        {
            get
            {
                ThrowIfDisposed();
                return slMinLevel.Minimum;
            }
            set
            {
                ThrowIfDisposed();
                if (_minLevelMin != value)
                {
                    _minLevelMin = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        slMinLevel.Minimum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the inner max value of the minLevel range
        /// </summary>
        public int MinLevelMaxInner
        {
            get
            {
                ThrowIfDisposed();
                return slMinLevel.InnerMaxValue;
            }
            set
            {
                ThrowIfDisposed();
                // Unlike the other setters there is no change check here, so every assignment is
                // queued.
                _minLevelMaxInner = value;
                Threading.ExecuteAction(delegate ()
                {
                    slMinLevel.InnerMaxValue = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the border status of the MinLevel range.
        /// </summary>
        public BorderStatus MinLevelStatus
        {
            get
            {
                ThrowIfDisposed();
                return slMinLevel.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                if (_minLevelStatus != value)
                {
                    _minLevelStatus = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        slMinLevel.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the message that will be displayed over the MinLevel Slider when it is being edited.
        /// </summary>
        public string MinLevelStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorMinLevel.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                if (_minLevelStatusMessage != value)
                {
                    _minLevelStatusMessage = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        _decoratorMinLevel.StatusMessage = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the operating mode value
        /// </summary>
        public byte OperatingMode
        {
            get
            {
                ThrowIfDisposed();
                // The explicit decimal-to-byte cast drops any fraction and throws
                // OverflowException if the control holds a value outside 0 to 255.
                return (byte)nudOperatingMode.Value;
            }
            set
            {
                ThrowIfDisposed();
                // When the action runs, NumericUpDown throws ArgumentOutOfRangeException unless
                // the value lies within its Minimum and Maximum, so OperatingModeMax has to allow
                // it by then.
                if (_operatingMode != value)
                {
                    _operatingMode = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        nudOperatingMode.Value = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the max value on the Operating mode value
        /// </summary>
        public decimal OperatingModeMax
        {
            get
            {
                ThrowIfDisposed();
                return nudOperatingMode.Maximum;
            }
            set
            {
                ThrowIfDisposed();
                // Lowering Maximum below the current value makes NumericUpDown clamp its value
                // down to the new Maximum, while _operatingMode keeps the old number.
                if (_operatingModeMax != value)
                {
                    _operatingModeMax = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        nudOperatingMode.Maximum = value;
                    }, this);
                }
            }
        }
        #endregion
    }
}
