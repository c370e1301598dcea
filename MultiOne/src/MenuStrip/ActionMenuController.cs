/*
 * Base for the Actions-menu controllers: each action forwards to a shared controller, Scan to the
 * form controller's network control and the rest to the main controller. Most actions are virtual
 * so a subclass can replace one.
 */
using System.Windows.Forms;
using MultiOne.Forms;
using Utility;

namespace MultiOne.MenuStrip
{
    internal abstract class ActionMenuController : MenuController
    {
        internal ActionMenuController(FormController formControl, MainController mainControl, Control mainForm)
            : base(formControl, mainControl, mainForm)
        {
        }

        internal virtual void Scan()
        {
            FormControl.NetworkControl.Discover();
        }

        internal virtual void Read()
        {
            MainControl.Read();
        }

        internal virtual void Write()
        {
            MainControl.Write();
        }

        internal virtual void WriteNetwork()
        {
            MainControl.WriteNetwork();
        }

        internal virtual void Reset()
        {
            MainControl.Reset();
        }

        /// <summary>
        /// Not virtual, so every subclass adds virtual devices the same way, through the form
        /// controller.
        /// </summary>
        internal void AddVirtualDevice()
        {
            FormControl.AddVirtualDevice();
        }
    }
}
