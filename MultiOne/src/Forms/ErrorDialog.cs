using System;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary>
    /// Dialog of the crash path: tells the user an error occurred and where the crash log was
    /// written.
    /// </summary>
    internal static class ErrorDialog
    {
        internal static void Show(IWin32Window owner, string errorLogLocation)
        {
            ZentevikMessageBox.Show(owner, Strings.GeneralError + Environment.NewLine + Environment.NewLine + errorLogLocation,
                Strings.GeneralErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
