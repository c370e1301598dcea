/*
 * A text box drawn with ColorScheme colours, a choice of four predefined fonts, a status-driven
 * border and optional numeric clamping when focus leaves. Colours are set on construction and
 * again whenever Enabled changes. WndProc lets the base control handle each message first, then
 * draws the border over the non-client area and repaints the client area through WM_PRINTCLIENT.
 * PredefinedFont is the one member that pushes a font into the base control, while the Font getter
 * answers from the predefined choice. The properties and Set methods it declares first check that
 * the control is not disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.ComponentModel;

namespace LordeMex
{
	/// <summary>
	/// Summary description for ZentevikTextBox.
	/// </summary>
	[ComVisible(false)]
	public class ZentevikTextBox : TextBox, IWidgetStatus
	{
        #region Predefined fonts

        /// <summary>
        /// Each value maps to one font from ColorScheme.ZentevikTextBoxColors in
        /// PredefinedFontToFont; a new value without a case there falls back to the 8-point font.
        /// </summary>
        public enum AllowedFonts { Font08, Font08Bold, Font12, Font12Bold};

        /// <summary>
        /// Read by both the Font getter and PredefinedFont; only the PredefinedFont setter changes
        /// it.
        /// </summary>
        AllowedFonts _font = AllowedFonts.Font08;
        #endregion

        #region Border Status Handling

        /// <summary>
        /// Handed to WidgetBorderPainter on each non-client paint to choose how the border is
        /// drawn.
        /// </summary>
        private BorderStatus _borderStatus = BorderStatus.Inactive;
        #endregion

        #region Message Handling
        /// <summary>
        /// WM_NC_PAINT and WM_PAINT are matched in WndProc; WM_ERASEBKGND and WM_PRINTCLIENT are
        /// only sent, never handled here.
        /// </summary>
        public const int WM_ERASEBKGND = 0x14;
        public const int WM_PAINT = 0x0F;
        public const int WM_NC_PAINT = 0x85;
        public const int WM_PRINTCLIENT = 0x0318;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        #endregion

        public ZentevikTextBox()
        {
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Name = "ZentevikTextboxControl";
            AutoSize = false;
            // Colours are applied before EnabledChanged is hooked, so this call uses the Enabled
            // state at construction and later toggles recolour through the handler.
            ApplyColorScheme();
            EnabledChanged += EnabledChangedHandler;
        }

        [
        DefaultValue(typeof(Font), "Verdana"),
        Description("Font"),
        Category("Appearance"),
        ]
        public override Font Font
        {
            // Only the getter is overridden, so a value set through Font still reaches the base
            // control, yet reading Font keeps returning the font for _font.
            get
            {
                AssertExistenceOfObject();
                return PredefinedFontToFont(_font);
            }
        }

        [
        DefaultValue(AllowedFonts.Font08),
        Description("Predefined Font"),
        Category("Appearance"),
        ]
        public AllowedFonts PredefinedFont
        {
            get
            {
                AssertExistenceOfObject();
                return (_font);

            }
            set
            {
                AssertExistenceOfObject();

                // Any enum value is accepted, including undefined casts, which render with the
                // 8-point font. The base font is set after the field, so the edit control is
                // told about the change and takes the new font.
                _font = value;
                base.Font = PredefinedFontToFont(value);

                Invalidate();
            }
        }

        /// <summary>
        /// Widget status defines border
        /// </summary>
        public BorderStatus WidgetStatus
        {
            get
            {
                AssertExistenceOfObject();
                return (_borderStatus);
            }

            set
            {
                AssertExistenceOfObject();
                // Equal values are ignored, so setting the same status again causes no repaint.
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
            // Repaints after every layout pass, such as a resize, so the WM_PAINT path in WndProc
            // redraws at the new size.
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            int msg;
            IntPtr dc;

            // The base handler runs first, so the drawing below lands on top of what the standard
            // edit control painted.
            base.WndProc(ref m);

            msg = m.Msg;

            switch (msg)
            {
                case WM_NC_PAINT:

                    // GetWindowDC covers the whole window including the non-client frame where the
                    // border goes; the Graphics built on it is disposed before the DC is released.
                    dc = GetWindowDC(Handle);

                    using (Graphics g = Graphics.FromHdc(dc))
                    {
                        WidgetBorderPainter.PaintBorder(g, DisplayRectangle, _borderStatus);
                    }

                    ReleaseDC(m.HWnd, dc);
                    break;

                case WM_PAINT:

                    // After the standard paint, the window DC is offered for background erasing,
                    // then the client area is redrawn into a fresh Graphics through
                    // WM_PRINTCLIENT, and Result is zeroed for the handled message.
                    dc = GetWindowDC(Handle);
                    SendMessage(Handle, WM_ERASEBKGND, dc, IntPtr.Zero);
                    PrintClient();
                    m.Result = IntPtr.Zero;
                    ReleaseDC(m.HWnd, dc);
                    break;
            }
        }

        private void AssertExistenceOfObject()
        {
            // Uses the runtime type name, so a subclass reports its own name.
            if (IsDisposed == true)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void PrintClient()
        {
            // GetHdc locks the Graphics until ReleaseHdc, so the DC is released before Dispose.
            Graphics g = CreateGraphics();
            IntPtr hdc = g.GetHdc();
            SendMessage(Handle, WM_PRINTCLIENT, hdc, IntPtr.Zero);
            g.ReleaseHdc(hdc);
            g.Dispose();
        }

        private void ApplyColorScheme()
        {
            // Enabled picks BackgroundColor1 with the active text colour; disabled picks
            // BackgroundColor2 with the inactive one.
            BackColor = (Enabled == true) ? ColorScheme.GeneralColors.BackgroundColor1 : ColorScheme.GeneralColors.BackgroundColor2;
            ForeColor = (Enabled == true) ? ColorScheme.ZentevikTextBoxColors.ActiveForeColor : ColorScheme.ZentevikTextBoxColors.InactiveForeColor;
            Invalidate();
        }

        private Font PredefinedFontToFont(AllowedFonts enumFont)
        {
            Font myFont;

            switch (enumFont)
            {
                case AllowedFonts.Font08:
                default:
                    myFont = ColorScheme.ZentevikTextBoxColors.Font;
                    break;
                case AllowedFonts.Font08Bold:
                    myFont = ColorScheme.ZentevikTextBoxColors.FontBold;
                    break;
                case AllowedFonts.Font12:
                    myFont = ColorScheme.ZentevikTextBoxColors.FontLarge;
                    break;
                case AllowedFonts.Font12Bold:
                    myFont = ColorScheme.ZentevikTextBoxColors.FontLargeBold;
                    break;
            }

            return (myFont);
        }

        private void EnabledChangedHandler(object sender, EventArgs args)
        {
            ApplyColorScheme();
        }

        #region Value Limits

        /// <summary>
        /// Limits for a numeric entry; null means no bound. While any limit is set, a number left
        /// in the box is brought to the nearest bound and rounded to the decimal places when the
        /// box loses focus, before the Leave handlers run.
        /// </summary>
        private double? _maximum;
        private double? _minimum;
        private int? _decimalPlaces;

        /// <summary>
        /// Null removes the upper bound; the limit takes effect at the next OnLeave and text
        /// already in the box is not touched now.
        /// </summary>
        public void SetMaximim(double? maximum)
        {
            AssertExistenceOfObject();
            _maximum = maximum;
        }

        /// <summary>
        /// No check against the maximum is made; if the minimum is larger it wins, since OnLeave
        /// applies it second: maximum 5, minimum 8 turns 6 into 5 and then 8.
        /// </summary>
        public void SetMinimum(double? minimum)
        {
            AssertExistenceOfObject();
            _minimum = minimum;
        }

        /// <summary>
        /// The int parameter cannot clear the setting back to null; Math.Round accepts only 0 to 15
        /// digits, so other values make OnLeave throw.
        /// </summary>
        public void SetDecimalPlaces(int decimalPlaces)
        {
            AssertExistenceOfObject();
            _decimalPlaces = decimalPlaces;
        }

        protected override void OnLeave(EventArgs e)
        {
            double value;
            // Text that does not parse as an invariant-culture float, such as an empty box or
            // "1,5", is left as typed.
            if ((_maximum.HasValue || _minimum.HasValue || _decimalPlaces.HasValue) &&
                double.TryParse(Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                // Clamping comes before rounding: with maximum 10 and 1 decimal place, "12.345"
                // becomes 10 and is written back as "10".
                if (_maximum.HasValue && value > _maximum.Value) value = _maximum.Value;
                if (_minimum.HasValue && value < _minimum.Value) value = _minimum.Value;
                // Math.Round defaults to round-half-to-even, so 2.5 with 0 places becomes 2.
                if (_decimalPlaces.HasValue) value = Math.Round(value, _decimalPlaces.Value);
                string text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Writing only on a difference avoids a needless TextChanged; "10.0" still differs
                // from "10" and is rewritten.
                if (text != Text) Text = text;
            }

            base.OnLeave(e);
        }

        #endregion
    }
}
