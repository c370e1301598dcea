/*
 * A menu strip that takes its look from ColorScheme: on construction it switches to a
 * ZentevikToolStripRenderer fed by a ZentevikToolStripColorTable and sets its back and fore
 * colours from the general colours.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    /// <summary>
    /// Summary description for ZentevikMenuStrip.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikMenuStrip : MenuStrip
    {
        public ZentevikMenuStrip()
        {
            InitializeComponent();
            ApplyColorScheme();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        #region Color scheme

        private void ApplyColorScheme()
        {
            RenderMode = ToolStripRenderMode.System;
            // Assigning Renderer replaces the System render mode set just above, so items draw
            // with the custom colour table.
            Renderer = new ZentevikToolStripRenderer(new ZentevikToolStripColorTable());
            BackColor = ColorScheme.GeneralColors.BackgroundColor4;
            ForeColor = ColorScheme.GeneralColors.TextColorBright;
        }

        #endregion
    }
}
