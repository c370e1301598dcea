/*
 * Provides a WinForms slider control that keeps a track bar, a numeric text box and a unit label
 * in step around one stored value, _value, held in track-bar units. In the default mode the box
 * shows that value multiplied by the factor. With adjustable step size the box shows the value
 * raw, and CorrectStep snaps it to factor-sized steps counted from the minimum. Values arrive from
 * the range and Value setters, from scrolling, and from typing, which is parsed and clipped to the
 * inner range. Most of these paths then rewrite the box, move the bar and raise ValueChangedEvent,
 * and each paint draws a border that reflects WidgetStatus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Languages;

namespace LordeMex
{
    //####################################ZentevikDali102Slider####################################
    /// <summary>
    /// Slider for the Zentevik DALI 102 test
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikDali102Slider : UserControl, IWidgetStatus
    {
        #region Properties
        /// <summary>
        /// Raised through ValueChanged after a scroll, a text commit, range clipping, a Value set
        /// or ForceSliderChangedEvent; live typing handled by txtValue_TextChanged does not raise
        /// it.
        /// </summary>
        public event EventHandler ValueChangedEvent;

        /// <summary>
        /// Raised after every CorrectStep, even when snapping left the value where it was.
        /// </summary>
        public event EventHandler SliderValueCorrectedChangedEvent;

        /// <summary>
        /// Fixed at construction; true gives raw text with step snapping, false gives text scaled
        /// by the factor.
        /// </summary>
        private readonly bool _adjustableStepSize;

        /// <summary>
        /// Outer range of the bar; the inner range lies within it and is the range that typed input
        /// is clipped to.
        /// </summary>
        private int _maxValue = 100, _minValue, _innerRangeMax = 100;
        private int _innerRangeMin;
        /// <summary>
        /// A double because adjustable mode can keep a typed fraction; the public Value rounds it.
        /// </summary>
        private double _value;
        /// <summary>
        /// Once any decimal factor has been set, the box accepts '.' from then on; nothing resets
        /// this flag.
        /// </summary>
        private bool _hasDecimalMultiplyFactor;
        private string _unit = Properties.Resources.Slider_Default_Unit;
        private double _multiplyFactor = 1;
        private BorderStatus _borderStatus = BorderStatus.Normal;

        private ZentevikTrackBar trackBar;
        private ZentevikTextBox txtValue;
        private ZentevikLabel lblUnit;
        private TableLayoutPanel tableLayoutPanel1;

        public ZentevikDali102Slider(bool adjustableStepSize)
        {
            _adjustableStepSize = adjustableStepSize;
            InitializeComponent();
        }

        /// <summary>
        /// The parameterless form uses the scaled-text mode.
        /// </summary>
        public ZentevikDali102Slider() : this(false) { }

        [DefaultValue(typeof(int), "1")]
        public int MultiplyFactor
        {
            get
            {
                ThrowIfDisposed();
                // Rounds the stored factor, so a decimal factor of 2.5 reads back as 2 under
                // Math.Round's default to-even rule.
                return (int)Math.Round(_multiplyFactor);
            }
            set
            {
                ThrowIfDisposed();
                // Only zero is rejected here, and the decimal flag is left unchanged; in
                // adjustable mode the box is not rewritten because it shows raw values.
                if (value == 0)
                {
                    throw new ArgumentException(Properties.Resources.Slider_MultiplyFactor_ArgEx);
                }
                _multiplyFactor = value;
                if (_adjustableStepSize) return;
                Utility.Threading.ExecuteAction(() => txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture), this);
            }
        }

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
                    throw new ArgumentException(Properties.Resources.Slider_MultiplyFactor_ArgEx);
                }
                _hasDecimalMultiplyFactor = true;
                _multiplyFactor = value;
                if (!_adjustableStepSize)
                {
                    Utility.Threading.ExecuteAction(() => txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture), this);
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
                    _maxValue = value;
                    // Keeps the minimum no greater than the maximum, e.g. minimum 50 with Maximum
                    // set to 30 leaves both at 30.
                    _minValue = Math.Min(_minValue, _maxValue);
                    // Any change to the outer range resets the inner range to span all of it.
                    SetInnerRange();
                    int limitedValue = Utility.Validation.Clip((int)Math.Round(_value), _minValue, _maxValue);
                    Utility.Threading.ExecuteAction(() => trackBar.Maximum = _maxValue, this);
                    Utility.Threading.ExecuteAction(() => trackBar.Minimum = _minValue, this);
                    // Only when the rounded value now falls outside the range is it replaced and
                    // the event raised, e.g. 80 with a new maximum of 50 becomes 50, shown as
                    // "500" with factor 10 in scaled mode.
                    if (limitedValue != (int)Math.Round(_value))
                    {
                        _value = limitedValue;
                        if (_adjustableStepSize)
                        {
                            Utility.Threading.ExecuteAction(() => txtValue.Text = _value.ToString(CultureInfo.InvariantCulture), this);
                        }
                        else
                        {
                            Utility.Threading.ExecuteAction(() => txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture), this);
                        }
                        Utility.Threading.ExecuteAction(() => trackBar.Value = (int)Math.Round(_value), this);
                        ValueChanged();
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
                    _minValue = value;
                    // Mirror of Maximum: raising the minimum past the maximum drags the maximum up
                    // with it.
                    _maxValue = Math.Max(_maxValue, _minValue);
                    SetInnerRange();
                    int limitedValue = Utility.Validation.Clip((int)Math.Round(_value), _minValue, _maxValue);
                    Utility.Threading.ExecuteAction(() => trackBar.Minimum = _minValue, this);
                    Utility.Threading.ExecuteAction(() => trackBar.Maximum = _maxValue, this);
                    if (limitedValue != (int)Math.Round(_value))
                    {
                        _value = limitedValue;
                        if (_adjustableStepSize)
                        {
                            Utility.Threading.ExecuteAction(() => txtValue.Text = _value.ToString(CultureInfo.InvariantCulture), this);
                        }
                        else
                        {
                            Utility.Threading.ExecuteAction(() => txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture), this);
                        }
                        Utility.Threading.ExecuteAction(() => trackBar.Value = (int)Math.Round(_value), this);
                        ValueChanged();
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
                    // Clamps the request into the outer range and pushes the inner maximum up if
                    // needed, e.g. range 0–100 with inner maximum 40 and a request of 60 leaves
                    // both inner bounds at 60; the guard above compares the unclamped request.
                    int temp = Math.Max(value, _minValue);
                    temp = Math.Min(temp, _maxValue);
                    _innerRangeMin = temp;
                    _innerRangeMax = Math.Max(_innerRangeMin, _innerRangeMax);
                    Utility.Threading.ExecuteAction(() => trackBar.InnerMinValue = _innerRangeMin, this);
                    Utility.Threading.ExecuteAction(() => trackBar.InnerMaxValue = _innerRangeMax, this);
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
                    // Mirror of InnerMinValue, e.g. a request of 150 with maximum 100 stores 100
                    // and pulls the inner minimum down to it if it was higher.
                    int temp = Math.Min(value, _maxValue);
                    temp = Math.Max(temp, _minValue);
                    _innerRangeMax = temp;
                    _innerRangeMin = Math.Min(_innerRangeMin, _innerRangeMax);
                    Utility.Threading.ExecuteAction(() => trackBar.InnerMinValue = _innerRangeMin, this);
                    Utility.Threading.ExecuteAction(() => trackBar.InnerMaxValue = _innerRangeMax, this);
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
                // _value is stored before clipping, and only the bar receives the clipped copy
                // here; the value is clipped again only when the text box reparses it.
                _value = value;
                int limitedValue = Utility.Validation.Clip((int)Math.Round(_value), _minValue, _maxValue);
                Utility.Threading.ExecuteAction(() => trackBar.Value = limitedValue, this);
                // While the box has focus its text is not rewritten, so text being typed stays in
                // place, but listeners still hear of the change.
                if (txtValue.Focused)
                {
                    ValueChanged();
                    return;
                }
                if (_adjustableStepSize)
                {
                    // Snapping comes before the text update so the box shows the stepped value;
                    // UpdateValueText then raises ValueChangedEvent.
                    CorrectStep();
                    Utility.Threading.ExecuteAction(() => UpdateValueText(_value.ToString(CultureInfo.InvariantCulture)), this);
                }
                else
                {
                    Utility.Threading.ExecuteAction(() => UpdateValueText((_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture)), this);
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
                    Utility.Threading.ExecuteAction(() => lblUnit.Text = _unit, this);
                }
            }
        }

        /// <summary>
        /// The setter ignores the value it is given and always applies the color-scheme background;
        /// ForeColor below does the same for text.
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
                    // Repainting makes OnPaint redraw the border in the new status.
                    Invalidate();
                }
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Raises ValueChangedEvent without changing any value.
        /// </summary>
        public void ForceSliderChangedEvent()
        {
            ThrowIfDisposed();
            ValueChanged();
        }

        /// <summary>
        /// Method to paint the control
        /// </summary>
        /// <param name="e">Graphics variable</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is drawn after base painting, so it sits on top of the background.
            WidgetBorderPainter.PaintBorder(e.Graphics, DisplayRectangle, _borderStatus);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Invalidating after layout lets the border follow the new DisplayRectangle size.
            Invalidate();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Wired to the bar's ScrollEvent; it compares the bar with the rounded stored value and
        /// does nothing when they already match, so no duplicate event is raised.
        /// </summary>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            int oldValue = (int)Math.Round(_value);
            int newValue = trackBar.Value;
            if (oldValue == newValue) return;
            _value = newValue;
            if (_adjustableStepSize)
            {
                CorrectStep();
                Utility.Threading.ExecuteAction(() => txtValue.Text = _value.ToString(CultureInfo.InvariantCulture), this);
            }
            else
            {
                Utility.Threading.ExecuteAction(() => txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture), this);
            }
            ValueChanged();
        }

        private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the bar, which lets the box's Validating handler run and commit
            // the typed text.
            if (e.KeyChar == (char)Keys.Enter) trackBar.Focus();
            // Suppresses every key except digits, '-', Backspace and '.' (the last only after a
            // decimal factor is set); Enter is marked handled as well.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != '-' && e.KeyChar != (char)Keys.Back && !(_hasDecimalMultiplyFactor && e.KeyChar == '.');
        }

        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            // Reparses on every keystroke so the bar follows typing; committing and raising the
            // event are left to txtValue_Validating.
            EvaluateValue();
            // The cast truncates toward zero, so an evaluated 2.7 moves the bar to 2.
            Utility.Threading.ExecuteAction(() => trackBar.Value = (int)_value, this);
        }

        private void txtValue_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Commits the typed value, e.g. in scaled mode with factor 10, "47" gives 4.7, rounds
            // to 5, and the box is rewritten to "50" with the bar at 5.
            EvaluateValue();
            if (_adjustableStepSize)
            {
                txtValue.Text = _value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                txtValue.Text = (_value * _multiplyFactor).ToString(CultureInfo.InvariantCulture);
            }
            trackBar.Value = (int)Math.Round(_value);
            ValueChanged();
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Every public member calls this first, so use after disposal fails with the type's name.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Shows the given level in the value box beside the bar, without raising ValueChangedEvent.
        /// </summary>
        public void SetTextToBarSlider(int value)
        {
            ThrowIfDisposed();
            // Setting the text can trigger txtValue_TextChanged, which reparses it in display
            // units and moves the bar, e.g. 30 with factor 10 in scaled mode sets _value to 3.
            txtValue.Text = value.ToString(CultureInfo.InvariantCulture);
        }

        private void UpdateValueText(string text)
        {
            // Used by the Value setter so the text update and the event happen together on the
            // same call.
            txtValue.Text = text;
            ValueChanged();
        }

        private void EvaluateValue()
        {
            // Parses with the invariant culture, allowing only a sign and a decimal point, so text
            // such as "1,000" or " 5" fails.
            bool valueParsed = double.TryParse(txtValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double inputValue);
            if (valueParsed)
            {
                // Scaled mode divides by the factor and rounds to a whole unit, e.g. 25 with
                // factor 10 gives 2.5, which rounds to 2 under the to-even rule.
                double tempValue = _adjustableStepSize ? inputValue : Math.Round(inputValue / _multiplyFactor);
                // Typed values are clipped to the inner range, not the outer one.
                tempValue = Utility.Validation.Clip(tempValue, _innerRangeMin, _innerRangeMax);
                _value = tempValue;
            }
            else
            {
                // Unparseable text such as "" or "-" falls back to the outer minimum, not the
                // inner one.
                _value = _minValue;
            }
        }

        private void CorrectStep()
        {
            // Rounds the offset from the minimum to the nearest whole number of steps, e.g.
            // minimum 0, factor 30 and value 70 give 2 steps, so 60, while 95 gives 3 steps, so
            // 90.
            double correctedValue = Math.Round((Math.Round((_value - _minValue) / _multiplyFactor) * _multiplyFactor) + _minValue);
            // Jumps to the maximum when it is no farther away than the amount rounded off, e.g. 95
            // with maximum 100 is 5 away and 5 above 90, so it becomes 100; 70 is 30 away and only
            // 10 above 60, so it stays at 60.
            if (_maxValue - _value <= _value - correctedValue)
            {
                _value = _maxValue;
            }
            else
            {
                _value = correctedValue;
            }
            ValueCorrectedChanged();
        }

        private void SetInnerRange()
        {
            // Both setters clamp into the outer range and act only when their value differs,
            // leaving the inner range equal to the whole outer range.
            InnerMaxValue = _maxValue;
            InnerMinValue = _minValue;
        }

        private void ValueChanged()
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            EventHandler eh = ValueChangedEvent;
            if (eh == null) return;

            eh(this, new EventArgs());
        }

        private void ValueCorrectedChanged()
        {
            EventHandler eh = SliderValueCorrectedChangedEvent;
            if (eh == null) return;

            eh(this, new EventArgs());
        }

        /// <summary>
        /// Places the bar in a stretching column, the box in a 60-pixel column and the label in a
        /// 40-pixel column; the bar's ScrollEvent, not a value-change event, drives
        /// trackBar_ValueChanged, and the BackColor assignment passes through the override, so the
        /// scheme color applies.
        /// </summary>
        private void InitializeComponent()
        {
            txtValue = new ZentevikTextBox();
            lblUnit = new ZentevikLabel();
            tableLayoutPanel1 = new TableLayoutPanel();
            trackBar = new ZentevikTrackBar();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            txtValue.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtValue.BackColor = Color.FromArgb(64, 64, 64);
            txtValue.BorderStyle = BorderStyle.FixedSingle;
            txtValue.Font = new Font("Microsoft Sans Serif", 8.25F);
            txtValue.ForeColor = Color.FromArgb(224, 224, 224);
            txtValue.Location = new Point(203, 5);
            txtValue.Name = "txtValue";
            txtValue.Size = new Size(54, 20);
            txtValue.TabIndex = 1;
            txtValue.Text = "0";
            txtValue.WidgetStatus = BorderStatus.Normal;
            txtValue.TextChanged += txtValue_TextChanged;
            txtValue.KeyPress += txtValue_KeyPress;
            txtValue.Validating += txtValue_Validating;

            lblUnit.Anchor = AnchorStyles.Left;
            lblUnit.AutoSize = true;
            lblUnit.BackColor = Color.FromArgb(64, 64, 64);
            lblUnit.Font = new Font("Microsoft Sans Serif", 8.25F);
            lblUnit.ForeColor = Color.FromArgb(224, 224, 224);
            lblUnit.Location = new Point(263, 9);
            lblUnit.Name = "lblUnit";
            lblUnit.Size = new Size(26, 13);
            lblUnit.TabIndex = 2;
            lblUnit.Text = "Unit";
            lblUnit.TextAlign = ContentAlignment.MiddleLeft;
            lblUnit.UseMnemonic = false;

            tableLayoutPanel1.BackColor = Color.Transparent;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.Controls.Add(trackBar, 0, 0);
            tableLayoutPanel1.Controls.Add(lblUnit, 2, 0);
            tableLayoutPanel1.Controls.Add(txtValue, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(300, 30);
            tableLayoutPanel1.TabIndex = 3;

            trackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            trackBar.BackColor = Color.FromArgb(64, 64, 64);
            trackBar.ForeColor = Color.FromArgb(0, 0, 0);
            trackBar.InnerMaxValue = 100;
            trackBar.Location = new Point(3, 3);
            trackBar.Maximum = 100;
            trackBar.Name = "trackBar";
            trackBar.Size = new Size(194, 24);
            trackBar.TabIndex = 0;
            trackBar.ScrollEvent += trackBar_ValueChanged;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikDali102Slider";
            Size = new Size(300, 30);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
