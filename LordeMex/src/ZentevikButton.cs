using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace LordeMex
{
	[ToolboxItem(true)]
	[ComVisible(false)]
	public sealed class ZentevikButton : BitmapButton
	{
		public ZentevikButton()
		{
			// Set in the constructor so the field matches the DefaultValue of Font08 the designer
			// expects.
			PredefinedFont = AllowedFonts.Font08;
		}

		/// <summary>Predefined Fonts</summary>
		[DefaultValue(typeof(System.Drawing.Font), "Verdana")]
		[Description("Font")]
		[Category("Appearance")]
		public override Font Font
		{
			get
			{
				CheckDisposed();
				// Font has no setter here; the shown font always comes from PredefinedFont through
				// GetFont.
				return GetFont(_font);
			}
		}

		/// <summary>Cached value for selection of enumeration Font</summary>
		private AllowedFonts _font;

		/// <summary>Sets an CommBtn button type font name, this requires a value off the AllowedFonts enumeration</summary>
		[DefaultValue(AllowedFonts.Font08)]
		[Description("Predefined Font")]
		[Category("Appearance")]
		public AllowedFonts PredefinedFont
		{
			get
			{
				CheckDisposed();
				return _font;
			}
			set
			{
				CheckDisposed();

				// Assign the new font
				_font = value;

				// Update the font
				Invalidate();
			}
		}

		/// <summary>
		/// Maps enumberted button type fonts
		/// </summary>
		/// <param name="enumFont">the enumberted button font type to select</param>
		private Font GetFont(AllowedFonts enumFont)
		{
			switch (enumFont)
			{
				case AllowedFonts.Font08:
					{
						return ColorScheme.ZentevikButtonColors.ButtonFont;
					}
				case AllowedFonts.Font08Bold:
					{
						return ColorScheme.ZentevikButtonColors.ButtonFontBold;
					}
				case AllowedFonts.Font12:
					{
						return ColorScheme.ZentevikButtonColors.ButtonFontLarge;
					}
				case AllowedFonts.Font12Bold:
					{
						return ColorScheme.ZentevikButtonColors.ButtonFontLargeBold;
					}
				// Any value outside the enumeration, such as a cast integer, falls back to the
				// regular small font.
				default:
					{
						return ColorScheme.ZentevikButtonColors.ButtonFont;
					}
			}
		}

		/// <summary>Predefined button fonts</summary>
		public enum AllowedFonts
		{
			Font08,
			Font08Bold,
			Font12,
			Font12Bold,
		}

		/// <summary>Ensure the object has not been dismissed</summary>
		private void CheckDisposed()
		{
			if (IsDisposed)
				throw (new ObjectDisposedException(this.GetType().Name));
		}
	}
}
