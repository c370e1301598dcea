/*
 * Provides a small 7-by-7 square mark control that is positioned by its center, three pixels in
 * from its top-left corner. Hovering sets a flag that the paint handler reads to switch to the
 * selected colour, but only when the mark's properties allow movement (MoveDirection not NONE);
 * leaving the control clears the flag. Every public property throws ObjectDisposedException once
 * the control is disposed. Properties and the X and Y linked marks are only stored here; nothing
 * in this class reads the links.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    [ComVisible(false)]
    public class MarkControl : UserControl
    {
        private GraphPointProperties _graphPointProperties;
        private MarkControl _yMovementLinkedMark;
        private MarkControl _xMovementLinkedMark;
        /// <summary>
        /// Backs both the hover state and the public Selected property; setting Selected does not
        /// repaint, so a caller must refresh to see the change.
        /// </summary>
        private bool _mouseIsIn;
        
        public MarkControl()
        {
            InitializeComponent();
            BackColor = ColorScheme.ZentevikGraphControlColors.MarkColor;
            Properties = new GraphPointProperties();
        }
        
        public MarkControl(bool bVisible, Point pPoint)
        {
            InitializeComponent();
            BackColor = ColorScheme.ZentevikGraphControlColors.MarkColor;
            Visible = bVisible;
            Center = pPoint;
            Properties = new GraphPointProperties();
        }

        public bool Selected
        {
            get
            {
                CheckDisposed();
                return _mouseIsIn;
            }
            set
            {
                CheckDisposed();
                _mouseIsIn = value;
            }
        }

        public GraphPointProperties Properties
        {
            get
            {
                CheckDisposed();
                return _graphPointProperties;
            }
            set
            {
                CheckDisposed();
                _graphPointProperties = value;
            }
        }

        public MarkControl YMovementLinkedMark
        {
            get
            {
                CheckDisposed();
                return _yMovementLinkedMark;
            }
            set
            {
                CheckDisposed();
                _yMovementLinkedMark = value;
            }
        }

        public MarkControl XMovementLinkedMark
        {
            get
            {
                CheckDisposed();
                return _xMovementLinkedMark;
            }
            set
            {
                CheckDisposed();
                _xMovementLinkedMark = value;
            }
        }

        /// <summary>
        /// The offset of 3 is half of the 7-pixel size rounded down: a center of (10,10) gives
        /// Location (7,7), covering pixels 7 through 13. If Size changes, this fixed offset no
        /// longer hits the middle.
        /// </summary>
        public Point Center
        {
            get
            {
                CheckDisposed();
                return new Point(Location.X + 3, Location.Y + 3);
            }
            set
            {
                CheckDisposed();
                Location = new Point(value.X - 3, value.Y - 3);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseIsIn = false;
            this.Refresh();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            _mouseIsIn = true;
            this.Refresh();
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Subtracting one keeps the 1-pixel frame's right and bottom edges inside the control:
            // a 7x7 control gives a rectangle spanning pixels 0 to 6.
            var outerArea = new Rectangle(0, 0, Size.Width - 1, Size.Height - 1);

            // The colour is chosen at paint time from the hover flag, so a mark whose
            // MoveDirection is NONE keeps the plain colour even while hovered.
            BackColor = _mouseIsIn && Properties.MoveDirection != Direction.NONE
                ? ColorScheme.ZentevikGraphControlColors.MarkSelectedColor
                : ColorScheme.ZentevikGraphControlColors.MarkColor;

            using (var graphics = CreateGraphics())
            {
                using (var framePen = new Pen(Color.Black, 1))
                {
                    graphics.DrawRectangle(framePen, outerArea);
                }
            }
        }
        
        private void CheckDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }
        
        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Red;
            BorderStyle = BorderStyle.None;
            ForeColor = Color.White;
            Name = "Mark";
            Size = new Size(7, 7);
            ResumeLayout(false);
        }
    }
}
