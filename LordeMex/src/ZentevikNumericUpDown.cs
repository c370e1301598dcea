/*
 * Extends NumericUpDown with a status border that WidgetBorderPainter draws after the base paint,
 * a background reset to white on every layout pass, and spin buttons that do nothing while
 * ReadOnly. Setting WidgetStatus stores the new value and invalidates the control, so the next
 * OnPaint draws the border for that status. WidgetStatus, the spin methods and
 * InitializeValueAndRangeDefaults first call RaiseExceptionWhenDisposed, which throws
 * ObjectDisposedException once the control is disposed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikNumericUpDown : NumericUpDown
    {
        private BorderStatus _borderStatus = BorderStatus.Default;

        public ZentevikNumericUpDown()
        {
            InitializeComponent();
        }

        public BorderStatus WidgetStatus
        {
            get
            {
                RaiseExceptionWhenDisposed();
                return _borderStatus;
            }

            set
            {
                RaiseExceptionWhenDisposed();

                // Setting the same status again causes no repaint.
                if (_borderStatus != value)
                {
                    _borderStatus = value;
                    Invalidate();
                }
            }
        }

        public override void DownButton()
        {
            RaiseExceptionWhenDisposed();
            // The base step is skipped while ReadOnly, so the spin buttons cannot change Value.
            if (!ReadOnly)
                base.DownButton();
        }

        public override void UpButton()
        {
            RaiseExceptionWhenDisposed();
            if (!ReadOnly)
                base.UpButton();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            BackColor = Color.White;
            base.OnLayout(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            WidgetBorderPainter.PaintBorder(e.Graphics, DisplayRectangle, _borderStatus);
        }

        private void RaiseExceptionWhenDisposed()
        {
            if (IsDisposed)
            {
                throw new System.ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Sets the range and then the value, so the value is taken inside the new range.
        /// </summary>
        public void InitializeValueAndRangeDefaults(int minimum, int maximum, int value)
        {
            RaiseExceptionWhenDisposed();
            Minimum = minimum;
            Maximum = maximum;
            // Value is set last so it is checked against the new range, and a value outside
            // Minimum..Maximum throws ArgumentOutOfRangeException.
            Value = value;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
