/*
 * Base for the menu controllers. It stores the form controller, main controller and main window
 * given at construction so subclasses can forward menu actions to them.
 */
using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal class MenuController
    {
        internal MenuController(FormController formControl, MainController mainControl, Control mainForm)
        {
            FormControl = formControl;
            MainControl = mainControl;
            MainForm = mainForm;
        }

        protected FormController FormControl { get; set; }
        protected MainController MainControl { get; set; }
        protected Control MainForm { get; set; }
    }
}
