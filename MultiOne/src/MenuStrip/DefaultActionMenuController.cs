/*
 * Concrete action controller with no overrides, used for protocols that have no dedicated one. It
 * keeps every base action unchanged.
 */
using System.Windows.Forms;
using MultiOne.Forms;

namespace MultiOne.MenuStrip
{
    internal class DefaultActionMenuController : ActionMenuController
    {
        public DefaultActionMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
        }
    }
}
