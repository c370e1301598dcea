using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex
{
  /// <summary>
  /// A vertical tab page control.
  /// </summary>
  [ComVisible(false)]
  public class ZentevikVerticalTabControl : UserControl
  {
    private const int TAB_HEIGHT = 23;
    private const int HEADER_PANEL_MARGIN_HORIZONTAL = 10;
    private const string HEADER_PANEL_MODIFIED_SUFFIX = "*";

    #region Properties

    ///<summary>
    /// Collection of pages.
    ///</summary>
    private readonly PageCollection _pageCollection;

    ///<summary>
    /// Mapping of page to tab button.
    ///</summary>
    ///<remarks>
    /// Value of a button could be null if the page does not have a control.
    ///</remarks>
    private readonly Dictionary<Page, ZentevikStatusTab> _statusTabs;

    private bool _enabled;

    private bool _fireEvent;

    private Page _activePage;

    #endregion


    public ZentevikVerticalTabControl()
    {
      // Events are enabled before any page can be added, so activating the first page can raise
      // ActivePageChanged.
      _fireEvent = true;
      InitializeComponent();

      _enabled = true;

      headerPanel.BackColor = ColorScheme.ZentevikVerticalTabControlColors.HeaderBackground;
      headerPanel.Paint += OnHeaderPanelPaint;

      _statusTabs = new Dictionary<Page, ZentevikStatusTab>();
      _pageCollection = new PageCollection();

      _pageCollection.PageAdded += OnPageAdded;
      _pageCollection.PageRemoved += OnPageRemoved;
      _pageCollection.PageChanged += OnPageChanged;
      _pageCollection.PageControlChanged += OnPageControlChanged;
      _pageCollection.PageCollectionCleared += OnPageCollectionCleared;

      _activePage = null;

      Load += OnZentevikVerticalTabControlLoad;
      splitContainer.Paint += OnSplitContainerPaint;
      Resize += OnZentevikVerticalTabControlResize;
      Paint += OnZentevikVerticalTabControlPaint;
    }


    #region Public Event

    /// <summary>
    /// Raised whenever the active page changes.
    /// </summary>
    public event EventHandler<PageChangedEventArgs> ActivePageChanged;

    #endregion

    #region Public Property

    /// <summary>
    /// Is this widget enabled?
    /// </summary>
    public bool Enabled
    {
      get
      {
        VerifyNotDisposed();
        return _enabled;
      }
      set
      {
        // The field is stored on the calling thread, and the panels are only updated through
        // Threading.ExecuteAction on the control's thread.
        VerifyNotDisposed();

        _enabled = value;

        //only perform action in the event thread
        Threading.ExecuteAction(() => EnablePanels(), this);
      }
    }

    /// <summary>
    /// Gets the collection of pages.
    /// </summary>
    public PageCollection Pages
    {
      get
      {
        VerifyNotDisposed();
        return _pageCollection;
      }
    }

    ///<summary>
    /// Gets or sets the page which is currently displayed.
    ///</summary>
    public Page ActivePage
    {
      get
      {
        VerifyNotDisposed();
        return _activePage;
      }
      set
      {
        VerifyNotDisposed();
        Threading.ExecuteAction(() => DoActivatePage(value), this);
      }
    }

    /// <summary>
    /// Gets or sets whether the tab bar is resizable.
    /// </summary>
    public Boolean TabBarResizable
    {
      get
      {
        VerifyNotDisposed();
        return splitContainer.IsSplitterFixed == false;
      }
      set
      {
        VerifyNotDisposed();
        splitContainer.IsSplitterFixed = !value;
      }
    }

    #endregion

    /// <summary>
    /// Suspend firing of event.
    /// </summary>    
    public void Suspend()
    {
      // This only stops ActivePageChanged. Page and collection events and all visual updates still
      // happen.
      _fireEvent = false;
    }

    /// <summary>
    /// Resume firing of event.
    /// </summary>    
    public void Resume()
    {
      _fireEvent = true;
    }

    /// <summary>
    /// Disable or enable all tabs. 
    /// </summary>
    public void EnablezentevikScrollablePanel(bool value)
    {
      zentevikScrollablePanel.Enabled = value;
    }

    #region Private Methods

    private void VerifyNotDisposed()
    {
      if (IsDisposed)
        throw new ObjectDisposedException(GetType().Name);
    }

    private void OnZentevikVerticalTabControlPaint(object sender, PaintEventArgs paintEventArgs)
    {
      splitContainer.Invalidate();
      headerPanel.Invalidate();
    }

    private void OnZentevikVerticalTabControlResize(object sender, EventArgs eventArgs)
    {
      splitContainer.Invalidate();
      headerPanel.Invalidate();
    }

    private void OnSplitContainerPaint(object sender, PaintEventArgs e)
    {
      Graphics graphics = e.Graphics;

      using(Brush tabControlBrush = new SolidBrush(ColorScheme.ZentevikVerticalTabControlColors.HeaderBackground))
      using( Brush pageBrush = new SolidBrush(ColorScheme.ZentevikStatusTabColors.ActiveBackground))
      { 

      Rectangle clipRectangle = e.ClipRectangle;

      // Content pane
      if (clipRectangle.Height > headerPanel.Height)
      {
        graphics.FillRectangle(pageBrush,
            clipRectangle.X, clipRectangle.Y + headerPanel.Height, clipRectangle.Width,
            clipRectangle.Height - headerPanel.Height);

        graphics.FillRectangle(tabControlBrush,
                               clipRectangle.X, clipRectangle.Y,
                               clipRectangle.Width, headerPanel.Height);
      }
      else
      {
        graphics.FillRectangle(tabControlBrush, e.ClipRectangle);
      }
      }
    }

    private void OnPageChanged(object sender, PageChangedEventArgs e)
    {
      Page page = e.Page;
      ZentevikStatusTab tab;

      // Look up the tab of the page
      lock (_statusTabs)
      {
          tab = _statusTabs[page];
      }

      // Update properties
      tab.Name = page.ShortName;
      tab.Label = page.ShortName;
      tab.Status = page.Status;
      tab.Action = page.Action;
      tab.StatusMessage = page.StatusMessage;
      tab.Modified = page.Modified;
      tab.Progress = page.Progress;

      if (page.ProgressStarted)
      {
          tab.ProgressMarqueeStart();
      }
      else
      {
          tab.ProgressMarqueeStop();
      }

      // Only the active page's names and modified flag are drawn in the header, so other pages
      // need no header repaint.
      if (page == _activePage)
      {
          headerPanel.Invalidate();
      }
    }

    private void OnPageControlChanged(object sender, PageControlChangedEventArgs e)
    {
      Page page = e.Page;
      Control oldControl = e.OldControl;
      Control newControl = e.NewControl;

      if (oldControl != null)
          contentPanel.Controls.Remove(oldControl);

      if (newControl != null)
      {
          newControl.Dock = page.ControlDockStyle;
          // A replacement control is shown at once only if its page is active. Otherwise it waits
          // hidden until its page is activated.
          newControl.Visible = (_activePage == page);
          contentPanel.Controls.Add(newControl);
      }

    }

    private void OnPageAdded(object sender, PageChangedEventArgs e)
    {
      ZentevikStatusTab statusTab;
      Dictionary<Page, ZentevikStatusTab> dictionary;

      Page page = e.Page;


      // Add to status tabs page
      statusTab = new ZentevikStatusTab()
      {
          Name = page.ShortName,
          Label = page.ShortName,
          Status = page.Status,
          Action = page.Action,
          StatusMessage = page.StatusMessage,
          Modified = page.Modified,
          Active = false,
          Progress = page.Progress
      };
      statusTab.Click += OnStatusTabClick;
      statusTab.Height = TAB_HEIGHT;
      zentevikScrollablePanel.AddControl(statusTab);

      // Add to dictionary mapping
      dictionary = _statusTabs;
      lock (dictionary)
      {
          _statusTabs.Add(page, statusTab);
      }

      // A disposed control is dropped and the first tab is selected
      if (page.Control != null && page.Control.IsDisposed)
      {
          dictionary = _statusTabs;
          lock (dictionary)
          { 
              // Setting Control to null raises PageControlChanged, whose handler removes the
              // disposed control from the content panel. The lock is re-entrant, so
              // OnStatusTabClick can take it again on this thread.
              page.Control = null;
              // First() cannot fail here, because the tab for this page was added just above.
              KeyValuePair<Page, ZentevikStatusTab> pageKeyedToFirstStatusTab =  _statusTabs.First();
              OnStatusTabClick(pageKeyedToFirstStatusTab.Value, null);
          }
      }

      Control control = page.Control;
      if (control != null)
      {
          control.Dock = page.ControlDockStyle;
          control.Visible = false;
          contentPanel.Controls.Add(control);
      }

      // This is the first page
      // ReSharper disable PossibleMultipleEnumeration
      if (_pageCollection.Count() == 1)
      // ReSharper restore PossibleMultipleEnumeration
      {
          DoActivatePage(page);
      }
    }

    private void OnPageRemoved(object sender, PageChangedEventArgs e)
    {
      Page page = e.Page;
      lock (_statusTabs)
      {
          // The indexer throws if the page has no tab. The null check only covers an entry whose
          // value is null.
          ZentevikStatusTab statusTab = _statusTabs[page];
          if (statusTab == null)
              return;
          statusTab.Click -= OnStatusTabClick;
          zentevikScrollablePanel.RemoveControl(statusTab);
          _statusTabs.Remove(page);
      }
      
      Control control = page.Control;
      if (control != null)
      {
          contentPanel.Controls.Remove(control);
      }


      // Removing a page that is not active leaves the active page as it is.
      if (page != _activePage && _activePage != null)
          return;

      // With no pages left the active page is reset, like clearing, without raising an event.
      if (_pageCollection.Count() == 0)
      {
          _activePage = null;
          headerPanel.Invalidate();
          return;
      }

      // After removing the active page the first remaining page becomes active.
      DoActivatePage(_pageCollection[0]);
    }

    private void OnPageCollectionCleared(object sender, EventArgs eventArgs)
    {
      zentevikScrollablePanel.ClearControls();
      
      lock (_statusTabs)
      {
          foreach (KeyValuePair<Page, ZentevikStatusTab> x in _statusTabs)
          {
              // Remove the event handler of each tab click
              x.Value.Click -= OnStatusTabClick;
              // The marquee is stopped because the tab is dropped without being disposed.
              x.Value.ProgressMarqueeStop();
          }
          _statusTabs.Clear();
      }
      contentPanel.Controls.Clear();
      // No ActivePageChanged event is raised when clearing resets the active page.
      _activePage = null;
      headerPanel.Invalidate();
    }

    private void OnHeaderPanelPaint(object sender, PaintEventArgs e)
    {
      Graphics graphics = e.Graphics;
      Page page = _activePage;
      string longName, extension;
      SizeF longNameSize;

      if (page == null)
          return;

      // Create brushes. A using statement is used to dispose the brushes once we are done painting them.
      using (Brush headerForeBrush = new SolidBrush(ColorScheme.ZentevikVerticalTabControlColors.HeaderForeground))
      {
          // The truncation width leaves a margin on both sides, for example 149 - 10 * 2 = 129
          // pixels for the default header width.
          int rightX = headerPanel.Width - HEADER_PANEL_MARGIN_HORIZONTAL * 2;

          extension = page.Modified ? HEADER_PANEL_MODIFIED_SUFFIX : string.Empty;
          // The modified suffix is passed separately so it is kept when the long name is cut to
          // fit.
          longName = TextTruncation.Truncate(page.LongName, graphics, ColorScheme.ZentevikVerticalTabControlColors.HeaderFont, rightX, extension);
          longNameSize = graphics.MeasureString(longName, ColorScheme.ZentevikVerticalTabControlColors.HeaderFont);
          // The text is centred in the header. For example, text 60 wide in a header 149 wide
          // starts at (int)(74.5 - 30) = 44.
          graphics.DrawString(longName, ColorScheme.ZentevikVerticalTabControlColors.HeaderFont, headerForeBrush,
                              (int)(headerPanel.Width / 2F - longNameSize.Width / 2F),
                              (int)(headerPanel.Height / 2F - longNameSize.Height / 2F)
                              );
      }
    }

    private void OnStatusTabClick(object sender, EventArgs eventArgs)
    {
      Dictionary<Page, ZentevikStatusTab> dictionary = _statusTabs;

      ZentevikStatusTab senderTab = (ZentevikStatusTab)sender;

      Page page;
      lock (dictionary)
      {
          // If no entry holds this tab, the default key is null and DoActivatePage does nothing.
          page = _statusTabs.SingleOrDefault(x=> x.Value == senderTab).Key;
      }

      DoActivatePage(page);
    }

    /// <summary>
    /// The tab list is always enabled here. Only the active page's control follows the Enabled
    /// value, and inactive pages keep whatever state they had.
    /// </summary>
    private void EnablePanels()
    {
      EnablezentevikScrollablePanel(true);
      
      // The control of the active page follows the enabled state of this control
      Control control = ActivePage == null ? null : ActivePage.Control;
      if (control != null)
      {
          ActivePage.Control.Enabled = Enabled;
      }
    }

    /// <summary>
    /// Makes pageToActivate the active page and shows its control.
    /// Disposes the controls of the previously active page.
    /// </summary>
    /// <param name="pageToActivate"></param>
    private void DoActivatePage(Page pageToActivate)
    {
      // The old page is captured before the loop because the loop overwrites _activePage; the
      // comparison after the loop relies on it.
      Page oldPage = _activePage;

      // Return if there is no page to activate
      if (pageToActivate == null)
          return;

      // Update the states of all tabs
      lock (_statusTabs)
      {
          foreach (KeyValuePair<Page, ZentevikStatusTab> pair in _statusTabs)
          {
              Page page = pair.Key;
              ZentevikStatusTab tab = pair.Value;

              // Find the tab to be active
              if (page == pageToActivate)
              {
                  tab.Active = true;

                  // Check if there is a control
                  if (page.Control != null)
                  {
                      // A control disposed on an earlier page switch stays assigned to its page,
                      // so it is skipped here instead of being shown.
                      if(!page.Control.IsDisposed) {
                          page.Control.Visible = true;
                          // The content panel scrolls so that the active control is never shrunk
                          // below its own minimum size.
                          contentPanel.AutoScrollMinSize = page.Control.MinimumSize;
                      }
                  }
                  // _activePage only changes when pageToActivate has a tab, so a page that is not
                  // in the map leaves the active page as it was.
                  _activePage = page;
                  continue;
              }

              // All other tabs are deselected
              tab.Active = false;

              // Check if there is a control
              if (page.Control != null)
              {
                  page.Control.Visible = false;
              }
          }
      }

      // Redraw header
      headerPanel.Invalidate();

      // The active page did not change
      if (oldPage == _activePage)
          EnablezentevikScrollablePanel(true);
      else
      {
          if (oldPage != null)
          {
              // Dispose the controls of the previous page
              if (oldPage.Control != null)
              {
                  // A page that loses activation has its control disposed but still referenced, so
                  // when that page is activated again its control is disposed and is not made
                  // visible.
                  oldPage.DisposeControls();
              }
          }

          RaiseActivePageChanged();
      }
    }

    private void RaiseActivePageChanged()
    {
      EventHandler<PageChangedEventArgs> handler = ActivePageChanged;

      // No one is listening for the event
      if (handler == null)
          return;

      // Firing of the event may be suspended
      if (_fireEvent == false)
          return;

      // The event is raised after the tabs, the visible control and the disposal of the previous
      // control have all been updated.
      handler(this, new PageChangedEventArgs{Page = _activePage});
    }

    private void InitializeComponent()
    {
        splitContainer = new SplitContainer();
        zentevikScrollablePanel = new ZentevikScrollablePanel();
        headerPanel = new Panel();
        contentPanel = new Panel();
        ((System.ComponentModel.ISupportInitialize)(splitContainer)).BeginInit();
        splitContainer.Panel1.SuspendLayout();
        splitContainer.Panel2.SuspendLayout();
        splitContainer.SuspendLayout();
        SuspendLayout();
        // 
        // splitContainer
        // 
        splitContainer.Dock = DockStyle.Fill;
        splitContainer.FixedPanel = FixedPanel.Panel1;
        splitContainer.Location = new Point(0, 0);
        splitContainer.Name = "splitContainer";
        // 
        // splitContainer.Panel1
        // 
        splitContainer.Panel1.Controls.Add(zentevikScrollablePanel);
        // 
        // splitContainer.Panel2
        // 
        splitContainer.Panel2.Controls.Add(headerPanel);
        splitContainer.Panel2.Controls.Add(contentPanel);
        splitContainer.Size = new Size(147, 118);
        splitContainer.SplitterDistance = 148;
        splitContainer.TabIndex = 0;
        // 
        // zentevikScrollablePanel
        // 
        zentevikScrollablePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        zentevikScrollablePanel.BackColor = Color.FromArgb(32, 32, 32);
        zentevikScrollablePanel.Location = new Point(0, 26);
        zentevikScrollablePanel.Name = "zentevikScrollablePanel";
        zentevikScrollablePanel.Size = new Size(148, 91);
        zentevikScrollablePanel.TabIndex = 0;
        // 
        // headerPanel
        // 
        headerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        headerPanel.Location = new Point(0, 0);
        headerPanel.Name = "headerPanel";
        headerPanel.Size = new Size(149, 26);
        headerPanel.TabIndex = 0;
        // 
        // contentPanel
        // 
        contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        contentPanel.AutoScroll = true;
        contentPanel.BackColor = Color.White;
        contentPanel.Location = new Point(0, 26);
        contentPanel.Name = "contentPanel";
        contentPanel.Size = new Size(147, 91);
        contentPanel.TabIndex = 0;
        // 
        // ZentevikVerticalTabControl
        // 
        AutoScaleDimensions = new SizeF(8F, 9F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(splitContainer);
        Name = "ZentevikVerticalTabControl";
        Size = new Size(147, 118);
        splitContainer.Panel1.ResumeLayout(false);
        splitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(splitContainer)).EndInit();
        splitContainer.ResumeLayout(false);
        ResumeLayout(false);

    }

    private void OnZentevikVerticalTabControlLoad(object sender, EventArgs args)
    {
      // The background colour is applied on Load instead of in the constructor.
      BackColor = ColorScheme.ZentevikVerticalTabControlColors.Background;
    }

    #endregion

    #region UI Controls

    private SplitContainer splitContainer;
    private Panel contentPanel;
    private Panel headerPanel;
    private ZentevikScrollablePanel zentevikScrollablePanel;

    #endregion


    #region Child Classes

    ///<summary>
    /// Represents a page.
    ///</summary>
    public class Page : IDisposable
    {
      private string _longName;
      private string _shortName;
      private string _uniqueId;
      private bool _modified;
      private ZentevikStatusTab.TabStatus _status;
      private ZentevikStatusTab.TabAction _action;
      private string _statusMessage;
      private int _progress;
      private bool _progressStarted;

      private Control _control;
      private DockStyle _controlDockStyle;

      public Page()
      {
        _controlDockStyle = DockStyle.Fill;
      }

      ///<summary>
      /// Raised whenever the page is changed.
      ///</summary>
      public event EventHandler<PageChangedEventArgs> PageChanged;

      ///<summary>
      /// Raised whenever the control of the page is changed.
      ///</summary>
      public event EventHandler<PageControlChangedEventArgs> PageControlChanged;

      ///<summary>
      /// Gets whether the page is disposed.
      ///</summary>
      public bool IsDisposed { get; private set; }

      ///<summary>
      /// Gets or sets the unique id.
      ///</summary>
      public string UniqueId
      {
        get
        {
          VerifyNotDisposed();
          return _uniqueId;
        }
        set
        {
          VerifyNotDisposed();
          _uniqueId = value;
          // Each setter raises PageChanged on every assignment, even when the value is unchanged,
          // and the tab is refreshed from all fields each time.
          RaisePageChanged();
        }
      }

      ///<summary>
      /// Gets or sets the long name.
      ///</summary>
      public string LongName
      {
        get
        {
          VerifyNotDisposed();
          return _longName;
        }
        set
        {
          VerifyNotDisposed();
          _longName = value;
          RaisePageChanged();
        }
      }

      ///<summary>
      /// Gets or sets the short name.
      ///</summary>
      public string ShortName
      {
        get
        {
          VerifyNotDisposed();
          return _shortName;
        }
        set
        {
          VerifyNotDisposed();
          _shortName = value;
          RaisePageChanged();
        }
      }

      ///<summary>
      /// Gets or sets whether the page is modified.
      ///</summary>
      public bool Modified
      {
        get
        {
          VerifyNotDisposed();
          return _modified;
        }
        set
        {
          VerifyNotDisposed();
          _modified = value;
          RaisePageChanged();
        }
      }

      ///<summary>
      /// Gets or sets the status of the page.
      ///</summary>
      public ZentevikStatusTab.TabStatus Status
      {
        get
        {
          VerifyNotDisposed();
          return _status;
        }
        set
        {
          VerifyNotDisposed();
          _status = value;
          RaisePageChanged();
        }
      }

      ///<summary>
      /// Gets or sets the action.
      ///</summary>
      public ZentevikStatusTab.TabAction Action
      {
        get
        {
          VerifyNotDisposed();
          return _action;
        }
        set
        {
          VerifyNotDisposed();
          _action = value;
          RaisePageChanged();
        }
      }

      ///<summary>
      /// Gets or sets the status message.
      ///</summary>
      public string StatusMessage
      {
          get
          {
              VerifyNotDisposed();
              return _statusMessage;
          }
          set
          {
              VerifyNotDisposed();
              _statusMessage = value;
              RaisePageChanged();
          }
      }

      ///<summary>
      /// Gets or sets the progress
      ///</summary>
      public int Progress
      {
          get
          {
              VerifyNotDisposed();
              return _progress;
          }
          set
          {
              VerifyNotDisposed();
              // Progress is kept in the range 0 to 100, so 150 is stored as 100 and -5 is stored
              // as 0.
              _progress = Validation.Clip(value, 0, 100);
              RaisePageChanged();
          }
      }

      ///<summary>
      /// Gets or sets whether the progress is to be started.
      ///</summary>
      public bool ProgressStarted
      {
          get
          {
              VerifyNotDisposed();
              return _progressStarted;
          }
          set
          {
              VerifyNotDisposed();
              _progressStarted = value;
              RaisePageChanged();
          }
      }

      ///<summary>
      /// Gets or sets the control of the page.
      ///</summary>
      public Control Control
      {
        get
        {
          VerifyNotDisposed();
          return _control;
        }
        set
        {
          Control oldControl;

          VerifyNotDisposed();
          oldControl = _control;
          // The field is replaced before the event fires, so a handler that reads Control sees the
          // new value.
          _control = value;
          RaisePageControlChanged(oldControl, _control);
        }
      }

      ///<summary>
      /// Gets or sets the dock style of the control.
      ///</summary>
      public DockStyle ControlDockStyle
      {
        get
        {
          VerifyNotDisposed();
          return _controlDockStyle;
        }
        set
        {
          VerifyNotDisposed();
          _controlDockStyle = value;

          // reset dock style of control
          RaisePageControlChanged(_control, _control);
          
        }
      }

      ///<summary>
      /// Disposes the page.
      ///</summary>
      public void Dispose()
      {
        // After Dispose every property accessor throws ObjectDisposedException.
        if (_control != null)
          _control.Dispose();

        IsDisposed = true;
      }

      ///<summary>
      /// Disposes the control.
      ///</summary>
      public void DisposeControls()
      {
        // The control reference is kept after it is disposed, so Control still returns the
        // disposed instance.
        _control.Dispose();
      }

      private void VerifyNotDisposed()
      {
        if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
      }

      private void RaisePageChanged()
      {
        EventHandler<PageChangedEventArgs> handler = PageChanged;
        if (handler == null) return;
        handler(this, new PageChangedEventArgs {Page = this});
      }

      private void RaisePageControlChanged(Control oldControl, Control newControl)
      {
        EventHandler<PageControlChangedEventArgs> handler = PageControlChanged;
        if (handler == null) return;
        handler(this, new PageControlChangedEventArgs {Page = this, OldControl = oldControl, NewControl = newControl});
      }
    }

    ///<summary>
    /// Class for the collection of pages.
    ///</summary>
    public class PageCollection
    {
      private readonly List<Page> _pages = new List<Page>();

      /// <summary>
      /// Raised whenever a page is added.
      /// </summary>
      public event EventHandler<PageChangedEventArgs> PageAdded;

      /// <summary>
      /// Raised whenever a page is removed.
      /// </summary>
      public event EventHandler<PageChangedEventArgs> PageRemoved;

      /// <summary>
      /// Raised whenever a page changes.
      /// </summary>
      public event EventHandler<PageChangedEventArgs> PageChanged;

      /// <summary>
      /// Raised whenever a page control changes.
      /// </summary>
      public event EventHandler<PageControlChangedEventArgs> PageControlChanged;

      /// <summary>
      /// Raised whenever the collection is cleared.
      /// </summary>
      public event EventHandler<EventArgs> PageCollectionCleared;

      ///<summary>
      /// Gets the page.
      ///</summary>
      public Page this[int i]
      {
        get
        {
          lock (_pages)
          {
            return _pages[i];
          }
        }
      }

      ///<summary>
      /// Adds a page.
      ///</summary>
      public void Add(Page page)
      {
        lock (_pages)
        {
          _pages.Add(page);
          page.PageChanged += OnPageChanged;
          page.PageControlChanged += OnPageControlChanged;
        }
        // The event is raised after the lock is released, so handler work does not run while the
        // list is locked.
        RaisePageAdded(page);
      }

      ///<summary>
      /// Removes the page.
      ///</summary>
      public void Remove(Page page)
      {
        lock (_pages)
        {
          // The page's handlers are detached and PageRemoved is raised whether or not the page was
          // in the list.
          _pages.Remove(page);
          page.PageChanged -= OnPageChanged;
          page.PageControlChanged -= OnPageControlChanged;
        }
        RaisePageRemoved(page);
      }

      ///<summary>
      /// Gets the count.
      ///</summary>
      /// <returns></returns>
      public int Count()
      {
        lock (_pages)
        {
          return _pages.Count;
        }
      }

      ///<summary>
      /// Clears.
      ///</summary>
      public void Clear()
      {
        lock (_pages)
        {
          // Handlers are detached before the list is emptied so that cleared pages no longer
          // forward events. The pages themselves are not disposed.
          foreach(Page page in _pages) {
            page.PageChanged -= OnPageChanged;
            page.PageControlChanged -= OnPageControlChanged;
          }
          _pages.Clear();
        }
        RaisePageCollectionCleared();
      }

      private void OnPageChanged(object sender, PageChangedEventArgs e)
      {
        // The page from the sender is forwarded, not e.Page. The two are the same for events
        // raised by Page.
        RaisePageChanged((Page) sender);
      }

      private void OnPageControlChanged(object sender, PageControlChangedEventArgs e)
      {
        RaisePageControlChanged((Page) sender, e.OldControl, e.NewControl);
      }

      private void RaisePageAdded(Page page)
      {
        EventHandler<PageChangedEventArgs> handler = PageAdded;
        if (handler == null) return;
        handler(this, new PageChangedEventArgs {Page = page});
      }

      private void RaisePageRemoved(Page page)
      {
        EventHandler<PageChangedEventArgs> handler = PageRemoved;
        if (handler == null) return;
        handler(this, new PageChangedEventArgs {Page = page});
      }

      private void RaisePageChanged(Page page)
      {
        EventHandler<PageChangedEventArgs> handler = PageChanged;
        if (handler == null) return;
        handler(this, new PageChangedEventArgs {Page = page});
      }

      private void RaisePageControlChanged(Page page, Control oldControl, Control newControl)
      {
        EventHandler<PageControlChangedEventArgs> handler = PageControlChanged;
        if (handler == null) return;
        handler(this, new PageControlChangedEventArgs {Page = page, OldControl = oldControl, NewControl = newControl});
      }

      private void RaisePageCollectionCleared()
      {
        EventHandler<EventArgs> handler = PageCollectionCleared;
        if (handler == null) return;
        handler(this, new EventArgs());
      }
    }

    public class PageChangedEventArgs : EventArgs
    {

      ///<summary>
      /// Gets or sets the page.
      ///</summary>
      public Page Page { get; set; }
    }

    public class PageControlChangedEventArgs : EventArgs
    {

      ///<summary>
      /// Gets or sets the page.
      ///</summary>
      public Page Page { get; set; }

      ///<summary>
      /// Gets or sets the old control.
      ///</summary>
      public Control OldControl { get; set; }

      ///<summary>
      /// Gets or sets the new control.
      ///</summary>
      public Control NewControl { get; set; }
    }

    #endregion
  }
}
