/*
 * Draws a tab strip whose colors come from the color scheme rather than the system theme, and
 * stops disabled tabs from being selected. With UserPaint on, OnPaint draws the page frame, each
 * tab header and its text itself. WndProc catches the selection-changing notification that the
 * control receives back from its parent and cancels it when the pointer is over a disabled tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace LordeMex
{
	[ComVisible(false)]
	public class ZentevikTabControl : TabControl
	{
		/// <summary>
		/// Mirrors the Win32 notification header at the start of each WM_NOTIFY payload, so the
		/// field order and types must stay as they are for marshalling.
		/// </summary>
		private struct NMHDR
		{
			public IntPtr HWND;

			public uint idFrom;

			public int code;

			public override string ToString()
			{
				return string.Format(cdm.ltg(22275), HWND, idFrom, code);
			}
		}

		private const int TCN_FIRST = -550;

		private const int TCN_SELCHANGING = -552;

		private const int WM_USER = 1024;

		private const int WM_NOTIFY = 78;

		/// <summary>
		/// A notification reflected back to the control arrives as WM_NOTIFY plus this offset, 78 +
		/// 8192 = 8270.
		/// </summary>
		private const int WM_REFLECT = 8192;

		private Color _backColor;

		[Browsable(true)]
		[Description("BackColor")]
		public override Color BackColor
		{
			get
			{
				CheckDisposed();
				// The getter returns the scheme color and ignores the stored field, so painting
				// always uses the scheme.
				return ColorScheme.GeneralColors.BackgroundColor2;
			}
			set
			{
				CheckDisposed();
				base.BackColor = ColorScheme.GeneralColors.BackgroundColor2;
			}
		}

		public ZentevikTabControl()
		{
			_backColor = Color.Empty;
			// UserPaint hands all drawing to OnPaint instead of the themed system renderer.
			SetStyle(ControlStyles.UserPaint, value: true);
		}

		public bool ShouldSerializeBackColor()
		{
			CheckDisposed();
			if (_backColor.Equals(Color.Empty))
			{
				return false;
			}
			return true;
		}

		public override void ResetBackColor()
		{
			CheckDisposed();
			_backColor = Color.Empty;
			Invalidate();
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(BackColor);
			if (TabCount <= 0)
			{
				return;
			}
			if (SelectedTab == null)
			{
				return;
			}
			Rectangle bounds = SelectedTab.Bounds;
			using (StringFormat format = new StringFormat
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			})
			{
				using (Font font = new Font(Font.FontFamily, 5 * 5.5f, FontStyle.Regular, GraphicsUnit.Pixel))
				{
					ControlPaint.DrawStringDisabled(e.Graphics, cdm.ltg(22303), font, BackColor, bounds, format);
				}
				// Grows the page bounds by one pixel on each side, so a 100x80 page at (4,24)
				// becomes 102x82 at (3,23) and the border sits just outside the page.
				bounds.Inflate(1, 1);
				using SolidBrush solidBrush = new SolidBrush(ColorScheme.ZentevikGroupsBoxColors.ForeColor);
				e.Graphics.FillRectangle(solidBrush, bounds);
				ControlPaint.DrawBorder(e.Graphics, bounds, solidBrush.Color, ButtonBorderStyle.Solid);
				for (int i = 0; i <= TabCount - 1; i++)
				{
					TabPage tabPage = TabPages[i];
					Rectangle tabRect = GetTabRect(i);
					tabRect = new Rectangle(tabRect.Left + 1, tabRect.Top, tabRect.Width, tabRect.Height + 1);
					if (i == SelectedIndex)
					{
						tabRect.Inflate(0, 1);
					}
					using (SolidBrush brush = new SolidBrush((i == SelectedIndex) ? ColorScheme.ZentevikTabControlColors.SelectedColor : ColorScheme.ZentevikTabControlColors.InactiveColor))
					{
						using GraphicsPath graphicsPath = new GraphicsPath();
						graphicsPath.AddRectangle(tabRect);
						e.Graphics.FillRegion(brush, new Region(graphicsPath));
						using (Pen pen = new Pen(ColorScheme.ZentevikGroupsBoxColors.ForeColor))
						{
							e.Graphics.DrawPath(pen, graphicsPath);
						}
					}
					// Reuses the frame brush to hold the text color for this tab.
					solidBrush.Color = ((SelectedTab == tabPage) ? ColorScheme.ZentevikTabControlColors.ActiveTextColor : ColorScheme.ZentevikTabControlColors.InactiveTextColor);
					if (tabPage.Enabled)
					{
						e.Graphics.DrawString(tabPage.Text, Font, solidBrush, tabRect, format);
					}
					else
					{
						ControlPaint.DrawStringDisabled(e.Graphics, tabPage.Text, Font, tabPage.BackColor, tabRect, format);
					}
					e.Graphics.ResetTransform();
				}
			}
		}

		[EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 78 + 8192)
			{
				NMHDR nMHDR = (NMHDR)Marshal.PtrToStructure(m.LParam, typeof(NMHDR));
				// -552 is TCN_SELCHANGING (TCN_FIRST - 2). A nonzero result cancels the selection
				// change.
				if (nMHDR.code == -550 + -2)
				{
					// Hit-tests the tab under the current mouse pointer, not a tab taken from the
					// message.
					TabPage tabPageAt = GetTabPageAt(PointToClient(Cursor.Position));
					if (tabPageAt != null && !tabPageAt.Enabled)
					{
						m.Result = new IntPtr(1);
						return;
					}
				}
			}
			base.WndProc(ref m);
		}

		private void CheckDisposed()
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		/// <summary>
		/// Scans the tabs in index order and returns the first one whose header contains the point,
		/// or null when none does.
		/// </summary>
		private TabPage GetTabPageAt(Point pt)
		{
			for (int i = 0; i <= TabCount - 1; i++)
			{
				Rectangle tabRect = GetTabRect(i);
				if (tabRect.Contains(pt.X, pt.Y))
				{
					return TabPages[i];
				}
			}
			return null;
		}
	}
}
