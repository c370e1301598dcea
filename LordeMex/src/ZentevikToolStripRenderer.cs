/*
 * Draws tool strip items with the colour table passed in, then adds ColorScheme touches: a framed
 * check box, text colours chosen by item state and an outline around selected menu items. Each
 * override lets the base renderer paint first and draws on top of it.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace LordeMex
{
    /// <summary>
    /// Summary description for ZentevikToolStripRenderer.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikToolStripRenderer : ToolStripProfessionalRenderer
    {
        public ZentevikToolStripRenderer(ProfessionalColorTable table) :
            base(table)
        {
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            base.OnRenderItemCheck(e);

            // The base check is covered: the image rectangle is filled with BackgroundColor3,
            // framed in SelectedBackColor and the item's image is drawn into it.
            e.Graphics.FillRectangle(new SolidBrush(ColorScheme.GeneralColors.BackgroundColor3), e.ImageRectangle);
            e.Graphics.DrawRectangle(new Pen(ColorScheme.GeneralColors.SelectedBackColor), e.ImageRectangle);
            e.Graphics.DrawImage(e.Image, e.ImageRectangle);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            base.OnRenderItemText(e);
            ToolStripItem item = e.Item;

            // Drop-down, hovered and pressed items get the dark text colour, items resting on the
            // bar the bright one; the base call has already drawn the text when ForeColor is set
            // here.
            if (item.IsOnDropDown == true || item.Selected == true || item.Pressed == true)
            {
                item.ForeColor = ColorScheme.GeneralColors.TextColorDark;
            }
            else
            {
                item.ForeColor = ColorScheme.GeneralColors.TextColorBright;
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderMenuItemBackground(e);
            ToolStripItem item = e.Item;
            Rectangle rectShadow;

            if (item.Selected == true)
            {
                if (item.IsOnDropDown == true)
                {
                    // For a selected drop-down item 120 wide and 22 high, this gives an outline at
                    // 3,2 sized 109 by 22.
                    rectShadow = new Rectangle(3, 2, item.Width - 11, item.Height - 0);

                    using (Pen penShadow = new Pen(ColorScheme.GeneralColors.BackgroundColor3))
                    {
                        e.Graphics.DrawRectangle(penShadow, rectShadow);
                    }
                }
                else if (item.Pressed == false)
                {
                    // Top-level items get an outline only while hovered and not pressed, offset 2
                    // pixels and as large as the item.
                    rectShadow = new Rectangle(2, 2, item.Width - 0, item.Height - 0);

                    using (Pen penShadow = new Pen(ColorScheme.GeneralColors.SelectedBackColor))
                    {
                        e.Graphics.DrawRectangle(penShadow, rectShadow);
                    }
                }
            }
        }
    }
}
