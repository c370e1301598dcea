/*
 * Shows text in one of a fixed set of scheme fonts and colors, picked through the AllowedFonts and
 * AllowedForeColors enums and a Bold flag rather than through Font and ForeColor directly. Each
 * setter stores its choice and invalidates. The Font getter then calls GetFont, which maps the
 * choices to ColorScheme.ZentevikLabelColors values and sets ForeColor along the way. It returns
 * either the shared scheme font or a bold copy that the label owns. That bold copy is rebuilt when
 * its scheme font changes and is disposed with the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
 
    /// <summary>
    /// Summary description for ZentevikLabel.
    /// </summary>
    [ComVisible(false)]    public class ZentevikLabel : Label
    {
        /// <summary>
        /// GetFont maps each value to one ColorScheme.ZentevikLabelColors font. Font08 uses the
        /// plain Font entry and is the field default.
        /// </summary>
        public enum AllowedFonts
        {
            Font08,
            Font12,
            Font16,
            Font18
        }

        public enum AllowedForeColors
        {
            Black,
            Gray,
            Green,
            Orange,
            Red,
            White
        }

        private AllowedFonts _font;
        private AllowedForeColors _foreColor;

        private bool _bold;

        /// <summary>
        /// The bold Font this label created and must dispose. The scheme fonts it reads are not
        /// disposed here.
        /// </summary>
        private Font _boldFont;
        /// <summary>
        /// The scheme font that _boldFont was built from, compared by reference to tell when a new
        /// bold copy is needed.
        /// </summary>
        private Font _boldBaseFont;

        /// <summary>
        /// _font is already Font08 by default and _foreColor is set to Gray first, so the two
        /// property assignments below change nothing and trigger no Invalidate.
        /// </summary>
        public ZentevikLabel()
        {
            _foreColor = AllowedForeColors.Gray;

             BackColor = ColorScheme.GeneralColors.BackgroundColor1;

            TextAlign = ContentAlignment.TopLeft;
            TabStop = false;
            AutoSize = false;
            PredefinedFont = AllowedFonts.Font08;
            PredefinedForeColor = AllowedForeColors.Gray;
        }

        public ZentevikLabel(bool isErrorMessage)
        {
            _foreColor = AllowedForeColors.Gray;

             BackColor = ColorScheme.GeneralColors.BackgroundColor1;

            TabStop = false;
            AutoSize = false;
            PredefinedFont = AllowedFonts.Font08;
            TextAlign = ContentAlignment.TopLeft;
            // true gives red text; false gives the same gray as the other constructor.
            PredefinedForeColor = isErrorMessage ? AllowedForeColors.Red : AllowedForeColors.Gray;
        }

        [DefaultValue(typeof(Font), "Verdana")]
        [Description(@"Font")]
        [Category(@"Appearance")]
        public override Font Font
        {
            get
            {
                CheckDisposedStatus();
                // Every read looks the font up again, so a change to PredefinedFont, Bold or
                // PredefinedForeColor shows on the next paint without a setter for Font.
                return GetFont(_font, _bold, _foreColor);
            }
        }

        [DefaultValue(AllowedFonts.Font08)]
        [Description(@"Predefined Font")]
        [Category(@"Appearance")]
        public AllowedFonts PredefinedFont
        {
            get
            {
                CheckDisposedStatus();
                return _font;
            }
            set
            {
                CheckDisposedStatus();
                // Only a changed value invalidates. The next paint reads Font, which resolves
                // again from the new choice.
                if (_font != value)
                {
                    _font = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(AllowedForeColors.Gray)]
        [Description(@"Predefined Font")]
        [Category(@"Appearance")]
        public AllowedForeColors PredefinedForeColor
        {
            get
            {
                CheckDisposedStatus();
                return _foreColor;
            }
            set
            {
                CheckDisposedStatus();
                if (_foreColor != value)
                {
                    _foreColor = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(false)]
        [Description(@"Bold")]
        [Category(@"Appearance")]
        public bool Bold
        {
            get
            {
                CheckDisposedStatus();
                return _bold;
            }
            set
            {
                CheckDisposedStatus();
                if (_bold != value)
                {
                    _bold = value;
                    Invalidate();
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Only the bold copy is disposed, because it is the one Font this label created; the
            // scheme fonts are shared and left alone.
            if (disposing && _boldFont != null)
            {
                _boldFont.Dispose();
                _boldFont = null;
                _boldBaseFont = null;
            }
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Resolves the three choices in turn: the size to a scheme font, the color to ForeColor,
        /// then bold. For example, Font12 with bold builds a bold copy of Font12 on the first call
        /// and returns that same copy on later calls. A switch to Font16 disposes that copy and
        /// builds a bold Font16.
        /// </summary>
        private Font GetFont(AllowedFonts enumFont, bool bold, AllowedForeColors enumForeColor)
        {
            Font font;
            switch (enumFont)
            {
                case AllowedFonts.Font08:
                    font = ColorScheme.ZentevikLabelColors.Font;
                    break;
                case AllowedFonts.Font12:
                    font = ColorScheme.ZentevikLabelColors.Font12;
                    break;
                case AllowedFonts.Font16:
                    font = ColorScheme.ZentevikLabelColors.Font16;
                    break;
                case AllowedFonts.Font18:
                    font = ColorScheme.ZentevikLabelColors.Font18;
                    break;
                // Reached only by values outside the enum, such as a cast integer, which fall back
                // to the Font08 entry.
                default:
                    font = ColorScheme.ZentevikLabelColors.Font;
                    break;
            }

            // Setting ForeColor inside the Font getter keeps the text color tied to
            // PredefinedForeColor, even though no setter of this class writes ForeColor.
            switch (enumForeColor)
            {
                case AllowedForeColors.Black:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorBlack;
                    break;
                case AllowedForeColors.Gray:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorGray;
                    break;
                case AllowedForeColors.Green:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorGreen;
                    break;
                case AllowedForeColors.Orange:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorOrange;
                    break;
                case AllowedForeColors.Red:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorRed;
                    break;
                case AllowedForeColors.White:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorWhite;
                    break;
                default:
                    ForeColor = ColorScheme.ZentevikLabelColors.ForeColorGray;
                    break;
            }

            // Without bold the shared scheme font instance is returned as is; with bold a Font
            // built from it is kept and reused until the scheme font changes.
            if (!bold) return font;
            // This is a reference check rather than value equality. If the scheme property returns
            // a different Font object, even an equal one, the bold copy is rebuilt.
            if (_boldFont == null || !ReferenceEquals(_boldBaseFont, font))
            {
                if (_boldFont != null) _boldFont.Dispose();
                _boldFont = new Font(font, FontStyle.Bold);
                _boldBaseFont = font;
            }
            return _boldFont;
        }
    }
}
