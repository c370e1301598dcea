using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using LordeMex;

namespace LordeMex
{
    /// <summary>
    /// Lightweight customizable track bar styles
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikTrackBar : UserControl
    {
        private const float XSPACING = 5;
        private const float RADIUS = 5;

        private readonly Color _trackerColor;

        private int _value;
        /// <summary>
        /// Velue of the minimum
        /// </summary>
        private int _minimum;
        /// <summary>
        /// Velue of the maximum
        /// </summary>
        private int _maximum;
        /// <summary>
        /// Adjusted inner minimum value 
        /// </summary>
        private int _innerMin;
        /// <summary>
        /// Adjusted inner maximum value 
        /// </summary>
        private int _innerMax;
        /// <summary>
        /// Increment of values
        /// </summary>
        private int _tickValue;
        /// <summary>
        /// value is jumped when direction key is pressed
        /// </summary>
        private int _smallChange;

        /// <summary>
        /// Drawing path for the tracker
        /// </summary>
        private GraphicsPath _trackerPath;
        /// <summary>
        /// Drawing path for the trackbar
        /// </summary>
        private GraphicsPath _barPath;

        /// <summary>
        /// Drawing path for inner portion the trackbar path
        /// </summary>
        private GraphicsPath _innerBarPath;
        /// <summary>
        /// Checks if mouse has been pressed on the tracker 
        /// </summary>
        private bool _mouseDown;

        /// <summary>
        /// Height of the track bar
        /// </summary>
        private const int BAR_HEIGHT = 10;

        /// <summary>
        /// Event fired when the track bar scroll position is Set to the final
        /// value
        /// </summary>
        public event EventHandler ValueChangedEvent;
        /// <summary>
        /// Event fired when the track bar scroll position is updated realtime
        /// </summary>
        public event EventHandler ScrollEvent;

        /// <summary>
        ///Max value of the track bar
        /// </summary>
        [DefaultValue(typeof(int), "10")]
        public int Maximum
        {
            get
            {
                CheckObjectDisposedException();
                return _maximum;
            }
            set
            {
                CheckObjectDisposedException();
                if(_maximum != value)
                {
                    // InnerMaxValue is set before the paths are rebuilt, because ResetBarPath
                    // reads the inner bounds. Setting it also pulls InnerMinValue down if that is
                    // now above the new maximum.
                    _maximum = value;
                    InnerMaxValue = _maximum;
                    _value = Math.Min(_value, _maximum);
                    UpdateTrackerPath();
                    ResetBarPath();
                    Invalidate();
                }
            }
        }

        /// <summary>
        ///Minimum value of the track bar
        /// </summary>
        [DefaultValue(typeof(int), "0")]
        public int Minimum
        {
            get
            {
                CheckObjectDisposedException();
                return _minimum;
            }
            set
            {
                CheckObjectDisposedException();
                if(_minimum != value)
                {
                    // InnerMinValue is set before the paths are rebuilt, because ResetBarPath
                    // reads the inner bounds. Setting it also pushes InnerMaxValue up if that is
                    // now below the new minimum.
                    _minimum = value;
                    InnerMinValue = _minimum;
                    _value = Math.Max(_value, _minimum);
                    UpdateTrackerPath();
                    ResetBarPath();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// adjusted inner minimum value 
        /// </summary>
        [DefaultValue(typeof(int), "0")]
        public int InnerMinValue
        {
            get
            {
                CheckObjectDisposedException();
                return _innerMin;
            }
            set
            {
                CheckObjectDisposedException();
                if(_innerMin != value)
                {
                    _innerMin = value;
                    // This keeps _innerMin <= _innerMax, so a caller setting only the minimum
                    // cannot leave an inverted inner range.
                    _innerMax = Math.Max(_innerMin, _innerMax);
                    ResetBarPath();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// adjusted inner maximum value  
        /// </summary>
        [DefaultValue(typeof(int), "10")]
        public int InnerMaxValue
        {
            get
            {
                CheckObjectDisposedException();
                return _innerMax;
            }
            set
            {
                CheckObjectDisposedException();
                if(_innerMax != value)
                {
                    _innerMax = value;
                    // This keeps _innerMin <= _innerMax from this side as well.
                    _innerMin = Math.Min(_innerMin, _innerMax);
                    ResetBarPath();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Increment for values
        /// </summary>
        [DefaultValue(typeof(int), "1")]
        public int TickValue
        {
            get
            {
                CheckObjectDisposedException();
                return _tickValue;
            }
            set
            {
                CheckObjectDisposedException();
                _tickValue = value;
            }
        }
        /// <summary>
        /// value is jumped when direction key is pressed
        /// </summary>
        [DefaultValue(typeof(int), "1")]
        public int SmallChange
        {
            get
            {
                CheckObjectDisposedException();
                return _smallChange;
            }
            set
            {
                CheckObjectDisposedException();
                _smallChange = value;
            }
        }

        /// <summary>
        /// Value of the track bar
        /// </summary>
        [DefaultValue(typeof(int), "0")]
        public int Value
        {
            get
            {
                CheckObjectDisposedException();
                return _value;
            }
            set
            {
                CheckObjectDisposedException();
                var val = value;
                // check and snap to tickvalue
                val = Math.Max(value, _innerMin);
                val = Math.Min(val, _innerMax);
                if(_value != value)
                {
                    // TickValue must not be zero, because the modulo here would throw
                    // DivideByZeroException.
                    int r = (val % _tickValue == 0)? 0 : 1;
                        
                    if( r == 0)
                    {
                        _value = val;
                    }
                    else if(Math.Abs(_value - val) > _tickValue / 3)
                    {
                        _value = (val > _value) ? Math.Min(_value + _tickValue, _innerMax) : Math.Max(_value - _tickValue, _innerMin);
                    }
                    
                    UpdateTrackerPath();
                    Invalidate();
                    // ValueChangedEvent fires whenever the incoming value differs from the current
                    // one, even when snapping leaves _value as it was.
                    OnValueChanged(new EventArgs());
                }
            }
        }
        /// <summary>
        /// Background color
        /// </summary>
        public override Color BackColor
        {
            get
            {
                CheckObjectDisposedException();
                // The getter always returns the scheme color, so whatever is assigned through the
                // setter is never read back here.
                return ColorScheme.ZentevikTrackBarColors.BackColor;
            }
            set
            {
                CheckObjectDisposedException();
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ZentevikTrackBar()
        {
            // _maximum and _innerMax both start at 10 so that they match the DefaultValue
            // attributes above. _tickValue starts at 1 so that the Value setter's modulo has a
            // non-zero divisor.
            _trackerColor = ColorScheme.GeneralColors.BackgroundColor4;

            _maximum = 10;
            _innerMax = 10;
            _tickValue = 1;
            _smallChange = 1;
            // The paths are created before anything else runs, because every Update/Reset method
            // disposes the current path first and would fail on null.
            _trackerPath = new GraphicsPath();
            _barPath = new GraphicsPath();
            _innerBarPath = new GraphicsPath();
            InitializeComponent();
            ////Set foreColor, backColor
            ForeColor = ColorScheme.ZentevikTrackBarColors.ForeColor;
            BackColor = ColorScheme.ZentevikTrackBarColors.BackColor;
            
            ////Set styles
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

        }

        /// <summary>
        /// Resize event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Both bar paths and the tracker depend on Width and Height, so all three are rebuilt
            // on resize. Without this they would keep the old geometry.
            UpdateBarPath();
            ResetBarPath();
            UpdateTrackerPath();
            Invalidate();

        }
        /// <summary>
        /// Paint event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The bar is drawn first so that the tracker is painted on top of it.
            DrawBar(e.Graphics);
            DrawTracker(e.Graphics);
        }

        /// <summary>
        /// Draws the bar with the tbe inner selected 
        /// </summary>
        /// <param name="g"></param>
        private void DrawBar(Graphics g)
        {
            using(Pen outsidePen = new Pen(ColorScheme.GeneralColors.BackgroundColor4))

            using(Pen innerPen = (Enabled)? new Pen(ColorScheme.GeneralColors.BackgroundColor3): new Pen(ColorScheme.GeneralColors.BackgroundColor2))

            using(Brush brush = new SolidBrush(ColorScheme.GeneralColors.BackgroundColor2))

            using(Brush innerbrush = (Enabled)?new SolidBrush(ColorScheme.GeneralColors.BackgroundColor1): new SolidBrush(ColorScheme.GeneralColors.BackgroundColor2))
            {
                // Fill order matters: the outer bar, then the inner range over it, then the
                // outlines on top so that the fills do not hide them.
                g.FillPath(brush, _barPath);
                g.FillPath(innerbrush, _innerBarPath);
                g.DrawPath(innerPen, _innerBarPath);
                g.DrawPath(outsidePen, _barPath);
            }
        }

        /// <summary>
        /// Creates graphic path for the bar
        /// </summary>
        private void UpdateBarPath()
        {
            //Dispose of old bar path if any
            _barPath.Dispose();
            //Bar boundaries
            int y = (Height - BAR_HEIGHT) / 3;
            // The vertical offset is a third of the spare height, not half. For example, Height 40
            // gives y = (40 - 10) / 3 = 10. The tracker and inner path use the same y so that all
            // three line up.
            var x = Width - RADIUS*2;
            //Draw bar template
            _barPath = new GraphicsPath();
            _barPath.AddArc(XSPACING, y, RADIUS*2, RADIUS*2, 180, 90);
            _barPath.AddLine(RADIUS*2, y, XSPACING + x - RADIUS, y);
            _barPath.AddArc(XSPACING + x - RADIUS*2, y, RADIUS*2, RADIUS*2, 270, 90);
            _barPath.AddLine(XSPACING + x, y + RADIUS, XSPACING + x, y + BAR_HEIGHT - RADIUS);
            _barPath.AddArc(XSPACING + x - RADIUS*2, y + BAR_HEIGHT - RADIUS*2, RADIUS*2, RADIUS*2, 0, 90);
            _barPath.AddLine(XSPACING + x - RADIUS, y + BAR_HEIGHT, RADIUS*2, y + BAR_HEIGHT);
            _barPath.AddArc(XSPACING, y + BAR_HEIGHT - RADIUS*2, RADIUS*2, RADIUS*2, 90, 90);
            _barPath.AddLine(XSPACING, y + RADIUS, XSPACING, y + BAR_HEIGHT - RADIUS);
        }

        /// <summary>
        /// Re-creates graphic path for the inner selected portion of the bar
        /// </summary>
        private void ResetBarPath()
        {
            //Dispose of old bar path if any
            _innerBarPath.Dispose();
            // The inner path is recomputed from the inner bounds each time. It must be rebuilt
            // whenever InnerMinValue, InnerMaxValue, the outer range or the size changes.
            _innerBarPath = new GraphicsPath();
            //Bar boundaries 
            int y = (Height - BAR_HEIGHT) / 3;

            var n = ValueToCoord(_innerMin);
            var m = ValueToCoord(_innerMax);

            _innerBarPath.AddArc(n - XSPACING, y, RADIUS*2, RADIUS*2, 180, 90);
            _innerBarPath.AddLine(n, y, m, y);
            _innerBarPath.AddArc(m - XSPACING, y, RADIUS*2, RADIUS*2, 270, 90);
            _innerBarPath.AddLine(m + XSPACING, y + XSPACING, m + XSPACING, y + BAR_HEIGHT - XSPACING);
            _innerBarPath.AddArc(m - XSPACING, y + BAR_HEIGHT - RADIUS*2, RADIUS*2, RADIUS*2, 0, 90);
            _innerBarPath.AddLine(m, y + BAR_HEIGHT, n, y + BAR_HEIGHT);
            _innerBarPath.AddArc(n - XSPACING, y + BAR_HEIGHT - RADIUS*2, RADIUS*2, RADIUS*2, 90, 90);
            _innerBarPath.AddLine(n - XSPACING, y + BAR_HEIGHT - XSPACING, n - XSPACING, y + XSPACING);
        }
        /// <summary>
        /// Creates graphic path for the track selector
        /// </summary>
        private void UpdateTrackerPath()
        {
            //Dispose of old tracker path if any
            _trackerPath.Dispose();
            //Selector position variables
            int y = (Height - BAR_HEIGHT) / 3;
            var x = ValueToCoord(_value);

            _trackerPath = new GraphicsPath();
            // The tracker is a circle of diameter RADIUS * 2 centred on the value's coordinate,
            // because it is offset left by XSPACING, which equals RADIUS.
            _trackerPath.AddEllipse(x - XSPACING, y, RADIUS*2, RADIUS*2);

        }
        /// <summary>
        ///Converts an x coordinate to a track value
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private int CoordToValue(float x)
        {
            //Bar right most x coordinate
            var w = Width - RADIUS * 2;
            var r = w - RADIUS * 2;

            if (x < RADIUS * 2) return Minimum;
            if (x > (RADIUS * 2  + r)) return Maximum;
            // The scale factor comes from the outer Minimum/Maximum span. Coordinates left of the
            // bar start clamp to Minimum and those past its end clamp to Maximum.
            var valueRatio = (Maximum - Minimum) /(double)r;

            var val = (int)Math.Round(valueRatio * (x - RADIUS*2));
            return val + Minimum;
        }
        /// <summary>
        /// Converts a track value to a drawable x coordinate
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private float ValueToCoord(int value)
        {
            //Bar right most x coordinate
            var w = Width - RADIUS * 2;
            var r = w - RADIUS * 2;
            // Maps a value linearly onto the usable bar width. For example, with Width 110 we get
            // w = 100 and r = 90, so value 5 on a 0..10 range gives 0.5 * 90 + 10 = 55.
            var tmpRatio = (float) (value - Minimum) / (Maximum - Minimum);
            return tmpRatio * r + XSPACING + XSPACING;
        }

        /// <summary>
        /// Draw track selector on the graphics surface
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawTracker(Graphics graphics)
        {
            using(var brush = new SolidBrush(_trackerColor))
            {
                graphics.FillPath(brush, _trackerPath);
            }
        }

        /// <summary>
        /// Handele mouse down to set mouse capture
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if(DesignMode) return;
            // Taking focus here lets the arrow keys reach ProcessDialogKey after a click.
            Focus();
            // Check if the mouse has been pressed on the tracker only
            if(_trackerPath.GetBounds().Contains(e.Location))
                _mouseDown = true;
            // Click in another position of the bar, updates the value without calculating for hysterisys
            else if(_barPath.GetBounds().Contains(e.Location))
            {
                // A click elsewhere on the bar jumps straight to that position and raises
                // ScrollEvent once.
                Value = CoordToValue(e.X);
                OnScrollEvent();
            }
            else
            {
                // A click outside both the tracker and the bar leaves the cursor and the value
                // untouched.
                base.OnMouseDown(e);
                return;
            }
            Cursor = Cursors.Hand;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Handele mouse up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the button anywhere ends the drag.
            _mouseDown = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Handele mouse move
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Check that the mouse is on the tracker
            if(_trackerPath.GetBounds().Contains(e.Location)) Cursor = Cursors.Hand;
            else if(!_mouseDown) Cursor = Cursors.Default;

            // While dragging, every move re-evaluates the value and raises ScrollEvent, even when
            // the snapped value stays the same.
            if(_mouseDown)
            {
                Value = CoordToValue(e.X);
                OnScrollEvent();
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Handele mouse wheel
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // One standard wheel notch of 120 gives a step of 6. Deltas under 20 give 0 after
            // integer division.
            var delta = e.Delta/20;
            Value = _value + delta;
            OnScrollEvent();

        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The paths are released no matter what disposing is, and before the base so that the
            // control's own resources go last.
            _trackerPath.Dispose();
            _innerBarPath.Dispose();
            _barPath.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Processes and handless dialog key like arrow keys to adjust track value
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Arrow keys are normally used for focus navigation. Handling them here first makes
            // them adjust the value instead, and any other key falls through to the base.
            return HandleKeys(keyData) ? true : base.ProcessDialogKey(keyData);
        }

        private void CheckObjectDisposedException()
        {
            if(IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void OnValueChanged(EventArgs e)
        {
            if (ValueChangedEvent != null)
                ValueChangedEvent(this, e);
        }

        private void OnScrollEvent()
        {
            if (ScrollEvent != null)
                ScrollEvent(this, new EventArgs());
        }

        /// <summary>
        /// Initializes the component and sets its name.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "ZentevikTrackBar";

            ResumeLayout(false);
        }

        /// <summary>
        /// Handle direction clicks for the track bar
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns>true if valid, false if invalid</returns>
        private bool HandleKeys(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Down:
                    // Left and Down both decrease the value and Right and Up both increase it, in
                    // SmallChange steps that then go through the same clamping and snapping as any
                    // other assignment.
                    Value = _value - SmallChange;
                    OnScrollEvent();
                    return true;
                case Keys.Right:
                case Keys.Up:
                    Value = _value + SmallChange;
                    OnScrollEvent();
                    return true;
                default:
                    return false;
            }
        }
    }
}
