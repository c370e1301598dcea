/*
 * Draws a combo box with a fixed look: a custom border in the non-client area and a separate child
 * panel that paints the drop-down button. The constructor creates and places that panel, and
 * OnLayout keeps it pinned to the right edge. WndProc intercepts paint messages to draw the border
 * and the client area. The border style comes from the shared _borderStatus field, which
 * WidgetStatus sets, repainting on change; font and colors are read from ColorScheme rather than
 * stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikComboBox : ComboBox, IWidgetStatus
    {
        #region Private Constant Declaration
        /// <summary>
        /// Standard Win32 message identifiers that WndProc intercepts or that the control sends to
        /// itself.
        /// </summary>
        private const Int32 WM_ERASEBKGND = 0x14;
        private const Int32 WM_PAINT = 0xF;
        private const Int32 WM_NC_PAINT = 0x85;
        private const Int32 WM_PRINTCLIENT = 0x318;
        #endregion

        #region Visual Component Deceleration
        /// <summary>
        /// Child panel overlaid on the right end of the control and drawn by its own OnPaint.
        /// </summary>
        private readonly DropDownButtonPanel _panel;
        #endregion
        #region Widget State Variables Deceleration
        private BorderStatus _borderStatus;
        #endregion
        #region Private Import Deceleration
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("user32")]
        static public extern IntPtr GetWindowDC(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32")]
        static public extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        private static extern bool ValidateRect(IntPtr hWnd, IntPtr lpRect);
        #endregion

        #region Constructor
        public ZentevikComboBox()
        {
            _panel = new DropDownButtonPanel();
            _borderStatus = BorderStatus.Active;

            // A 22-pixel panel at Width - 23 leaves one pixel to its right; for example, Width 121
            // gives Left 98 and a right edge at 120. Its height is two pixels less than the
            // control's.
            _panel.Width = 22;
            _panel.Height = this.Height - 2;
            _panel.Left = this.Width - 23;
            _panel.Top = 0;
            Controls.Add(_panel);
            _panel.BringToFront();
            _panel.Visible = true;
        }
        #endregion

        #region Override Properties
        [DefaultValue(typeof(Font), "Verdana")]
        [Description("Font")]
        [Category("Appearance")]
        public override Font Font
        {
            get
            {
                ThrowIfDisposed();
                return ColorScheme.ZentevikComboBoxColors.Font;
            }
            set
            {
                // Assigned fonts are ignored and never stored; the getter always returns the
                // scheme font.
            }
        }


        [DefaultValue(typeof(Color), "0xEAECFF")]
        [Description("Back Color.")]
        [Category("Appearance")]
        public override Color BackColor
        {
            // Only the getter is overridden, so assignments still reach the base setter, but reads
            // always return white.
            get
            {
                ThrowIfDisposed();

                return Color.White;
            }
        }


        [DefaultValue(typeof(Color), "0x20367C")]
        [Description("Fore Color.")]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get 
            {
                ThrowIfDisposed();

                return ColorScheme.GeneralColors.TextColorDark;
            }
        }
        #endregion
        #region Custom Properties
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

                // Only a real change repaints, so assigning the same status again does nothing.
                if (_borderStatus != value)
                {
                    _borderStatus = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            Controls.Clear();
            _panel.Dispose();
            base.Dispose(disposing);
        }


        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Reapplies the constructor's offsets on every layout pass, because the control's size
            // at construction can differ from its final size.
            _panel.Height = this.Height - 2;
            _panel.Left = this.Width - 23;
            Invalidate();
        }


        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NC_PAINT:
                    {
                        // Lets Windows draw the default frame first, then paints the border over
                        // it through a window DC, which can reach the non-client area.
                        base.WndProc(ref m);

                        var DC = GetWindowDC(Handle);
                        using (var g = Graphics.FromHdc(DC)) 
                            WidgetBorderPainter.PaintBorder(g, DisplayRectangle, _borderStatus);

                        ReleaseDC(m.HWnd, DC);
                        return;
                    }

                case WM_PAINT:
                    // Simple style falls through to default painting.
                    if (DropDownStyle != ComboBoxStyle.Simple)
                    {
                        var DC = GetWindowDC(Handle);
                        // Renders the client content into the window DC, then erases the
                        // background and validates the whole client area so the same region is not
                        // reported as needing paint again.
                        SendMessage(Handle, WM_PRINTCLIENT, DC, IntPtr.Zero);
                        EraseBackground();
                        m.Result = new IntPtr(0);
                        ValidateRect(Handle, IntPtr.Zero);

                        ReleaseDC(m.HWnd, DC);
                        return;
                    }
                    break;

                default:
                    break;
            }
            base.WndProc(ref m);

        }
        #endregion

        /// <summary>
        /// Used by the property accessors so that access after disposal throws instead of returning
        /// scheme values or field state.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Sends WM_ERASEBKGND with a DC taken from CreateGraphics; the DC is released before the
        /// Graphics object is disposed.
        /// </summary>
        private void EraseBackground()
        {
            IntPtr DC;
            var CG = CreateGraphics();

            DC = CG.GetHdc();
            SendMessage(Handle, WM_ERASEBKGND, DC, IntPtr.Zero);

            CG.ReleaseHdc(DC);
            CG.Dispose();
        }

        /// <summary>
        /// Draws the themed drop-down button, always in its normal state, into the paint clip
        /// rectangle.
        /// </summary>
        private class DropDownButtonPanel : Panel
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                if (!Visible)
                {
                    return;
                }

                ComboBoxRenderer.DrawDropDownButton(e.Graphics, e.ClipRectangle, System.Windows.Forms.VisualStyles.ComboBoxState.Normal);
            }
        }
    }
}
