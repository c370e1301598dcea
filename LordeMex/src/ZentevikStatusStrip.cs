/*
 * Status strip that styles itself when constructed, taking its colours from the shared colour
 * scheme and drawing through a custom toolstrip renderer.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
  [ComVisible(false)]
  public class ZentevikStatusStrip : StatusStrip
  {
    public ZentevikStatusStrip()
    {
      SetupStatusStrip();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    private void SetupStatusStrip()
    {
      ForeColor = ColorScheme.GeneralColors.TextColorBright;
      // Order matters here: assigning Renderer afterwards switches RenderMode to Custom, while
      // setting System after it would replace the custom renderer.
      RenderMode = ToolStripRenderMode.System;
      Renderer = new ZentevikToolStripRenderer(new ZentevikToolStripColorTable());
      BackColor = ColorScheme.GeneralColors.BackgroundColor4;
    }
  }
}
