using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Automation;


namespace LordeMex
{
  /// <summary>
  /// A customized CheckBox widget.
  /// </summary>
  [ComVisible(false)]
  public class ZentevikCheckBox : UserControl, IWidgetStatus, IRawElementProviderSimple, IToggleProvider
  {
    #region Constants

    private const int BOX_HEIGHT = 8;
    private const int XSPACING = 4;
    private const int CROSS_CENTER_LEFT = 8;
    private const int CROSS_CENTER_TOP = 14;
    private const int WM_GETOBJECT = 0x3D;

    #endregion Constants

    #region Fields

    private string _labelText;
    private bool _checked;
    private RightToLeft _rightToLeft = RightToLeft.No;
    private BorderStatus _borderStatus = BorderStatus.UnconfirmedError;
    private DisplayStyle _style;
    private Bitmap _image;
    private object _childTag;
    private object _parentTag;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ZentevikCheckBox"/> class.
    /// </summary>
    public ZentevikCheckBox() : this(null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ZentevikCheckBox"/> class.
    /// </summary>
    public ZentevikCheckBox(Bitmap image)
    {
      // Repainting is driven by the Layout handler and by invalidation in the setters, not by
      // resize redraw.
      SetStyle(ControlStyles.ResizeRedraw, false);
      TabStop = true;
      // Any layout pass, such as a resize or a text change, triggers a repaint through
      // OnLabelLayout.
      Layout += new LayoutEventHandler(OnLabelLayout);
      AutoSize = true;

      UpdateStyles();
      // The height is set after UpdateStyles; the paint offsets assume a height near 21.
      Height = 21;
      _image = image;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Default font for the widget.
    /// </summary>
    [Category("Appearance"), Description("Font"), DefaultValue(typeof(Font), "Verdana")]
    public 
    override Font Font
    {
      get
      {
        CheckDisposed();
        // The font always comes from the colour scheme, never from this control's own settings.
        return ColorScheme.ZentevikCheckBoxColors.Font; 
      }
      set
      {
        // The font assigned from outside is kept on the base control but not used; the getter
        // always returns the scheme font.
        base.Font = value;
      }
    }

    /// <summary>
    /// Default fore color for the widget.
    /// </summary>
    [Category("Appearance"), Description("Fore Color.")]
    public 
    override Color ForeColor
    {
      get
      {
        CheckDisposed();
        // The fore colour is read-only here and always comes from the colour scheme.
        return ColorScheme.GeneralColors.TextColor;
      }
    }

    /// <summary>
    /// Indicates the direction of the text.
    /// </summary>
    [DefaultValue(typeof(RightToLeft), "No")]
    public RightToLeft RightToLeft
    {
      get
      {
        CheckDisposed();
        return _rightToLeft;
      }
      set
      {
        CheckDisposed();
        _rightToLeft = value;
      }
    }

    /// <summary>
    /// Indicates the display style of the widget.
    /// </summary>
    [DefaultValue(typeof(DisplayStyle), "White")]
    [Description("Choose the colorstyle of the background")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public DisplayStyle Style
    {
      get
      {
        CheckDisposed();
        return _style;
      }
      set
      {
        CheckDisposed();
        _style = value;
      }
    }

    /// <summary>
    /// Gets or sets the text label of the widget.
    /// </summary>
    public string LabelText
    {
      set
      {
        CheckDisposed();
        if (value != _labelText)
        {
          _labelText = value;
          Invalidate();
        }
      }

      get
      {
        CheckDisposed();
        return _labelText;
      }
    }

    /// <summary>
    /// Gets or sets the checked status of the widget.
    /// </summary>
    public bool Checked
    {
      set
      {
        CheckDisposed();
        // The comparison keeps a repeated assignment of the same value from raising
        // CheckChangedEvent or repainting.
        if (value != _checked)
        {
          _checked = value;
          Invalidate();
          // The event is raised after the field is updated and the repaint is queued, so handlers
          // reading Checked see the new value.
          OnCheckChanged(new EventArgs());
        }
      }

      get
      {
        CheckDisposed();
        return _checked;
      }
    }

    /// <summary>
    /// Gets a pointer to the image.
    /// </summary>
    public Bitmap Image
    {
      get
      {
        CheckDisposed();
        return _image;
      }
    }

    /// <summary>
    /// Gets or sets the child object of this widget.
    /// </summary>
    public object ChildTag
    {
      set
      {
        CheckDisposed();
        _childTag = value;
      }

      get
      {
        CheckDisposed();
        return _childTag;
      }
    }

    /// <summary>
    /// Gets or sets the parent object of this widget.
    /// </summary>
    public object ParentTag
    {
      set
      {
        CheckDisposed();
        _parentTag = value;
      }

      get
      {
        CheckDisposed();
        return _parentTag;
      }
    }

    /// <summary>
    /// Status of a widget.
    /// </summary>
    public BorderStatus WidgetStatus
    {
      get
      {
        CheckDisposed();
        return _borderStatus;
      }
      set
      {
        CheckDisposed();
        if (_borderStatus != value)
        {
          _borderStatus = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Gets the ProviderOptions of the <see cref="IRawElementProviderSimple"/>.
    /// </summary>
    public ProviderOptions ProviderOptions { get { CheckDisposed(); return ProviderOptions.ServerSideProvider; } }

    /// <summary>
    /// Gets the host raw element provider.
    /// </summary>
    public IRawElementProviderSimple HostRawElementProvider { get { CheckDisposed(); return AutomationInteropProvider.HostProviderFromHandle(Handle); } }

    /// <summary>
    /// Gets the toggle state of the widget.
    /// </summary>
    /// <returns>A <see cref="ToggleState"/> value that indicates the toggle state of the widget.</returns>
    public ToggleState ToggleState { get { CheckDisposed(); return Checked ? ToggleState.On : ToggleState.Off; } }

    #endregion Properties

    #region IRawElementProviderSimple Members

    public object GetPatternProvider(int patternId)
    {
      CheckDisposed();
      // Only the toggle pattern is exposed; any other pattern id gets null, so clients see no
      // other automation patterns.
      return patternId == TogglePatternIdentifiers.Pattern.Id ? this : null;
    }

    public object GetPropertyValue(int propertyId)
    {
      CheckDisposed();
      if (propertyId == AutomationElementIdentifiers.ClassNameProperty.Id)
      {
        return "checkBoxWidget";
      }
      if (propertyId == AutomationElementIdentifiers.ControlTypeProperty.Id)
      {
        return ControlType.CheckBox.Id;
      }
      if (propertyId == AutomationElementIdentifiers.IsEnabledProperty.Id)
      {
        return Enabled;
      }
      if (propertyId == AutomationElementIdentifiers.IsTogglePatternAvailableProperty.Id)
      {
        return true;
      }
      if (propertyId == AutomationElementIdentifiers.NameProperty.Id)
      {
        return LabelText;
      }
      if (propertyId == AutomationElementIdentifiers.ClickablePointProperty.Id)
      {
        // The clickable point is fixed relative to the control's top-left corner and does not
        // follow the right-to-left layout, so in that mode it lands away from the drawn box.
        return PointToScreen(new Point(11 + CROSS_CENTER_TOP / 2, (Height - CROSS_CENTER_TOP) / 3 + CROSS_CENTER_TOP / 2));
      }
      if (propertyId == AutomationElementIdentifiers.BoundingRectangleProperty.Id)
      {
        return Parent != null ? Parent.RectangleToScreen(Bounds) : Bounds;
      }
      // Properties not listed return null, which lets the host provider from
      // HostRawElementProvider supply their values.
      return null;
    }

    #endregion IRawElementProviderSimple Members

    #region IToggleProvider Members

    /// <summary>
    /// Cycles through the toggle states of the widget.
    /// </summary>
    public void Toggle()
    {
      CheckDisposed();
      // Goes through the Checked setter so an automation toggle repaints and raises
      // CheckChangedEvent exactly like a mouse click.
      Checked = !Checked;
    }

    #endregion IToggleProvider Members

    #region Event Handlers

    /// <summary>
    /// ZentevikCheckBox.OnPaint override.
    /// </summary>
    /// <param name="e">An <see cref="PaintEventArgs">PaintEventArgs</see> object.</param>
    protected 
    override void OnPaint(PaintEventArgs e)
    {
      // Painting is skipped once disposal has begun, because every painting step reads properties
      // that throw ObjectDisposedException after disposal.
      if (!Disposing && !IsDisposed)
      {
        // The order matters: background first, then the box, then the status border, then the
        // text, so each layer is drawn over the one before it.
        PaintBackground(e.Graphics);
        PaintCheckBox(e.Graphics);
        PaintBorder(e.Graphics);
        PaintText(e.Graphics);
        base.OnPaint(e);
      }
    }

    /// <summary>
    /// Paint the small box within a B-Widget control, draw the corresponding border and item.
    /// </summary>
    /// <param name="g">A graphics object corresponding to ZentevikCheckBox</param>
    protected 
    void PaintCheckBox(Graphics g)
    {
      using (GraphicsPath path1 = new GraphicsPath(), 
                          path2 = new GraphicsPath())
      {

        // Box top is a third of the height left after the 14-pixel box; at the default height of
        // 21 this gives (21 - 14) / 3 = 2.
        int top = (Height - 14) / 3; //computed offsets
        if (RightToLeft == RightToLeft.No) //if from left to right
        {
          // CROSS_CENTER_TOP doubles as the box size here, so changing it also resizes the box and
          // shifts the automation clickable point.
          AddBox(path1, new Rectangle(11, top, CROSS_CENTER_TOP, CROSS_CENTER_TOP));
          path2.AddRectangle(new Rectangle(12, top + 3, 1, 1));
        }
        else //if right to left
        {
          // In right-to-left layout the box is mirrored: its right edge sits `top` pixels in from
          // the control's right edge, so it moves with the control's width rather than staying at
          // x = 11.
          AddBox(path1, new Rectangle((Width - CROSS_CENTER_TOP) - top, top, CROSS_CENTER_TOP, CROSS_CENTER_TOP));
          path2.AddRectangle(new Rectangle((Width - CROSS_CENTER_TOP - top + 3), top + 3, 1, 1));
        }

        //draw the background:    
        using (Brush brush = new SolidBrush(this.Enabled ? ColorScheme.GeneralColors.BackgroundColor1 : ColorScheme.GeneralColors.BackgroundColor2))
        {
          g.FillPath(brush, path1); //small box
        }
        //draw the border:
        PaintCheckBoxBorder(g, path1);
        //then draw the check (if there is one!):
        if (Checked)
        {
          PaintCheckItem(g, path1);
        }
      }
    }

    /// <summary>
    /// Adds the small box to the path: a circle for the RadioButton style, a square otherwise.
    /// </summary>
    private void AddBox(GraphicsPath path, Rectangle box)
    {
      if (Style == DisplayStyle.RadioButton)
      {
        path.AddEllipse(box);
      }
      else
      {
        path.AddRectangle(box);
      }
    }

    /// <summary>
    /// A simple function used to draw a B-Widget border.
    /// </summary>
    /// <param name="g">A graphics object corresponding to ZentevikCheckBox.</param>
    /// <param name="path">An object that represents the small square box to draw.</param>
    protected virtual 
    void PaintCheckBoxBorder(Graphics g, GraphicsPath path)
    {
      g.DrawPath(new Pen(ColorScheme.ZentevikCheckBoxColors.CheckBoxColor), path);
    }

    /// <summary>
    /// A check box item must be papeted when a box widget is checked
    /// </summary>
    /// <param name="g">A graphics object corresponding to ZentevikCheckBox.</param>
    /// <param name="path">An object that represents the smallbox to draw.</param>
    protected virtual 
    void PaintCheckItem(Graphics g, GraphicsPath path)
    {
      RectangleF bounds = path.GetBounds();
      Color forecol = Enabled ? ColorScheme.ZentevikCheckBoxColors.CheckColor : ColorScheme.ZentevikCheckBoxColors.InactiveForeColor;
      if (Style == DisplayStyle.RadioButton)
      {
        // A radio button is checked with a filled dot inside its circle.
        g.FillEllipse(new SolidBrush(forecol), bounds.Left + 4, bounds.Top + 4, bounds.Width - 8, bounds.Height - 8);
        return;
      }

      // The check is a filled 10 x 10 square centred in the 14-pixel box, plus four
      // single-pixel corner dots at offsets 1 and 12.
      g.FillRectangle(new SolidBrush(forecol),
                      bounds.Left + (bounds.Width - 5 * 2) / 2,
                      bounds.Top + (bounds.Height - 5 * 2) / 2,
                      5 * 2,
                      5 * 2);
      g.FillRectangle(new SolidBrush(forecol), bounds.Left + 1, bounds.Top + 1, 1, 1);
      g.FillRectangle(new SolidBrush(forecol), bounds.Left + 1, bounds.Top + 12, 1, 1);
      g.FillRectangle(new SolidBrush(forecol), bounds.Left + 12, bounds.Top + 1, 1, 1);
      g.FillRectangle(new SolidBrush(forecol), bounds.Left + 12, bounds.Top + 12, 1, 1);
    }

    /// <summary>
    /// On mouse click's event
    /// </summary>
    /// <param name="e">A <see cref="MouseEventArgs"/> object.</param>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);
      if (e.Button == MouseButtons.Left)
      {
        // The setter already invalidates and raises the event; only the left button toggles.
        Checked = !Checked;
        Invalidate();
      }
    }

    protected 
    override void WndProc(ref Message m)
    {
      // Only the UI Automation root object request is answered with this provider; every other
      // WM_GETOBJECT, and all other messages, go to the base handler so the default accessibility
      // support still works.
      if (m.Msg == WM_GETOBJECT && m.LParam.ToInt32() == AutomationInteropProvider.RootObjectId)
      {
        // Handing `this` back makes the control its own automation element, which is why
        // GetPatternProvider and GetPropertyValue must answer for it.
        m.Result = AutomationInteropProvider.ReturnRawElementProvider(Handle, m.WParam, m.LParam, this);
        return;
      }
      base.WndProc(ref m);
    }

    /// <summary>
    /// Dispose the picture.
    /// </summary>
    /// <param name="disposing">
    /// <para>True to respect the contract</para>
    /// </param>
    protected 
    override void Dispose(bool disposing)
    {
      // The image is disposed whatever the value of `disposing`, so a bitmap passed to the
      // constructor is owned by this control and must not be used by the caller afterwards.
      if (_image != null)
      {
        _image.Dispose();
        _image = null;
      }
      base.Dispose(disposing);
    }

    #endregion Event Handlers

    #region Private Methods

    /// <summary>
    /// Send a ObjectDisposedException if the widget is disposed.
    /// </summary>
    private void CheckDisposed()
    {
      if (IsDisposed)
      {
        // Almost every public member calls this first, so using the control after disposal fails
        // at once instead of drawing or reporting stale state.
        throw new ObjectDisposedException(GetType().Name);
      }
    }

    /// <summary>
    /// Paint the status border of the widget.
    /// </summary>
    /// <param name="g">A graphics object corresponding to ZentevikCheckBox.</param>
    private void PaintBorder(Graphics g)
    {
      WidgetBorderPainter.PaintBorder(g, DisplayRectangle, _borderStatus);
    }

    /// <summary>
    /// Paint the background of the checkbox.
    /// </summary>
    /// <param name="g">A graphics object corresponding to ZentevikCheckBox.</param>
    private void PaintBackground(Graphics g)
    {
      DisplayStyle style = Style;
      Brush brush;
      switch (style)
      {
        case DisplayStyle.Bright:
          brush = new LinearGradientBrush(ClientRectangle,
                                          ColorScheme.GeneralColors.BackgroundColor1,
                                          ColorScheme.GeneralColors.BackgroundColor2,
                                          LinearGradientMode.Horizontal);
          g.FillRectangle(brush, ClientRectangle);
          break; //bright
        case DisplayStyle.Dark:
          brush = new LinearGradientBrush(ClientRectangle,
                                          ColorScheme.GeneralColors.BackgroundColor3,
                                          ColorScheme.GeneralColors.BackgroundColor4,
                                          LinearGradientMode.Horizontal);
          g.FillRectangle(brush, ClientRectangle);
          break; //dark
        case DisplayStyle.White:
          brush = new SolidBrush(ColorScheme.GeneralColors.BackgroundColor1);
          break; //white
        case DisplayStyle.Transparent:
          brush = new SolidBrush(Color.Transparent);
          // Setting BackColor to transparent lets the parent show through when the transparent
          // brush fills the rectangle.
          BackColor = Color.Transparent;
          break;
        default:
          brush = new SolidBrush(ColorScheme.GeneralColors.BackgroundColor1);
          break;
      }
      // For every style the client rectangle is filled once more at this point, so the gradient
      // styles are drawn twice.
      g.FillRectangle(brush, ClientRectangle);
    }

    /// <summary>
    /// Paint the text and the image of the checkbox.
    /// </summary>
    /// <param name="g">A graphics object corresponding to ZentevikCheckBox.</param>
    private void PaintText(Graphics g)
    {
      // x starts at 11 for right-to-left and, for left-to-right, just past the check box so the
      // text does not overlap it.
      int x = 11;
      if (RightToLeft == RightToLeft.No)
      {
        x = 11 + CROSS_CENTER_TOP + XSPACING;
      }
      // Same vertical offset as the box top; text and image are drawn 3 pixels above it.
      int y = (Height - CROSS_CENTER_TOP) / 3;
      // Dark backgrounds switch to the bright text colour so the label stays readable; a disabled
      // control uses the inactive colour for every style.
      Color textColor = Style == DisplayStyle.Dark ? ColorScheme.GeneralColors.TextColorBright : ColorScheme.GeneralColors.TextColor;
      Color brush = Enabled ? textColor : ColorScheme.ZentevikCheckBoxColors.InactiveForeColor;
      if (Image == null)
      {
        //No image, only a string drawn
        g.DrawString(LabelText, Font, new SolidBrush(brush), x, y - 3);
      }
      else
      {
        //Draw the image
        g.DrawImage(Image, new Rectangle(x + 3, y - 3, Image.Width, Image.Height));
        //Draw the string
        g.DrawString(LabelText, Font, new SolidBrush(brush), x + 66, y - 3);
      }
    }

    /// <summary>
    /// If a text is changed, we need to refresh the widget (to fit the text).
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnLabelLayout(object sender, EventArgs e)
    {
      Invalidate();
    }

    /// <summary>
    /// Growing only, the widget keeps the size it was given, as .NET does; Mono would take the
    /// size of its (missing) children, 0 by 0, and a table layout would shrink it out of sight.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize)
    {
      return AutoSizeMode == AutoSizeMode.GrowOnly ? Size : base.GetPreferredSize(proposedSize);
    }

    /// <summary>
    /// The event used when we check/uncheck the widget.
    /// </summary>
    public event EventHandler CheckChangedEvent;
    private void OnCheckChanged(EventArgs e)
    {
      // The null check covers the case where nobody has subscribed.
      if (CheckChangedEvent != null)
      {
        CheckChangedEvent(this, e);
      }
    }

    #endregion Private Methods

    #region Nested DisplayStyle type

    /// <summary>
    /// The widget may be one from these types:
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// White.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Bright.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Dark.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Transparent.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// RadioButton: the box is drawn as a circle, checked with a dot.
    /// </description>
    /// </item>
    /// </list>
    /// </summary>
    public enum DisplayStyle
    {
      White,  //solid color background
      Bright, //bright!
      Dark,   //dark!!
      Transparent,
      CheckBoxWithoutIcon,
      RadioButton,
    };

    #endregion Nested DisplayStyle type
  }
}
