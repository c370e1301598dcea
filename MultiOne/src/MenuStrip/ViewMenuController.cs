/*
 * Handles the View menu by passing the mode selection request straight to
 * MainController.ShowModeSelector, keeping no state of its own.
 */
using MultiOne.Forms;
using System.Windows.Forms;

namespace MultiOne.MenuStrip
{
    internal class ViewMenuController : MenuController
    {
        #region Constructors

        internal ViewMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
        }
        #endregion Constructors

        #region Define Public functions

        internal void ModeSelected()
        {
            MainControl.ShowModeSelector();

        }
        #endregion Public functions
    }
}
