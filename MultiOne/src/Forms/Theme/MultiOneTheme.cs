using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace MultiOne.Forms.Theme
{
    /// <summary>
    /// The dock panel theme of MultiOne: the skin holds the colours of MultiOneColorScheme, and the
    /// factories give flat tabs, captions, splitters and drop indicators drawn in those colours.
    /// </summary>
    public class MultiOneTheme : ThemeBase
    {
        private const int TextPadding = 4;

        public MultiOneTheme()
        {
            Skin = new DockPanelSkin();
            DockPaneStripGradient document = Skin.DockPaneStripSkin.DocumentGradient;
            DockPaneStripToolWindowGradient toolWindow = Skin.DockPaneStripSkin.ToolWindowGradient;
            foreach (DockPaneStripGradient strip in new DockPaneStripGradient[] { document, toolWindow })
            {
                SetColors(strip.DockStripGradient, MultiOneColorScheme.DockStripGradientStartColor, MultiOneColorScheme.DockStripGradientEndColor, LinearGradientMode.Vertical);
                SetColors(strip.ActiveTabGradient, MultiOneColorScheme.ActiveTabGradientStartColor, MultiOneColorScheme.ActiveTabGradientEndColor, MultiOneColorScheme.ActiveTabGradientLinearGradientMode);
                strip.ActiveTabGradient.TextColor = MultiOneColorScheme.ActiveTabGradientTextColor;
                SetColors(strip.InactiveTabGradient, MultiOneColorScheme.InactiveTabGradientStartColor, MultiOneColorScheme.InactiveTabGradientEndColor, LinearGradientMode.Vertical);
                strip.InactiveTabGradient.TextColor = MultiOneColorScheme.InactiveTabGradientTextColor;
            }
            SetColors(toolWindow.ActiveCaptionGradient, MultiOneColorScheme.ActiveCaptionGradientStartColor, MultiOneColorScheme.ActiveCaptionGradientEndColor, LinearGradientMode.Vertical);
            toolWindow.ActiveCaptionGradient.TextColor = MultiOneColorScheme.ActiveCaptionGradientTextColor;
            SetColors(toolWindow.InactiveCaptionGradient, MultiOneColorScheme.InactiveCaptionGradientStartColor, MultiOneColorScheme.InactiveCaptionGradientEndColor, LinearGradientMode.Vertical);
            toolWindow.InactiveCaptionGradient.TextColor = MultiOneColorScheme.InactiveCaptionGradientTextColor;
            SetColors(Skin.AutoHideStripSkin.DockStripGradient, MultiOneColorScheme.DockStripGradientStartColor, MultiOneColorScheme.DockStripGradientEndColor, LinearGradientMode.Vertical);
            SetColors(Skin.AutoHideStripSkin.TabGradient, MultiOneColorScheme.TabGradientStartColor, MultiOneColorScheme.TabGradientEndColor, MultiOneColorScheme.TabGradientLinearGradientMode);
            Skin.AutoHideStripSkin.TabGradient.TextColor = MultiOneColorScheme.TabGradientTextColor;

            // DockPaneFactory and FloatWindowFactory keep the library's own defaults.
            Factories factories = new Factories();
            Extender.AutoHideStripFactory = factories;
            Extender.AutoHideWindowFactory = factories;
            Extender.DockIndicatorFactory = factories;
            Extender.DockOutlineFactory = factories;
            Extender.DockPaneCaptionFactory = factories;
            Extender.DockPaneSplitterControlFactory = factories;
            Extender.DockPaneStripFactory = factories;
            Extender.DockWindowFactory = factories;
            Extender.PaneIndicatorFactory = factories;
            Extender.PanelIndicatorFactory = factories;
            Extender.WindowSplitterControlFactory = factories;
        }

        private static void SetColors(DockPanelGradient gradient, Color start, Color end, LinearGradientMode mode)
        {
            gradient.StartColor = start;
            gradient.EndColor = end;
            gradient.LinearGradientMode = mode;
        }

        private static void Fill(Graphics graphics, DockPanelGradient gradient, Rectangle rectangle)
        {
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, gradient.StartColor, gradient.EndColor, gradient.LinearGradientMode))
                graphics.FillRectangle(brush, rectangle);
        }

        private static int TextLength(IDockContent content, Font font)
        {
            return TextRenderer.MeasureText(content.DockHandler.TabText ?? string.Empty, font).Width + 2 * TextPadding;
        }

        private class Factories : DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockWindowFactory,
            DockPanelExtender.IPaneIndicatorFactory, DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IWindowSplitterControlFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);

            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new DockPanel.AutoHideWindowControl(panel);

            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);

            public DockOutlineBase CreateDockOutline() => new Outline();

            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new PaneCaption(pane);

            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);

            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new PaneStrip(pane);

            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);

            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new Indicator(DockStyle.None);

            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new Indicator(style);

            public SplitterBase CreateSplitterControl(ISplitterHost host) => new WindowSplitter(host);
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState)
            {
            }
        }

        /// <summary>
        /// The splitter between a docked window and the document area; dragging it resizes the window.
        /// </summary>
        private class WindowSplitter : SplitterBase
        {
            private readonly ISplitterHost _host;

            public WindowSplitter(ISplitterHost host)
            {
                _host = host;
                BackColor = MultiOneColorScheme.DockBackColor;
            }

            protected override int SplitterSize => _host.DockPanel.Theme.Measures.SplitterSize;

            protected override void StartDrag()
            {
                _host.DockPanel.BeginDrag(_host, _host.DragControl.RectangleToScreen(Bounds));
            }
        }

        /// <summary>
        /// Drag preview: none is drawn; the drop still goes where the indicators point.
        /// </summary>
        private class Outline : DockOutlineBase
        {
            protected override void OnShow()
            {
            }

            protected override void OnClose()
            {
            }
        }

        /// <summary>
        /// A drop target shown while dragging: one square for a panel edge, or five squares in a cross
        /// (left, top, right, bottom, fill) for a pane.
        /// </summary>
        private class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
        {
            private const int CellSize = 24;
            private readonly Dictionary<DockStyle, Rectangle> _cells = new Dictionary<DockStyle, Rectangle>();
            private DockStyle _status;

            /// <param name="dock">The panel edge; DockStyle.None makes the five-way pane indicator.</param>
            public Indicator(DockStyle dock)
            {
                if (dock == DockStyle.None)
                {
                    _cells[DockStyle.Left] = new Rectangle(0, CellSize, CellSize, CellSize);
                    _cells[DockStyle.Top] = new Rectangle(CellSize, 0, CellSize, CellSize);
                    _cells[DockStyle.Right] = new Rectangle(2 * CellSize, CellSize, CellSize, CellSize);
                    _cells[DockStyle.Bottom] = new Rectangle(CellSize, 2 * CellSize, CellSize, CellSize);
                    _cells[DockStyle.Fill] = new Rectangle(CellSize, CellSize, CellSize, CellSize);
                    Size = new Size(3 * CellSize, 3 * CellSize);
                }
                else
                {
                    _cells[dock] = new Rectangle(0, 0, CellSize, CellSize);
                    Size = new Size(CellSize, CellSize);
                }
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
            }

            public DockStyle Status
            {
                get { return _status; }
                set
                {
                    _status = value;
                    Invalidate();
                }
            }

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    GraphicsPath path = new GraphicsPath();
                    foreach (Rectangle cell in _cells.Values)
                        path.AddRectangle(cell);
                    return path;
                }
            }

            public DockStyle HitTest(Point pt)
            {
                if (!Visible)
                    return DockStyle.None;
                Point point = PointToClient(pt);
                foreach (KeyValuePair<DockStyle, Rectangle> cell in _cells)
                    if (cell.Value.Contains(point))
                        return cell.Key;
                return DockStyle.None;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (KeyValuePair<DockStyle, Rectangle> cell in _cells)
                {
                    Color color = cell.Key == _status ? MultiOneColorScheme.ActiveTabGradientStartColor : MultiOneColorScheme.InactiveTabGradientStartColor;
                    using (SolidBrush brush = new SolidBrush(color))
                        e.Graphics.FillRectangle(brush, cell.Value);
                    e.Graphics.DrawRectangle(Pens.White, cell.Value.X, cell.Value.Y, cell.Value.Width - 1, cell.Value.Height - 1);
                }
            }
        }

        /// <summary>
        /// The caption bar above a docked tool window, showing the active content's caption.
        /// </summary>
        private class PaneCaption : DockPaneCaptionBase
        {
            public PaneCaption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            }

            protected override int MeasureHeight() => Font.Height + 2 * TextPadding;

            protected override void OnPaint(PaintEventArgs e)
            {
                DockPaneStripToolWindowGradient gradient = DockPane.DockPanel.Theme.Skin.DockPaneStripSkin.ToolWindowGradient;
                TabGradient caption = DockPane.IsActivated ? gradient.ActiveCaptionGradient : gradient.InactiveCaptionGradient;
                Fill(e.Graphics, caption, ClientRectangle);
                Rectangle text = new Rectangle(TextPadding, 0, ClientSize.Width - 2 * TextPadding, ClientSize.Height);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, text, caption.TextColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }

        /// <summary>
        /// The tabs of a pane: above the documents, and below tool windows when they share a pane.
        /// </summary>
        private class PaneStrip : DockPaneStripBase
        {
            public PaneStrip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            }

            private DockPaneStripGradient Gradient => Appearance == DockPane.AppearanceStyle.Document
                ? DockPane.DockPanel.Theme.Skin.DockPaneStripSkin.DocumentGradient
                : DockPane.DockPanel.Theme.Skin.DockPaneStripSkin.ToolWindowGradient;

            protected override int MeasureHeight()
            {
                if (Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1)
                    return 0;
                return Font.Height + 2 * TextPadding;
            }

            private void LayoutTabs()
            {
                int x = 0;
                foreach (Tab tab in Tabs)
                {
                    int width = TextLength(tab.Content, Font);
                    tab.Rectangle = new Rectangle(x, 0, width, ClientSize.Height);
                    x += width;
                }
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                LayoutTabs();
                return tab.Rectangle ?? Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                LayoutTabs();
                for (int index = 0; index < Tabs.Count; index++)
                    if (Tabs[index].Rectangle?.Contains(point) == true)
                        return index;
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(DockPane.RectangleToScreen(DockPane.ClientRectangle));
                return path;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                DockPaneStripGradient gradient = Gradient;
                Fill(e.Graphics, gradient.DockStripGradient, ClientRectangle);
                LayoutTabs();
                foreach (Tab tab in Tabs)
                {
                    TabGradient tabGradient = tab.Content == DockPane.ActiveContent ? gradient.ActiveTabGradient : gradient.InactiveTabGradient;
                    Rectangle bounds = tab.Rectangle.Value;
                    Fill(e.Graphics, tabGradient, bounds);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, tabGradient.TextColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }

        /// <summary>
        /// The strips along the panel edges holding the tabs of auto-hidden windows; clicking or
        /// hovering a tab slides its window out.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            private static readonly DockState[] States =
            {
                DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide
            };

            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            }

            protected override int MeasureHeight() => Font.Height + 2 * TextPadding;

            private IEnumerable<(Tab Tab, Rectangle Bounds, bool Vertical)> LayoutTabs()
            {
                foreach (DockState state in States)
                {
                    Rectangle strip = GetTabStripRectangle(state);
                    bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                    int offset = 0;
                    foreach (Pane pane in GetPanes(state))
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int length = TextLength(tab.Content, Font);
                            yield return (tab, vertical
                                ? new Rectangle(strip.X, strip.Y + offset, strip.Width, length)
                                : new Rectangle(strip.X + offset, strip.Y, length, strip.Height), vertical);
                            offset += length;
                        }
                }
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach ((Tab Tab, Rectangle Bounds, bool Vertical) item in LayoutTabs())
                    if (item.Tab == tab)
                        return item.Bounds;
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach ((Tab Tab, Rectangle Bounds, bool Vertical) item in LayoutTabs())
                    if (item.Bounds.Contains(point))
                        return item.Tab.Content;
                return null;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                AutoHideStripSkin skin = DockPanel.Theme.Skin.AutoHideStripSkin;
                Fill(e.Graphics, skin.DockStripGradient, ClientRectangle);
                foreach ((Tab Tab, Rectangle Bounds, bool Vertical) item in LayoutTabs())
                {
                    Rectangle bounds = item.Bounds;
                    Fill(e.Graphics, skin.TabGradient, bounds);
                    e.Graphics.DrawRectangle(Pens.White, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    // Side strips draw their text turned a quarter; the graphics are turned rather
                    // than using StringFormatFlags.DirectionVertical, which Mono does not draw.
                    GraphicsState saved = e.Graphics.Save();
                    e.Graphics.TranslateTransform(item.Vertical ? bounds.Right : bounds.Left, bounds.Top);
                    if (item.Vertical)
                        e.Graphics.RotateTransform(90);
                    Rectangle text = item.Vertical ? new Rectangle(0, 0, bounds.Height, bounds.Width) : new Rectangle(0, 0, bounds.Width, bounds.Height);
                    using (SolidBrush brush = new SolidBrush(skin.TabGradient.TextColor))
                    using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        e.Graphics.DrawString(item.Tab.Content.DockHandler.TabText, Font, brush, text, format);
                    e.Graphics.Restore(saved);
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }
    }
}
