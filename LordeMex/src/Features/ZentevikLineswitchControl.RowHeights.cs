/*
 * Five private methods each set the Height of one row style in tableLayoutPanel1, with the row
 * index coming from ltj and the height from mvf(11).
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static LordeMex.Features.ValueLookup;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikLineswitchControl : UserControl
    {
        private void SetRowHeight10()
        {
            // The indexer throws ArgumentOutOfRangeException if ltj returns an index beyond the
            // panel's row styles. Height has an effect only when that row's SizeType is Absolute
            // or Percent.
            tableLayoutPanel1.RowStyles[ltj(10)].Height = mvf(11);
        }

        private void SetRowHeight1()
        {
            tableLayoutPanel1.RowStyles[ltj(1)].Height = mvf(11);
        }

        private void SetRowHeight12()
        {
            tableLayoutPanel1.RowStyles[ltj(12)].Height = mvf(11);
        }

        private void SetRowHeight13()
        {
            tableLayoutPanel1.RowStyles[ltj(13)].Height = mvf(11);
        }

        private void SetRowHeight14()
        {
            tableLayoutPanel1.RowStyles[ltj(14)].Height = mvf(11);
        }
    }
}
