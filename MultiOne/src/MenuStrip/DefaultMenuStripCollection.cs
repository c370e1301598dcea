/*
 * Menu-strip collection used when the selected protocol has no dedicated collection. It adds
 * nothing to the base class and only passes its controllers, the application state, and the
 * existing menus and toolbar through. Unlike the Art-Net collection it accepts any
 * ToolsMenuController.
 */
using System.Windows.Forms;
using MultiOne.Forms;
using LordeMex;
using Utility;


namespace MultiOne.MenuStrip
{
    internal class DefaultMenuStripCollection : MenuStripCollection
    {
        public DefaultMenuStripCollection(FileMenuController fileMenuController,
            DefaultActionMenuController defaultActionMenuController, ViewMenuController viewMenuController,
            ToolsMenuController toolsMenuController, HelpMenuController helpMenuController, ApplicationState state,
            MainController mainControl, FormController formController, ToolStrip toolStrip, ToolStripMenuItem actionsMenu,
            ToolStripMenuItem fileMenu, ToolStripMenuItem toolsMenu, ToolStripMenuItem viewMenu,
            ToolStripMenuItem helpMenu)
            : base(
                fileMenuController, defaultActionMenuController, viewMenuController, toolsMenuController, helpMenuController,
                state, mainControl, formController, toolStrip, actionsMenu, fileMenu, toolsMenu, viewMenu, helpMenu)
        {
        }
    }
}
