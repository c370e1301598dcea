// Stands in for the IOLab UI elements (namespace IOLab.UI_Elements): the dialog in which the user
// picks a DALI interface. No window is shown here: the one interface there is, the simulated
// DaliBuster2, is picked when it is connected, and the dialog counts as cancelled when it is not.
using System.Linq;
using System.Windows.Forms;
using IOLab.Dali;
using IOLab.DaliBuster2Driver;

namespace IOLab.UI_Elements
{
    public static class Dialogs
    {
        /// <summary>settingsFile would keep the user's last choice; nothing is kept here.</summary>
        public static DialogResult DaliSelectionDialog(string settingsFile, ref IDali dali)
        {
            var devices = DaliBuster2CommStack.GetHidDevices();
            if (devices.Count == 0)
                return DialogResult.Cancel;
            dali = DaliFactory.Instance.GetIDali("IOLab-DaliBuster2:" + devices.Keys.First());
            return dali == null ? DialogResult.Cancel : DialogResult.OK;
        }
    }
}
