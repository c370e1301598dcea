/*
 * Stacks child controls vertically inside a WinForms user control and scrolls them by hovering,
 * without a scrollbar. AddControl places each control just below the previous one, and
 * RemoveControl repacks the whole list from the top. Two hover buttons, pinned to the top and
 * bottom edges, are shown only while content overflows in that direction. Hovering a button sets a
 * signed step and starts a timer, and each tick shifts every child by that step.
 * UpdateScrollLimits runs after every layout change to refresh which buttons are visible and to
 * stop the timer once nothing overflows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace LordeMex
{
    [ComVisible(false)]
    public class ZentevikScrollablePanel : UserControl
    {
        /// <summary>
        /// Left inset for children and scroll buttons; every width is the panel width minus this
        /// value.
        /// </summary>
        private const int MARGIN_X = 15;
        /// <summary>
        /// Vertical gap between one stacked control's bottom edge and the next control's top edge.
        /// </summary>
        private const int MARGIN_Y = 1;
        /// <summary>
        /// At 4 pixels every 25 ms tick, hovering scrolls about 160 pixels per second.
        /// </summary>
        private const int SCROLL_DELTA_PER_TICK = 4;
        private const int SCROLL_TIMER_INTERVAL = 25;
        private const int SCROLL_BUTTON_HEIGHT = 15;

        /// <summary>
        /// Holds the scrollable children in top-to-bottom order, kept apart from Controls, which
        /// also holds the two buttons; scrolling and limit checks read only its first and last
        /// entries.
        /// </summary>
        private readonly List<Control> _controls;
        private readonly Timer _scrollTimer;
        private readonly ScrollButton _scrollUpButton;
        private readonly ScrollButton _scrollDownButton;

        /// <summary>
        /// Signed step applied on each tick: positive moves content down (scroll up), negative
        /// moves it up, and zero means idle.
        /// </summary>
        private int _scrollDelta;

        public ZentevikScrollablePanel()
        {
            InitializeComponent();

            _controls = new List<Control>();
            _scrollTimer = new Timer();

            _scrollUpButton = new ScrollButton(ScrollDirection.Up);
            _scrollDownButton = new ScrollButton(ScrollDirection.Down);

            // Top and bottom anchoring keeps each button pinned to its edge and stretched with the
            // panel's width on resize.
            _scrollUpButton.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

            _scrollDownButton.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

            _scrollTimer.Interval = SCROLL_TIMER_INTERVAL;
            _scrollTimer.Tick += OnScrollTimerTick;

            _scrollUpButton.Visible = false;
            _scrollUpButton.Height = SCROLL_BUTTON_HEIGHT;
            _scrollUpButton.Width = Width - MARGIN_X;
            _scrollUpButton.Location = new Point(MARGIN_X, 0);
            _scrollUpButton.MouseEnter += OnScrollUpButtonMouseEnter;
            _scrollUpButton.MouseLeave += OnScrollUpButtonMouseLeave;

            _scrollDownButton.Visible = false;
            _scrollDownButton.Height = SCROLL_BUTTON_HEIGHT;
            _scrollDownButton.Width = Width - MARGIN_X;
            _scrollDownButton.Location = new Point(MARGIN_X, Height - SCROLL_BUTTON_HEIGHT);
            _scrollDownButton.MouseEnter += OnScrollDownButtonMouseEnter;
            _scrollDownButton.MouseLeave += OnScrollDownButtonMouseLeave;

            // The buttons are added before any child, so they sit ahead of later-added children in
            // z-order and stay clickable over scrolled content.
            Controls.Add(_scrollUpButton);
            Controls.Add(_scrollDownButton);
            Load += OnLoadInternal;
            Resize += OnResize;
        }

        public void AddControl(Control control)
        {
            CheckDispose();

            // The new control is stacked below the last one's current bounds, including any scroll
            // offset. For example, if the last child spans 40 to 60, the new one starts at 61.
            control.Width = Width - MARGIN_X;

            if (_controls.Any())
            {
                var last = _controls.Last();
                control.Location = new Point(MARGIN_X, last.Bounds.Bottom + MARGIN_Y);
            }
            else
            {
                control.Location = new Point(MARGIN_X, 0);
            }

            control.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

            _controls.Add(control);
            Controls.Add(control);

            UpdateScrollLimits();
        }

        public void RemoveControl(Control control)
        {
            CheckDispose();

            // The repack in RedrawControls starts again from y = 0, so removing a control also
            // resets any scroll offset.
            _controls.Remove(control);
            Controls.Remove(control);

            RedrawControls();
            UpdateScrollLimits();
        }

        public void ClearControls()
        {
            CheckDispose();

            // The timer is stopped and the step cleared before the children are removed.
            // UpdateScrollLimits then hides both buttons because the list is empty.
            _scrollTimer.Stop();
            _scrollDelta = 0;

            foreach (var control in _controls)
                Controls.Remove(control);

            _controls.Clear();
            UpdateScrollLimits();
        }

        protected override void Dispose(bool disposing)
        {
            // Tick is unhooked before the timer is disposed so no further ticks reach this panel.
            _scrollTimer.Tick -= OnScrollTimerTick;

            _scrollTimer.Dispose();
            _controls.Clear();

            base.Dispose(disposing);
        }

        private void CheckDispose()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Lays out every child from top to bottom at MARGIN_X, each placed one MARGIN_Y below the
        /// previous bottom.
        /// </summary>
        private void RedrawControls()
        {
            var y = 0;

            foreach (var control in _controls)
            {
                control.Location = new Point(MARGIN_X, y);
                y = control.Bounds.Bottom + MARGIN_Y;
            }
        }

        private void OnScrollUpButtonMouseEnter(object sender, EventArgs eventArgs)
        {
            _scrollDelta = SCROLL_DELTA_PER_TICK;
            _scrollTimer.Start();
        }

        private void OnScrollDownButtonMouseEnter(object sender, EventArgs eventArgs)
        {
            _scrollDelta = -SCROLL_DELTA_PER_TICK;
            _scrollTimer.Start();
        }

        private void OnScrollUpButtonMouseLeave(object sender, EventArgs eventArgs)
        {
            _scrollDelta = 0;
            _scrollTimer.Stop();
        }

        private void OnScrollDownButtonMouseLeave(object sender, EventArgs eventArgs)
        {
            _scrollDelta = 0;
            _scrollTimer.Stop();
        }

        /// <summary>
        /// Returns early with no step or no children, because the clamp below needs the first and
        /// last entries.
        /// </summary>
        private void OnScrollTimerTick(object sender, EventArgs eventArgs)
        {
            if (_scrollDelta == 0
                || !_controls.Any()) return;

            // The step is clamped so the content never passes its limit. Scrolling up with the
            // first child's Top at -2 gives min(4, 2) = 2, which lands it at 0. Scrolling down
            // with Height 100 and the last child's Bottom at 103 gives max(-4, -3) = -3.
            var adjustment = _scrollDelta > 0
                ? Math.Min(_scrollDelta, -_controls.First().Bounds.Top)
                : Math.Max(_scrollDelta, Height - _controls.Last().Bounds.Bottom);

            foreach (var control in _controls)
                control.Location = new Point(control.Location.X, control.Location.Y + adjustment);

            // Rechecking after the move hides the button whose limit was reached and stops the
            // timer once no overflow is left.
            UpdateScrollLimits();
        }
        
        private void OnResize(object sender, EventArgs eventArgs)
        {
            UpdateScrollLimits();
        }

        private void UpdateScrollLimits()
        {
            var scrollUpVisible = false;
            var scrollDownVisible = false;

            if (_controls.Any())
            {
                var first = _controls.First().Bounds;
                var last = _controls.Last().Bounds;

                // Content is hidden above when the first child starts above 0, and hidden below
                // when the last child ends past the panel's Height.
                scrollUpVisible = first.Top < 0;
                scrollDownVisible = last.Bottom > Height;
            }

            _scrollUpButton.Visible = scrollUpVisible;
            _scrollDownButton.Visible = scrollDownVisible;

            if (!scrollDownVisible && !scrollUpVisible)
            {
                _scrollDelta = 0;
                _scrollTimer.Stop();
            }
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// The background color is applied when the control loads instead of in the constructor.
        /// </summary>
        private void OnLoadInternal(object sender, EventArgs args)
        {
            BackColor = ColorScheme.ZentevikScrollablePanelColors.Background;
        }

        /// <summary>
        /// Hover strip drawn as a filled rectangle with a border and a centered triangle. It uses
        /// the active colors while the pointer is over it.
        /// </summary>
        private sealed class ScrollButton : Panel
        {
            private readonly ScrollDirection _scrollDirection;

            /// <summary>
            /// Set while the mouse pointer is inside the button and cleared when it leaves; each
            /// change forces a repaint.
            /// </summary>
            private bool _pressed;

            public ScrollButton(ScrollDirection scrollDirection)
            {
                _scrollDirection = scrollDirection;
                _pressed = false;

                Paint += OnPaintInternal;
                MouseEnter += OnMouseEnter;
                MouseLeave += OnMouseLeave;
                Resize += OnResize;
            }

            private void OnResize(object sender, EventArgs eventArgs)
            {
                Invalidate();
            }

            private void OnMouseEnter(object sender, EventArgs e)
            {
                _pressed = true;
                Invalidate();
            }

            private void OnMouseLeave(object sender, EventArgs e)
            {
                _pressed = false;
                Invalidate();
            }

            private void OnPaintInternal(object sender, PaintEventArgs e)
            {
                var g = e.Graphics;

                using (var brush = _pressed ? new SolidBrush(ColorScheme.ZentevikScrollablePanelColors.ScrollActiveBackground) : new SolidBrush(ColorScheme.ZentevikScrollablePanelColors.ScrollInactiveBackground))
                    g.FillRectangle(brush, 0, 0, Width, Height);

                // The border uses Width - 1 and Height - 1 because DrawRectangle draws one pixel
                // past its size, which would otherwise clip the right and bottom edges.
                using (var pen = _pressed ? new Pen(ColorScheme.ZentevikScrollablePanelColors.ScrollActiveBorder) : new Pen(ColorScheme.ZentevikScrollablePanelColors.ScrollInactiveBorder))
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);

                var center = new Point(Width / 2, Height / 2);
                var vertices = new Point[3];

                switch (_scrollDirection)
                {
                    // With a height of 15 the center Y is 7, so the up arrow's tip is at y 3 and
                    // its base at y 11, 8 pixels wide.
                    case ScrollDirection.Up:
                        {
                            vertices[0] = new Point(center.X - 4, center.Y + 4);
                            vertices[1] = new Point(center.X, center.Y - 4);
                            vertices[2] = new Point(center.X + 4, center.Y + 4);
                            break;
                        }
                    case ScrollDirection.Down:
                        {
                            vertices[0] = new Point(center.X - 4, center.Y - 4);
                            vertices[1] = new Point(center.X, center.Y + 4);
                            vertices[2] = new Point(center.X + 4, center.Y - 4);
                            break;
                        }
                }

                using (var brush = _pressed ? new SolidBrush(ColorScheme.ZentevikScrollablePanelColors.ScrollActiveForeground) : new SolidBrush(ColorScheme.ZentevikScrollablePanelColors.ScrollInactiveForeground))
                    g.FillPolygon(brush, vertices);
            }
        }
    }
}
