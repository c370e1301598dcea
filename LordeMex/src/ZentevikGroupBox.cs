/*
 * Draws a group box whose font, caption color, background and border come from ColorScheme and
 * WidgetBorderPainter rather than from its own settings. The constructor hooks the control's own
 * Paint event. Each paint clears the client area, writes the Text caption at a fixed offset and
 * then draws a border chosen by WidgetStatus. Changing WidgetStatus or a layout pass invalidates
 * the control so that the next paint shows the change. The public getters throw
 * ObjectDisposedException once the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace LordeMex
{
    /// <summary>
    /// Summary description for ZentevikGroupBox.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikGroupBox : GroupBox, IWidgetStatus
    {
        /// <summary>
        /// Starts at BorderStatus.Default, and the Paint handler reads it to choose the border
        /// look.
        /// </summary>
        private BorderStatus _borderStatus;

        public ZentevikGroupBox()
        {
            _borderStatus = BorderStatus.Default;

            Name = "ZentevikGroupBox";
            TabStop = false;
            Paint += ZentevikGroupBox_Paint;
        }

        [DefaultValue(typeof(Font), "Verdana")]
        [Description(@"Font")]
        [Category(@"Appearance")]
        public override Font Font
        {
            get
            {
                CheckDisposedStatus();
                return ColorScheme.ZentevikGroupsBoxColors.Font;
            }
            set
            {
                // The assigned font is ignored and left to its owner, so the getter always returns
                // the scheme font.
            }
        }

        /// <summary>
        /// Only the getter is overridden, so reads return the scheme background. The paint handler
        /// clears with ZentevikGroupsBoxColors.BackColor instead.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                CheckDisposedStatus();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        public override Color ForeColor
        {
            get
            {
                CheckDisposedStatus();
                return ColorScheme.GeneralColors.TextColor;
            }
        }

        public BorderStatus WidgetStatus
        {
            get
            {
                CheckDisposedStatus();
                return _borderStatus;
            }
            set
            {
                CheckDisposedStatus();
                // Assigning the current value skips the repaint.
                if (_borderStatus != value)
                {
                    _borderStatus = value;
                    Invalidate();
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // The border follows ClientRectangle, so a resize must repaint it in full.
            Invalidate();
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        private void ZentevikGroupBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.Clear(ColorScheme.ZentevikGroupsBoxColors.BackColor);
            var sentBox = (GroupBox)sender;

            using (SolidBrush caption = new SolidBrush(ColorScheme.ZentevikGroupsBoxColors.ForeColor))
            {
                graphics.DrawString(sentBox.Text, sentBox.Font, caption, 11, 11);
            }
            WidgetBorderPainter.PaintBorder(graphics, ClientRectangle, _borderStatus);
        }
    }
}
