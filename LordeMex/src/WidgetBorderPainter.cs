using System.Drawing;
using System.Windows.Forms;

namespace LordeMex
{
    /// <summary>
    /// Draws the one-pixel status border the widgets show around themselves: red for an error,
    /// the warning colour for a warning or unknown status, grey while busy, and the plain border
    /// colour otherwise.
    /// </summary>
    internal static class WidgetBorderPainter
    {
        internal static void PaintBorder(Graphics graphics, Rectangle rectangle, BorderStatus status)
        {
            Color color;
            switch (status)
            {
                case BorderStatus.Error:
                case BorderStatus.Invalid:
                case BorderStatus.UnconfirmedError:
                    color = ColorScheme.GeneralColors.StatusBorderError;
                    break;
                case BorderStatus.Warning:
                case BorderStatus.Unknown:
                    color = ColorScheme.GeneralColors.StatusBorderWarning;
                    break;
                case BorderStatus.Busy:
                    color = ColorScheme.GeneralColors.StatusBorderBusy;
                    break;
                default:
                    color = ColorScheme.GeneralColors.StatusBorderNoBorder;
                    break;
            }

            ControlPaint.DrawBorder(graphics, rectangle, color, ButtonBorderStyle.Solid);
        }
    }
}
