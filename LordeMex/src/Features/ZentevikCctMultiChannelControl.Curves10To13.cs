namespace LordeMex.Features
{
    using System.Windows.Forms;
    using Utility;

    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        /// <summary>
        /// Gets or sets the control to set a value for warm light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte WarmPercentageNumeric10
        {
            get
            {
                this.EnsureNotDisposed();
                // Reads the on-screen input, not the stored field, so a value typed by the user is
                // returned here. The decimal-to-byte conversion drops any fraction and throws
                // OverflowException outside 0..255.
                return (byte)this.nudWarmValue10.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // Compares with the last value set through this property, not with the input. If
                // the user has since edited the input, setting that same earlier value again
                // leaves the edit on screen.
                if (this._numericUpDownWarmPercentageValue10 != value)
                {
                    // The field is updated before the push, so it holds the new value even if the
                    // input rejects it. NumericUpDown.Value throws ArgumentOutOfRangeException
                    // outside Minimum..Maximum.
                    this._numericUpDownWarmPercentageValue10 = value;
                    // Passing this lets the push run on the thread that owns this control, so the
                    // setter can be called from any thread.
                    Threading.ExecuteAction(
                        delegate
                        {
                            // The byte widens to decimal without loss.
                            this.nudWarmValue10.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for cold light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte ColdPercentageNumeric10
        {
            get
            {
                this.EnsureNotDisposed();
                // Same conversion rules as WarmPercentageNumeric10: fraction dropped,
                // OverflowException outside 0..255.
                return (byte)this.nudColdValue10.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // Same rule as WarmPercentageNumeric10: a repeat of the last value set here is
                // skipped, whatever the input now shows.
                if (this._numericUpDownColdPercentageValue10 != value)
                {
                    this._numericUpDownColdPercentageValue10 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudColdValue10.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for a specific CCT Curve, in case of remote control
        /// This will take care of cc invokes
        /// </summary>
        public int CctValueNumeric11
        {
            get
            {
                this.EnsureNotDisposed();
                // The int conversion drops any fraction toward zero, e.g. 2700.9 becomes 2700, and
                // throws OverflowException outside the int range.
                return (int)this.nudCctCurveValue11.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // A repeat of the last value set here is skipped even if the input now shows
                // something else.
                if (this._numericUpDownCctCurveValue11 != value)
                {
                    // Stored before the push, so the field can hold a value the input later
                    // rejects as outside Minimum..Maximum.
                    this._numericUpDownCctCurveValue11 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            // The delegate captures this call's own value, so each push writes the
                            // value it was called with.
                            this.nudCctCurveValue11.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for warm light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte WarmPercentageNumeric11
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudWarmValue11.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (this._numericUpDownWarmPercentageValue11 != value)
                {
                    this._numericUpDownWarmPercentageValue11 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudWarmValue11.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for cold light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte ColdPercentageNumeric11
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudColdValue11.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (this._numericUpDownColdPercentageValue11 != value)
                {
                    this._numericUpDownColdPercentageValue11 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudColdValue11.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for a specific CCT Curve, in case of remote control
        /// This will take care of cc invokes
        /// </summary>
        public int CctValueNumeric12
        {
            get
            {
                this.EnsureNotDisposed();
                // Same int conversion as CctValueNumeric11: fraction dropped toward zero.
                return (int)this.nudCctCurveValue12.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // Same skip-if-unchanged rule as CctValueNumeric11, compared against the field,
                // not the input.
                if (this._numericUpDownCctCurveValue12 != value)
                {
                    this._numericUpDownCctCurveValue12 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudCctCurveValue12.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for warm light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte WarmPercentageNumeric12
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudWarmValue12.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (this._numericUpDownWarmPercentageValue12 != value)
                {
                    this._numericUpDownWarmPercentageValue12 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudWarmValue12.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for cold light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte ColdPercentageNumeric12
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudColdValue12.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (this._numericUpDownColdPercentageValue12 != value)
                {
                    this._numericUpDownColdPercentageValue12 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudColdValue12.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for a specific CCT Curve, in case of remote control
        /// This will take care of cc invokes
        /// </summary>
        public int CctValueNumeric13
        {
            get
            {
                this.EnsureNotDisposed();
                return (int)this.nudCctCurveValue13.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                // Same skip-if-unchanged rule as CctValueNumeric11, compared against the field,
                // not the input.
                if (this._numericUpDownCctCurveValue13 != value)
                {
                    this._numericUpDownCctCurveValue13 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudCctCurveValue13.Value = value;
                        },
                        this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the control to set a value for warm light percentage, in case of remote control.
        /// This will take care of cc invokes
        /// </summary>
        public byte WarmPercentageNumeric13
        {
            get
            {
                this.EnsureNotDisposed();
                return (byte)this.nudWarmValue13.Value;
            }

            set
            {
                this.EnsureNotDisposed();
                if (this._numericUpDownWarmPercentageValue13 != value)
                {
                    this._numericUpDownWarmPercentageValue13 = value;
                    Threading.ExecuteAction(
                        delegate
                        {
                            this.nudWarmValue13.Value = value;
                        },
                        this);
                }
            }
        }
    }
}
