using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
	/// <summary>
	/// Button that paints itself: an image for each state (normal, mouse over, pressed, focused,
	/// inactive), an outer border, an inner border coloured by state, and optional drop shadows
	/// under image and text.
	/// </summary>
	[ComVisible(false)]
	public class BitmapButton : Button
	{
		private bool _mouseOver;
		private bool _pressed;

		[Category("Appearance")] public Image ImageNormal { get; set; }
		[Category("Appearance")] public Image ImageMouseOver { get; set; }
		[Category("Appearance")] public Image ImagePressed { get; set; }
		[Category("Appearance")] public Image ImageFocused { get; set; }
		[Category("Appearance")] public Image ImageInactive { get; set; }

		[Category("Appearance")] public Color BorderColor { get; set; } = Color.Transparent;
		[Category("Appearance")] public Color InnerBorderColor { get; set; } = Color.LightGray;
		[Category("Appearance")] public Color InnerBorderColor_Focus { get; set; } = Color.LightBlue;
		[Category("Appearance")] public Color InnerBorderColor_MouseOver { get; set; } = Color.Gold;
		[Category("Appearance")] public Color ImageBorderColor { get; set; } = Color.Chocolate;
		[Category("Appearance")] public bool ImageBorderEnabled { get; set; } = true;
		[Category("Appearance")] public bool ImageDropShadow { get; set; } = true;
		[Category("Appearance")] public bool TextDropShadow { get; set; }
		[Category("Appearance")] public bool StretchImage { get; set; }
		[Category("Appearance")] public bool FocusRectangleEnabled { get; set; } = true;
		/// <summary>Shows the button as held down.</summary>
		[Category("Appearance")]
		public bool Pressed
		{
			get { return _pressed; }
			set { _pressed = value; Invalidate(); }
		}
		/// <summary>Moves image and text one pixel right and down while the button is held.</summary>
		[Category("Appearance")] public bool OffsetPressedContent { get; set; } = true;

		public BitmapButton()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			_mouseOver = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			_mouseOver = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			if (mevent.Button == MouseButtons.Left)
			{
				_pressed = true;
				Invalidate();
			}
			base.OnMouseDown(mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			_pressed = false;
			Invalidate();
			base.OnMouseUp(mevent);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			var g = pevent.Graphics;
			var bounds = ClientRectangle;
			g.Clear(BackColor);

			// The state image falls back to ImageNormal when no image is set for that state.
			Image image = !Enabled ? ImageInactive : _pressed ? ImagePressed : _mouseOver ? ImageMouseOver : Focused ? ImageFocused : null;
			image = image ?? ImageNormal;

			var content = Rectangle.Inflate(bounds, -3, -3);
			if (_pressed && OffsetPressedContent)
			{
				content.Offset(1, 1);
			}

			if (image != null)
			{
				var imageRect = StretchImage ? content : Align(new Rectangle(Point.Empty, image.Size), content, ImageAlign);
				if (ImageDropShadow)
				{
					using (var shadow = new SolidBrush(Color.FromArgb(80, Color.Black)))
					{
						g.FillRectangle(shadow, new Rectangle(imageRect.X + 2, imageRect.Y + 2, imageRect.Width, imageRect.Height));
					}
				}
				g.DrawImage(image, imageRect);
				if (ImageBorderEnabled)
				{
					using (var pen = new Pen(ImageBorderColor))
					{
						g.DrawRectangle(pen, imageRect.X, imageRect.Y, imageRect.Width - 1, imageRect.Height - 1);
					}
				}
			}

			var flags = TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextAlignFlags(TextAlign);
			if (TextDropShadow)
			{
				var shadowRect = content;
				shadowRect.Offset(1, 1);
				TextRenderer.DrawText(g, Text, Font, shadowRect, Color.Gray, flags);
			}
			TextRenderer.DrawText(g, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, flags);

			using (var pen = new Pen(_mouseOver ? InnerBorderColor_MouseOver : Focused ? InnerBorderColor_Focus : InnerBorderColor))
			{
				g.DrawRectangle(pen, 1, 1, bounds.Width - 3, bounds.Height - 3);
			}
			using (var pen = new Pen(BorderColor))
			{
				g.DrawRectangle(pen, 0, 0, bounds.Width - 1, bounds.Height - 1);
			}

			if (FocusRectangleEnabled && Focused && ShowFocusCues)
			{
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(bounds, -4, -4));
			}
		}

		private static Rectangle Align(Rectangle item, Rectangle area, ContentAlignment alignment)
		{
			int x = area.X, y = area.Y;
			if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
				x += (area.Width - item.Width) / 2;
			else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
				x += area.Width - item.Width;
			if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
				y += (area.Height - item.Height) / 2;
			else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
				y += area.Height - item.Height;
			return new Rectangle(x, y, item.Width, item.Height);
		}

		private static TextFormatFlags TextAlignFlags(ContentAlignment alignment)
		{
			var flags = TextFormatFlags.Left;
			if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
				flags = TextFormatFlags.HorizontalCenter;
			else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
				flags = TextFormatFlags.Right;
			if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
				flags |= TextFormatFlags.VerticalCenter;
			else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
				flags |= TextFormatFlags.Bottom;
			return flags;
		}
	}
}
