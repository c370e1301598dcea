using System.Windows.Forms;

// 用于忽略没必要的COMVisible警告标识
using System.Runtime.InteropServices;

namespace LordeMex
{
    /// <summary>
    /// A customized toolstrip to replace the standard desiging toolstrip
    /// This is to use the ZentevikToolStripRenderer to draw the background
    /// and GroupBoxTitle alike labels to display the bar name
    /// </summary>
    [ComVisible(false)]
    public class ZentevikToolStrip : ToolStrip
    {
        #region 构造函数
        public ZentevikToolStrip()
        {
            this.InitializeComponent();

            #region 通用的一些Renderer风格的设定
            this.RenderMode = ToolStripRenderMode.Professional;
            // The renderer is assigned after RenderMode, so the custom renderer is the one that
            // stays in effect.
            this.Renderer = new CommonToolStripRenderer(new ZentevikToolStripColorTable());
            // Colours come from the shared scheme so the toolbar matches the rest of the
            // application.
            this.BackColor = ColorScheme.GeneralColors.BackgroundColor4;
            this.ForeColor = ColorScheme.GeneralColors.TextColorBright;
            #endregion
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// 上部工具栏的Renderer，自带了一个左上右角的一个Border
        /// </summary>
        private class CommonToolStripRenderer : ZentevikToolStripRenderer
        {
            public CommonToolStripRenderer(ProfessionalColorTable table) : base(table)
            {
                // Set in the constructor so every toolbar using this renderer gets rounded edges
                // without further setup.
                this.RoundedEdges = true; // 表示上部的工具栏使用一个圆弧的边界
            }

            /// <summary>
            /// Overriding with an empty body means the renderer never draws the outer toolstrip
            /// border; calling the base method here would bring that border back.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                //make no border for toolstrip
            }
        }
    }
}
