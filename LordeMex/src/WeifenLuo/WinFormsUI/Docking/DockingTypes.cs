/*
 * Shared types for a docking layout. A delegate yields a persist string, and another maps such a
 * string back to content. Enums cover alignment, allowed dock areas, document style and tab strip
 * position. Interfaces cover dockable content, drag sources, splitter dragging, nested pane
 * containers and themes applied to a DockPanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    [ComVisible(false)]
    public delegate IDockContent DeserializeDockContent(string persistString);

    [ComVisible(false)]
    public delegate string GetPersistStringCallback();

    [ComVisible(false)]
    public enum DockAlignment
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3,
    }

    /// <summary>
    /// The members are powers of two under Flags, so areas combine; for example, DockLeft |
    /// DockRight is 6. No member is 0, so an empty value has no name. The Editor attribute gives
    /// the property grid a custom editor.
    /// </summary>
    [Serializable]
    [Flags]
    [Editor(typeof(DockAreasEditor), typeof(UITypeEditor))]
    [ComVisible(false)]
    public enum DockAreas
    {
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32,
    }

    [ComVisible(false)]
    public enum DocumentStyle
    {
        DockingMdi = 0,
        DockingWindow = 1,
        DockingSdi = 2,
        SystemMdi = 3,
    }

    [ComVisible(false)]
    public enum DocumentTabStripLocation
    {
        Top = 0,
        Bottom = 1,
    }

    [ComVisible(false)]
    public interface IDockContent
    {
        DockContentHandler DockHandler { get; }
        void OnActivated(EventArgs e);
        void OnDeactivate(EventArgs e);
    }

    [ComVisible(false)]
    public interface IDragSource
    {
        Control DragControl { get; }
    }

    [ComVisible(false)]
    public interface INestedPanesContainer
    {
        DockState DockState { get; }
        Rectangle DisplayingRectangle { get; }
        NestedPaneCollection NestedPanes { get; }
        VisibleNestedPaneCollection VisibleNestedPanes { get; }
        bool IsFloat { get; }
    }

    /// <summary>
    /// It extends IDragSource, so it also supplies DragControl.
    /// </summary>
    [ComVisible(false)]
    public interface ISplitterDragSource : IDragSource
    {
        void BeginDrag(Rectangle rectSplitter);
        void EndDrag();
        bool IsVertical { get; }
        Rectangle DragLimitBounds { get; }
        void MoveSplitter(int offset);
    }

    [ComVisible(false)]
    public interface ITheme
    {
        void Apply(DockPanel dockPanel);
    }
}
