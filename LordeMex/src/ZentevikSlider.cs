/*
 * A composite WinForms control that pairs a track bar with a text box and a unit label, and keeps
 * a numeric position and a typed number in step. The position is held in _value. The text shows
 * either _value times the multiply factor, or, when the step size is adjustable, _value itself
 * snapped to factor-sized steps counted from the minimum. Edits flow both ways: scrolling writes
 * the text, and text changes are parsed back by UpdateValue, clipped to the inner range and pushed
 * to the track bar. Range setters keep the minimum no greater than the maximum, reset the inner
 * range to the full range and clip the value, raising ValueChangedEvent when the value moves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Utility;
using System.Runtime.CompilerServices;

namespace LordeMex
{
    /// <summary>
    /// Every public accessor calls ThrowIfDisposed first, and child-control updates go through
    /// Threading.ExecuteAction with this control. SliderValueCorrectedChangedEvent is raised only
    /// from SetRoundedValue, so it fires only in adjustable-step mode.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikSlider : UserControl, IWidgetStatus
    {
        public event EventHandler ValueChangedEvent;

        public event EventHandler SliderValueCorrectedChangedEvent;

        /// <summary>
        /// Fixed at construction. When true, the multiply factor is the step width and the text
        /// shows the snapped value; when false, the text shows value times factor, and typed
        /// numbers are divided by the factor and rounded.
        /// </summary>
        private readonly bool _adjustableStepSize;
        private int _minValue;
        /// <summary>
        /// Typed values are clipped to this inner sub-range rather than to _minValue.._maxValue; it
        /// is kept inside the full range and reset to it whenever Minimum or Maximum changes.
        /// </summary>
        private int _innerRangeMin;
        /// <summary>
        /// Double, so a snapped or typed fractional value survives; the public Value and the track
        /// bar receive it rounded to an int.
        /// </summary>
        private double _value;
        /// <summary>
        /// Shared by both factor properties; MultiplyFactor reads it back rounded, so a decimal
        /// factor of 2.5 reads as 2 under Math.Round's default round-half-to-even.
        /// </summary>
        private double _multiplyFactor = 1;
        /// <summary>
        /// Set only by MultiplyFactorDecimal and never cleared; it lets txtValue_KeyPress accept
        /// ',' as a decimal separator.
        /// </summary>
        private bool _hasDecimalMultiplyFactor;
        private int _maxValue = 100;
        private int _innerRangeMax = 100;
        private BorderStatus _borderStatus = BorderStatus.NORMAL;
        private string _unit = "%";

        private ZentevikTrackBar trackBar;
        private ZentevikTextBox txtValue;
        private ZentevikLabel lblUnit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        public ZentevikSlider(bool adjustableStepSize)
        {
            _adjustableStepSize = adjustableStepSize;

            InitializeComponent();
        }

        public ZentevikSlider()
            : this(false)
        {

        }

        /// <summary>
        /// Used Value = value * multiplyFactor
        /// </summary>
        [DefaultValue(typeof(int), "1")]
        public int MultiplyFactor
        {
            get 
            {
                ThrowIfDisposed();

                return (int)Math.Round(_multiplyFactor);
            }
            set
            {
                ThrowIfDisposed();

                if (value == 0)
                {
                    throw new ArgumentException("Value cannot be less than 0.");
                }
                _multiplyFactor = value;
                // In adjustable-step mode the text is not rewritten; the new step width applies at
                // the next snap.
                if (_adjustableStepSize == false)
                {
                    Threading.ExecuteAction(() =>
                        {
                            txtValue.Text = ((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture));
                        }, this);
                }
            }
        }

        /// <summary>
        /// Used Value = value * multiplyFactor
        /// </summary>
        [DefaultValue(typeof(double), "1")]
        public double MultiplyFactorDecimal
        {
            get
            {
                ThrowIfDisposed();

                return _multiplyFactor;
            }
            set
            {
                ThrowIfDisposed();

                if (value <= 0)
                {
                    throw new ArgumentException("Value cannot be less than 0.");
                }
                _multiplyFactor = value;
                // From here on, ',' is accepted as input in the text box.
                _hasDecimalMultiplyFactor = true;
                if (_adjustableStepSize == false)
                {
                    Threading.ExecuteAction(() =>
                        {
                            txtValue.Text = ((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture));
                        }, this);
                }
            }
        }
        
        [DefaultValue(typeof(int), "100")]
        public int Maximum
        {
            get
            {
                ThrowIfDisposed();

                return _maxValue;
            }
            set
            {
                ThrowIfDisposed();

                if (_maxValue != value)
                {
                    int limitedValue;

                    // Lowering the maximum below the minimum drags the minimum down with it, so
                    // the range is never inverted. UpdateInnerRange then widens the inner range to
                    // the full range, discarding any narrower inner range.
                    _maxValue = value;
                    _minValue = Math.Min(_minValue, _maxValue);
                    UpdateInnerRange();
                    // Only the rounded value is compared. Example: range 0..100, value 80, Maximum
                    // = 50 gives limitedValue 50, so the text and track bar are updated and
                    // ValueChangedEvent is raised.
                    limitedValue = Validation.Clip((int)Math.Round(_value), _minValue, _maxValue);
                    
                    Threading.ExecuteAction(() =>
                        {
                            trackBar.Maximum = _maxValue;
                        }, this);

                    Threading.ExecuteAction(() =>
                        {
                            trackBar.Minimum = _minValue;
                        }, this);

                    if (limitedValue != (int)Math.Round(_value))
                    {
                        _value = limitedValue;

                        if (_adjustableStepSize == false)
                        {
                            Threading.ExecuteAction(() =>
                            {
                                txtValue.Text = ((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture));
                            }, this);
                        }
                        else
                        {
                            Threading.ExecuteAction(() =>
                            {
                                txtValue.Text = ((_value).ToString(CultureInfo.InvariantCulture));
                            }, this);
                        }

                        Threading.ExecuteAction(() =>
                        {
                            trackBar.Value = (int)Math.Round(_value);
                        }, this);

                        InvokeValueChangedEvent();
                    }
                }
            }
        }

        [DefaultValue(typeof(int), "0")]
        public int Minimum
        {
            get
            {
                ThrowIfDisposed();
                
                return _minValue;
            }
            set
            {
                ThrowIfDisposed();
                
                if (_minValue != value)
                {
                    int limitedValue;
                    
                    // Raising the minimum above the maximum pushes the maximum up, mirroring the
                    // Maximum setter.
                    _minValue = value;
                    _maxValue = Math.Max(_maxValue, _minValue);
                    UpdateInnerRange();
                    limitedValue = Validation.Clip((int)Math.Round(_value), _minValue, _maxValue);

                    Threading.ExecuteAction(() => 
                        {
                            trackBar.Minimum = _minValue;
                        }, this);

                    Threading.ExecuteAction(() =>
                        {
                            trackBar.Maximum = _maxValue;
                        }, this);

                    if (limitedValue != (int)Math.Round(_value))
                    {
                        _value = limitedValue;

                        if (_adjustableStepSize == false)
                        {
                            Threading.ExecuteAction(() =>
                            {
                                txtValue.Text = ((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture));
                            }, this);
                        }
                        else
                        {
                            Threading.ExecuteAction(() =>
                            {
                                txtValue.Text = ((_value).ToString(CultureInfo.InvariantCulture));
                            }, this);
                        }

                        Threading.ExecuteAction(() => 
                            {
                                trackBar.Value = (int)Math.Round(_value);
                            }, this);

                        InvokeValueChangedEvent();
                    }
                }
            }
        }

        [DefaultValue(typeof(int), "0")]
        public int InnerMinValue
        {
            get
            {
                ThrowIfDisposed();

                return _innerRangeMin;
            }
            set
            {
                ThrowIfDisposed();

                if (_innerRangeMin != value)
                {
                    // The request is clamped into the full range, and the inner maximum is pushed
                    // up if needed. Example: range 0..100, inner 20..40, value 150 gives an inner
                    // minimum of 100 and an inner maximum of 100.
                    int fixedMin = Math.Max(value, _minValue);
                    fixedMin = Math.Min(fixedMin, _maxValue);
                    _innerRangeMin = fixedMin;
                    _innerRangeMax = Math.Max(_innerRangeMin, _innerRangeMax);
                    
                    Threading.ExecuteAction(() => trackBar.InnerMinValue = _innerRangeMin, this);
                    Threading.ExecuteAction(() => trackBar.InnerMaxValue = _innerRangeMax, this);
                }
            }
        }

        [DefaultValue(typeof(int), "100")]
        public int InnerMaxValue
        {
            get
            {
                ThrowIfDisposed();

                return _innerRangeMax;
            }
            set
            {
                ThrowIfDisposed();

                if (_innerRangeMax != value)
                {
                    // Clamped into the full range, and the inner minimum is pulled down if needed.
                    // Example: range 0..100, inner 20..80, value -5 gives 0..0.
                    int fixedMax = Math.Min(value, _maxValue);
                    fixedMax = Math.Max(fixedMax, _minValue);
                    _innerRangeMax = fixedMax;
                    _innerRangeMin = Math.Min(_innerRangeMin, _innerRangeMax);

                    Threading.ExecuteAction(() => trackBar.InnerMinValue = _innerRangeMin, this);
                    Threading.ExecuteAction(() => trackBar.InnerMaxValue = _innerRangeMax, this);
                }
            }
        }

        [DefaultValue(typeof(int), "0")]
        public int Value
        {
            get
            {
                ThrowIfDisposed();

                return (int)Math.Round(_value);
            }
            set
            {
                ThrowIfDisposed();

                bool tmpInFocus;
                int limitedValue;

                // The raw value is stored first; only the track bar receives the clipped copy.
                _value = value;

                limitedValue = Validation.Clip((int)Math.Round(_value), _minValue, _maxValue);

                Threading.ExecuteAction(() =>
                {
                    trackBar.Value = limitedValue;
                }, this);

                // While the user is typing in the box, the text is left alone so their input is
                // not overwritten; only ValueChangedEvent is raised.
                tmpInFocus = txtValue.Focused;

                if (tmpInFocus == false)
                {
                    if (_adjustableStepSize == true)
                    {
                        // Snapping first makes the text show the grid value rather than the
                        // requested one.
                        SetRoundedValue();

                        Threading.ExecuteAction(() =>
                        {
                            setTextBoxText((_value).ToString(CultureInfo.InvariantCulture));
                        }, this);
                    }
                    else
                    {
                        Threading.ExecuteAction(() =>
                        {
                            setTextBoxText((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture));
                        }, this);
                    }
                }
                else
                {
                    InvokeValueChangedEvent();
                }
            }
        }

        public string Unit
        {
            get
            {
                ThrowIfDisposed();

                return _unit;
            }
            set
            {
                ThrowIfDisposed();
                
                if (value != _unit)
                {
                    _unit = value;

                    Threading.ExecuteAction(() =>
                    {
                        lblUnit.Text = _unit;
                    }, this);
                }
            }
        }
        /// <summary>
        /// Both colour overrides ignore the assigned colour and use the colour scheme, so the White
        /// assigned in InitializeComponent does not take effect.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                ThrowIfDisposed();

                return ColorScheme.GeneralColors.BackgroundColor1;
            }
            set
            {
                ThrowIfDisposed();

                base.BackColor = ColorScheme.GeneralColors.BackgroundColor1;
            }
        }
        public override Color ForeColor
        {
            get
            {
                ThrowIfDisposed();

                return ColorScheme.GeneralColors.TextColor;
            }
            set
            {
                ThrowIfDisposed();

                base.ForeColor = ColorScheme.GeneralColors.TextColor;
            }
        }

        public BorderStatus WidgetStatus 
        {
            get
            {
                ThrowIfDisposed();

                return _borderStatus;
            }
            set
            {
                ThrowIfDisposed();

                if (_borderStatus != value)
                {
                    _borderStatus = value;
                    // Invalidate so that OnPaint redraws the border in its new state.
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Raises ValueChangedEvent even though nothing has changed.
        /// </summary>
        public void ForceSliderChangedEvent()
        {
            ThrowIfDisposed();

            InvokeValueChangedEvent();
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is drawn after base painting so that it sits on top of the background.
            WidgetBorderPainter.PaintBorder(e.Graphics, this.DisplayRectangle, _borderStatus);
        }
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Repainting after layout keeps the border matched to the new DisplayRectangle.
            this.Invalidate();
        }
        /// <summary>
        /// Snaps _value to the nearest multiple of the factor above _minValue. Example: min 0, max
        /// 100, factor 15, value 92 gives factor round(6.13) = 6 and tmp 90; 100 - 92 = 8 is not
        /// &lt;= 2, so the result is 90.
        /// </summary>
        private void SetRoundedValue()
        {
            double tmp;
            int factor;

            factor = (int)Math.Round((_value - _minValue) / _multiplyFactor);

            tmp = Math.Round((factor * _multiplyFactor) + _minValue);

            // The value goes to the maximum when it is no farther from the maximum than it sits
            // above the grid point. Example: value 97 gives tmp 90, and 3 <= 7 yields 100, so the
            // top of the range stays reachable when it is not on the grid.
            if (_maxValue - _value <= _value - tmp)
            {
                _value = _maxValue;

            }
            else
            {
                _value = tmp;
            }

            // Raised on every call, even when the snapped value equals the old one.
            InvokeSliderValueChangedEvent();
        }

        private void UpdateInnerRange()
        {
            // Both assignments go through the property setters, which clamp each bound and push
            // the track bar's inner range.
            InnerMaxValue = _maxValue;
            InnerMinValue = _minValue;
        }

        private void InvokeValueChangedEvent()
        {
            // The local copy avoids a null call if the last handler unsubscribes between the check
            // and the invocation.
            EventHandler eventHandler = ValueChangedEvent;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        private void InvokeSliderValueChangedEvent()
        {
            EventHandler eventHandler = SliderValueCorrectedChangedEvent;
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        private void trackBar_ScrollEvent(object sender, EventArgs e)
        {
            // The track bar works in ints, so the rounded value is compared; a scroll that lands
            // on the same position raises nothing.
            int oldValue = (int)Math.Round(_value);
            int newValue = trackBar.Value;

            if (oldValue != newValue)
            {

                _value = trackBar.Value;

                if (_adjustableStepSize == false)
                {
                    // When this changes the text, txtValue_TextChanged runs and re-derives _value
                    // from the text, clipped to the inner range.
                    Threading.ExecuteAction(() => 
                        {
                            txtValue.Text = ((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture));
                        }, this);
                }
                else
                {
                    SetRoundedValue();

                    Threading.ExecuteAction(() =>
                        {
                            txtValue.Text = ((_value).ToString(CultureInfo.InvariantCulture));
                        }, this);
                }

                InvokeValueChangedEvent();
            }
        }

        private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the track bar; txtValue losing focus normally raises
            // txtValue_Validating, which commits the typed number.
            if (e.KeyChar == (char)13)
            {
                this.trackBar.Focus();
            }

            // Keys other than digits, '.', '-' and, with a decimal factor, ',' are swallowed.
            // Control keys such as backspace are let through.
            e.Handled = !(char.IsControl(e.KeyChar) ||
                char.IsDigit(e.KeyChar) || 
                e.KeyChar == '.' || 
                e.KeyChar == '-' ||
                (_hasDecimalMultiplyFactor && e.KeyChar == ',')
                );
        }

        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            // This runs on every text change, so partial input such as "-" or an empty box fails
            // to parse and sets _value to _minValue until the number is complete.
            UpdateValue();
            Threading.ExecuteAction(() =>
                {
                    // The cast truncates toward zero instead of rounding: 7.9 gives 7.
                    trackBar.Value = (int)_value;
                }, this);
        }

        private void txtValue_Validating(object sender, CancelEventArgs e)
        {
            // On commit the text is rewritten in invariant form. Example: with factor 2.5 in
            // fixed-step mode, "7.4" parses to round(2.96) = 3 steps and is shown as "7.5".
            UpdateValue();

            if (_adjustableStepSize == false)
            {
                txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                txtValue.Text = _value.ToString(CultureInfo.InvariantCulture);
            }
            
            trackBar.Value = (int)Math.Round(_value);

            InvokeValueChangedEvent();
        }

        private void UpdateValue()
        {
            double number;
            bool success;
            
            // Parsing uses the invariant culture; a ',' is read as the decimal point like '.'.
            success = double.TryParse(txtValue.Text.Replace(',', '.'), 
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, 
                CultureInfo.InvariantCulture, 
                out number);

            if (success == true)
            {
                double newValue;

                if (_adjustableStepSize == true)
                {
                    newValue = number;
                }
                else
                {
                    // In fixed-step mode the typed number is turned back into whole steps.
                    // Example: factor 10 and text "47" give round(4.7) = 5.
                    newValue = Math.Round(number / _multiplyFactor);
                }

                // The clip uses the inner range, not the full Minimum..Maximum range.
                newValue = Validation.Clip(newValue, _innerRangeMin, _innerRangeMax);
                _value = newValue;
            }
            else
            {
                // A failed parse sets the minimum directly, without applying the inner-range clip.
                _value = _minValue; // Set default value
            }
        }

        #region Visual Component Helping Methods

        /// <summary>
        /// Builds a three-column table: the track bar takes the stretching column, the text box
        /// gets 50 px and the unit label 25 px. The text box handlers are attached after its "000"
        /// text is set, so construction does not run UpdateValue.
        /// </summary>
        private void InitializeComponent()
        {
            txtValue = new ZentevikTextBox();
            lblUnit = new ZentevikLabel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            trackBar = new ZentevikTrackBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.txtValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.txtValue.Location = new System.Drawing.Point(3, 13);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(112, 21);
            this.txtValue.TabIndex = 1;
            this.txtValue.Text = "000";
            this.txtValue.WidgetStatus = LordeMex.BorderStatus.NORMAL;
            this.txtValue.Font = new System.Drawing.Font("Arial", 12F);
            this.txtValue.Validating += new System.ComponentModel.CancelEventHandler(this.txtValue_Validating);
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            this.txtValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValue_KeyPress);
            // 
            // lblUnit
            // 
            this.lblUnit.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this.lblUnit.AutoSize = true;
            this.lblUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblUnit.Location = new System.Drawing.Point(118, 17);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(25, 13);
            this.lblUnit.TabIndex = 2;
            this.lblUnit.Text = "%";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblUnit.Font = new System.Drawing.Font("Arial", 12F);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Controls.Add(this.lblUnit, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.trackBar, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(124, 23);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // trackBar
            // 
            this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.trackBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.trackBar.InnerMaxValue = 100;
            this.trackBar.Location = new System.Drawing.Point(3, 3);
            this.trackBar.Maximum = 100;
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(128, 83);
            this.trackBar.TabIndex = 0;
            this.trackBar.ScrollEvent += new System.EventHandler(this.trackBar_ScrollEvent);
            // 
            // ZentevikSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZentevikSlider";
            this.Size = new System.Drawing.Size(124, 23);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Setting Text may run txtValue_TextChanged first, so listeners of ValueChangedEvent see
        /// _value as re-parsed from the new text.
        /// </summary>
        private void setTextBoxText(string value)
        {
            txtValue.Text = value;

            InvokeValueChangedEvent();
        }

        #endregion
    }
}
