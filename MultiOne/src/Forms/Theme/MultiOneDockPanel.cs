using System.Linq;
using System.Windows.Forms;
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

        /// <summary>
        /// The auto-hide strip spans the whole panel and relies on its Region to show only the edges;
        /// Mono ignores a child control's Region, so the strip stays behind the dock windows, which
        /// the panel adds after it.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (AutoHideStripBase strip in Controls.OfType<AutoHideStripBase>().ToList())
                if (Controls.GetChildIndex(strip) != Controls.Count - 1)
                    strip.SendToBack();
        }
    }
}
