/*
 * Defines a ProgressBar whose Font, BackColor and ForeColor come from overridden getters that
 * return constants rather than any stored value. Each of these getters throws
 * ObjectDisposedException once the control is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LordeMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikProgressBar : ProgressBar
    {
        public ZentevikProgressBar()
        {
            // These assignments still reach the base setters, but reads go through the overridden
            // getters below, so the returned colours and font come from those getters and not from
            // here.
            BackColor = Color.FromArgb(106, 107, 124);

            TabStop = false;
            AutoSize = false;
            ForeColor = Color.FromArgb(149, 159, 255);
            Name = "";
            Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        }

        [DefaultValue(typeof(Font), "Verdana")]
        [Description("Font")]
        [Category("Appearance")]
        public override Font Font
        {
            get
            {
                RaiseExceptionWhenDisposed();
                // The font comes from the shared ColorScheme settings, not from the one built in
                // the constructor.
                return ColorScheme.GeneralColors.DefaultFontLargeBold;
            }
        }

        [DefaultValue(typeof(Color), "0x20367C")]
        [Description("Back Color.")]
        [Category("Appearance")]
        public override Color BackColor
        {
            get
            {
                RaiseExceptionWhenDisposed();
                return Color.FromArgb(55, 88, 124);
            }
        }

        [DefaultValue(typeof(Color), "0x959FFF")]
        [Description("Back Color.")]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get
            {
                RaiseExceptionWhenDisposed();
                return Color.FromArgb(106, 107, 124);
            }
        }

        private void RaiseExceptionWhenDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
