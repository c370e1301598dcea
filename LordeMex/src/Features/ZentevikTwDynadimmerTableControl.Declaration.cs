using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikTwDynadimmerTableControl : UserControl, IDynadimmerCommon
    {
    }
}
