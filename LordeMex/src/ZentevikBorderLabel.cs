using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    /// <summary>
    /// A label inside a one-pixel frame whose colour shows the widget status.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikBorderLabel : UserControl, IWidgetStatus
    {
        private readonly Label _label = new Label();
        private BorderStatus _borderStatus;

        public ZentevikBorderLabel()
        {
            Padding = new Padding(1);
            BackColor = ColorScheme.GeneralColors.BackgroundColor1;
            _label.Dock = DockStyle.Fill;
            _label.ForeColor = ColorScheme.GeneralColors.TextColor;
            _label.Font = ColorScheme.GeneralColors.DefaultFont;
            Controls.Add(_label);
        }

        /// <summary>The inner label that holds the text.</summary>
        public Label Label
        {
            get { return _label; }
        }

        public BorderStatus WidgetStatus
        {
            get { return _borderStatus; }
            set
            {
                if (_borderStatus != value)
                {
                    _borderStatus = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Color color;
            switch (_borderStatus)
            {
                case BorderStatus.Busy:
                    color = ColorScheme.GeneralColors.StatusBorderBusy;
                    break;
                case BorderStatus.Error:
                    color = ColorScheme.GeneralColors.StatusBorderError;
                    break;
                case BorderStatus.Warning:
                    color = ColorScheme.GeneralColors.StatusBorderWarning;
                    break;
                default:
                    color = ColorScheme.GeneralColors.StatusBorderNoBorder;
                    break;
            }

            using (var pen = new Pen(color))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
