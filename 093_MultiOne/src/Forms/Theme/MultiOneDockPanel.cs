using WeifenLuo.WinFormsUI.Docking;

namespace MultiOne.Forms.Theme
{
    public class MultiOneDockPanel : DockPanel
    {
        public MultiOneDockPanel()
        {
            // The back colour is set before the theme is assigned.
            DockBackColor = MultiOneColorScheme.DockBackColor;
            Theme = new MultiOneTheme();
        }
    }
}
