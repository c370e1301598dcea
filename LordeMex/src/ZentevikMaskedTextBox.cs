/*
 * A masked text box with a flat, single-line border whose colors come from ColorScheme and follow
 * the Enabled state. Its font is picked from a small enum of predefined fonts. Painting is hooked
 * in WndProc after the base handler runs. On a non-client paint it draws a border for the current
 * BorderStatus over the window DC through WidgetBorderPainter. On a client paint it erases the
 * background and has the control print its client area into a fresh Graphics. Changing the status,
 * font or layout calls Invalidate, which brings these paint paths back round.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    /// <summary>
    /// A simple and 2D styled Textbox.
    /// The default (raised) 3D styling is replaced by a flat (lowered) BorderStyle.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikMaskedTextBox : MaskedTextBox, IWidgetStatus
    {
        #region Constructor(s) and Destructor
        public ZentevikMaskedTextBox()
        {
            _borderStatus = BorderStatus.Clean;
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Name = "zenteviktextbox";
            // The handler keeps the colors in step with later changes of Enabled.
            EnabledChanged += this_EnabledChanged;
            AutoSize = false;
            // The colors are applied once here because EnabledChanged only fires on a later
            // change.
            UpdateEnableState();
        }

        #endregion

        #region Public IWidgetStatus - Properties
        /// <summary>
        /// The getter maps _font instead of reading base.Font, so the reported font is the
        /// predefined one even if base.Font was set some other way.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Font), "Verdana"), Description("Font"), Category("Appearance")]
        public override Font Font { get { CheckDisposed(); return GetPredefinedFont(_font); } }
        [DefaultValue(AllowedFonts.Font08), Description("Predefined Font"), Category("Appearance")]
        public AllowedFonts PredefinedFont
        {
            get { CheckDisposed(); return _font; }
            set
            {
                CheckDisposed();
                _font = value;
                // Pushing the font into the base control lets the native control render and
                // measure text with it.
                base.Font = GetPredefinedFont(value);
                Invalidate();
            }
        }
        /// <summary>
        /// The control repaints only when the status really changes, so that its border is drawn
        /// for the new value.
        /// </summary>
        public BorderStatus WidgetStatus { get { CheckDisposed(); return _borderStatus; } set { CheckDisposed(); if (_borderStatus != value) { _borderStatus = value; Invalidate(); } } }
        #endregion

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Once this flag is set, every public property of this class throws
            // ObjectDisposedException through CheckDisposed.
            _disposed = true;
        }
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Invalidating after layout redraws the custom border at the new size.
            Invalidate();
        }
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first so that the native painting is done before the custom
            // border is drawn over it.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_NC_PAINT:
                    // A window DC covers the whole window, frame included, which a client DC would
                    // clip away.
                    var frameDC = GetWindowDC(this.Handle);

                    // Note: using dispose this way to avoid unmanaged memory leak
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHdc(frameDC))
                    {
                        WidgetBorderPainter.PaintBorder(graphics, DisplayRectangle, _borderStatus);
                    }

                    // The Graphics is disposed by the using block before the DC it wraps is
                    // released here.
                    ReleaseDC(m.HWnd, frameDC);
                    break;
                case WM_PAINT:
                    var hDC = GetWindowDC(this.Handle);
                    // The background is erased into the window DC before the client area is
                    // printed by DrawOwnVisibleFrame.
                    SendMessage(this.Handle, WM_ERASEBKGND, hDC, IntPtr.Zero);
                    DrawOwnVisibleFrame();
                    // The handler returns instead of breaking, with the message result set to
                    // zero.
                    m.Result = IntPtr.Zero;
                    ReleaseDC(m.HWnd,hDC);
                    return;
                default:
                    break;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32", EntryPoint = "GetWindowDC")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        #endregion

        /// <summary>
        /// Masked textbox needs to render some of its original painting behaviour after WndProc() is overridden.
        /// </summary>
        public const int WM_ERASEBKGND = 0x14;
        public const int WM_PAINT = 0xF;
        public const int WM_NC_PAINT = 0x85;//0x85 = (decimal 133) = non client area
        public const int WM_PRINTCLIENT = 0x318;

        #region Private Methods
        private void CheckDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
        }
        /// <summary>
        /// WM_PRINTCLIENT asks the control to render its client area into the supplied DC. The DC
        /// is handed back to the Graphics before the Graphics is disposed.
        /// </summary>
        private void DrawOwnVisibleFrame()
        {
            var visibleDragCanvas = CreateGraphics();
            var hDC = visibleDragCanvas.GetHdc();
            SendMessage(Handle, WM_PRINTCLIENT, hDC, IntPtr.Zero);
            visibleDragCanvas.ReleaseHdc(hDC);
            visibleDragCanvas.Dispose();
        }

        // Updates textbox coloring.
        private void UpdateEnableState()
        {
            BackColor = Enabled ? ColorScheme.GeneralColors.BackgroundColor1 : ColorScheme.GeneralColors.BackgroundColor2;
            ForeColor = Enabled ? ColorScheme.ZentevikTextBoxColors.ActiveForeColor : ColorScheme.ZentevikTextBoxColors.InactiveForeColor;
            Invalidate();
        }

        private Font GetPredefinedFont(AllowedFonts enumFont)
        {
            switch (enumFont)
            {
                // An enum value outside the four named ones falls back to the same regular font as
                // Font08.
                default:
                    return ColorScheme.ZentevikTextBoxColors.Font;
                case AllowedFonts.Font08:
                    return ColorScheme.ZentevikTextBoxColors.Font;
                case AllowedFonts.Font08Bold:
                    return ColorScheme.ZentevikTextBoxColors.FontBold;
                case AllowedFonts.Font12:
                    return ColorScheme.ZentevikTextBoxColors.FontLarge;
                case AllowedFonts.Font12Bold:
                    return ColorScheme.ZentevikTextBoxColors.FontLargeBold;
            }
        }

        private void this_EnabledChanged(Object o, EventArgs evtArgs)
        {
            UpdateEnableState();
        }
        #endregion

        #region Private Declarations
        public enum AllowedFonts
        {
            Font08,
            Font08Bold,
            Font12,
            Font12Bold
        }
        /// <summary>
        /// This field starts as Font08, the enum's zero value, which matches the DefaultValue on
        /// PredefinedFont.
        /// </summary>
        private AllowedFonts _font;
        private BorderStatus _borderStatus;
        private bool _disposed;
        #endregion
    }
}
