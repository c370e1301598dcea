using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    /// <summary>
    /// Action rules for NFC: scan, virtual device, read and write, all from the shared base.
    /// </summary>
    internal class NfcActionMenuController : ActionMenuController
    {
        internal NfcActionMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
        }
    }
}
