/*
 * Supplies ColorScheme colours to the professional tool strip renderer in place of its defaults.
 * Each overridden property reads ColorScheme.GeneralColors on every call and keeps no state of its
 * own; properties not overridden keep the ProfessionalColorTable values. Most gradients use one
 * colour for both ends and so paint as flat fills, while the tool strip and its panel shade from
 * BackgroundColor4 to BackgroundColor3.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    /// <summary>
    /// Summary description for ZentevikToolStripColorTable.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikToolStripColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// A menu item held down fills flat with BackgroundColor2, the same colour as the drop-down
        /// background.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor2;
            }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor2;
            }
        }

        /// <summary>
        /// Hovered menu items use SelectedBackColor at both gradient ends and for MenuItemSelected,
        /// giving one flat highlight.
        /// </summary>
        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        public override Color MenuItemSelected
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        /// <summary>
        /// Hovered and pressed buttons share the same flat SelectedBackColor fill and differ only
        /// in the highlight colours further down.
        /// </summary>
        public override Color ButtonSelectedGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        public override Color ButtonPressedGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        public override Color ButtonPressedGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        /// <summary>
        /// The selected highlight stays SelectedBackColor while the pressed highlight switches to
        /// BackgroundColor3, the one overridden value that separates a pressed button from a
        /// hovered one.
        /// </summary>
        public override Color ButtonSelectedHighlight
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        public override Color ButtonPressedHighlight
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor3;
            }
        }

        public override Color ButtonSelectedBorder
        {
            get
            {
                return ColorScheme.GeneralColors.SelectedBackColor;
            }
        }

        /// <summary>
        /// The drop-down background and all three image margin stops share BackgroundColor2, so the
        /// icon margin blends into the menu body.
        /// </summary>
        public override Color ToolStripDropDownBackground
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor2;
            }
        }

        public override Color ImageMarginGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor2;

            }
        }

        public override Color ImageMarginGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor2;
            }
        }

        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor2;
            }
        }

        /// <summary>
        /// Menu and tool strip borders use BackgroundColor4, the same colour ZentevikMenuStrip sets
        /// as its BackColor.
        /// </summary>
        public override Color MenuBorder
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor4;
            }
        }

        public override Color ToolStripBorder
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor4;
            }
        }

        /// <summary>
        /// The tool strip shades from BackgroundColor4 to BackgroundColor3, and the panel behind it
        /// repeats the same pair.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor4;
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor3;
            }
        }

        public override Color ToolStripPanelGradientBegin
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor4;
            }
        }

        public override Color ToolStripPanelGradientEnd
        {
            get
            {
                return ColorScheme.GeneralColors.BackgroundColor3;
            }
        }
    }
}
