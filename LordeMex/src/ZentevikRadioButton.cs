using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LordeMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikRadioButton : ZentevikCheckBox
    {
        public ZentevikRadioButton()
            : base()
        {
            CheckChangedEvent += new EventHandler(CheckChangedHandler);
        }

        // A method of painting the box of the radio button.  
        protected override void PaintCheckBoxBorder(Graphics g, GraphicsPath path)
        {
            RectangleF boundRect = path.GetBounds();

            // Draw Border
            Pen pen = new Pen(ColorScheme.GeneralColors.BackgroundColor3, 1);
            try
            {
                // The border is built from eight one-pixel line segments so that the corners are
                // clipped and the box looks rounded.
                g.DrawLine(pen, boundRect.Left, boundRect.Top + 1, boundRect.Left, boundRect.Bottom - 1);
                g.DrawLine(pen, boundRect.Left, boundRect.Top + 1, boundRect.Left + 1, boundRect.Top + 1);
                g.DrawLine(pen, boundRect.Left, boundRect.Bottom - 1, boundRect.Left + 1, boundRect.Bottom - 1);
                g.DrawLine(pen, boundRect.Left + 1, boundRect.Top, boundRect.Right - 1, boundRect.Top);
                g.DrawLine(pen, boundRect.Right, boundRect.Top + 1, boundRect.Right, boundRect.Bottom - 1);
                g.DrawLine(pen, boundRect.Left + 1, boundRect.Bottom, boundRect.Right - 1, boundRect.Bottom);
                g.DrawLine(pen, boundRect.Right, boundRect.Bottom - 1, boundRect.Right - 1, boundRect.Bottom - 1);
                g.DrawLine(pen, boundRect.Right, boundRect.Top + 1, boundRect.Right - 1, boundRect.Top + 1);
            }
            finally
            {
                if (pen != null)
                    (pen).Dispose();
            }
        }

        // A method of drawing the inside of the check box of the radio button.
        protected override void PaintCheckItem(Graphics g, GraphicsPath path)
        {
            RectangleF boundRect = path.GetBounds();
            Color foreColor;
            foreColor = ForeColor;

            // A disabled button uses the inactive scheme colour in place of ForeColor.
            if (!Enabled)
                foreColor = ColorScheme.ZentevikCheckBoxColors.InactiveForeColor;

            SolidBrush brush = new SolidBrush(foreColor);
            try
            {
                // The two overlapping bars, 17 by 10 and 10 by 17 pixels, fill a cross-shaped mark
                // measured from the box's top-left corner.
                g.FillRectangle(brush, boundRect.Left + 0, boundRect.Top + 10, 17, 10);
                g.FillRectangle(brush, boundRect.Left + 10, boundRect.Top + 0, 10, 17);
            }
            finally
            {
                if (brush != null)
                    (brush).Dispose();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                // A left click always checks this button and clears its siblings directly, even
                // when it was already checked.
                Checked = true;
                Invalidate();
                CheckChangedHandler();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A fresh delegate to the same method still removes the subscription, because delegate
            // equality compares the target and the method.
            CheckChangedEvent -= new EventHandler(CheckChangedHandler);
            base.Dispose(disposing);
        }

        // Require to track status only when it's being checked / selected
        private void CheckChangedHandler(object sender, EventArgs eventArgs)
        {
            // Only a transition to checked clears the siblings, so unchecking a sibling here does
            // not start another round of clearing.
            if (Checked)
                CheckChangedHandler();
        }

        /// <summary>
        /// Only siblings of type ZentevikRadioButton under the same Parent are cleared; with no
        /// Parent nothing happens.
        /// </summary>
        private void CheckChangedHandler()
        {
            // Required for other radio to be unchecked if a radio button is chosen from the group
            if (Parent != null)
                foreach (Control ctl in Parent.Controls)
                {
                    if (ctl is ZentevikRadioButton && ctl != this)
                        ((ZentevikRadioButton)ctl).Checked = false;
                }
        }
    }
}
