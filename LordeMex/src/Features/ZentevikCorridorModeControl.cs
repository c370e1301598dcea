/*
 * Lets the user view and edit corridor-mode lighting settings: a normal level, a background level,
 * a fade time, a fade delay time, a prolong time and an activation time. Each setting lives in a
 * slider, and status decorators attach a status message to each slider. The public properties wrap
 * those sliders. A GraphControl plots a fixed eight-point light-level profile built from the
 * normal level, background level and fade time. Dragging that plot writes the three values back
 * through the same properties, and moving those sliders rebuilds the plot. _suspendEvents and
 * unhooking GraphChanged stop the two directions from feeding each other, and every change ends by
 * raising ValuesChanged.
 */
namespace LordeMex.Features
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using FeatureGenerics;
  using Utility;

  /// <summary>
  /// User control for P500 Corridor mode settings.
  /// </summary>
  [ComVisible(false)]
  public partial class ZentevikCorridorModeControl : UserControl
  {
    /// <summary>
    /// Limit of Y dimension.
    /// </summary>
    private const int MAX_Y = 100;

    /// <summary>
    /// Min limit of Y dimension.
    /// </summary>
    private const int MIN_Y = 0;

    /// <summary>
    /// Maximum limit of X dimension.
    /// </summary>
    private const int MAX_X = 220;

    /// <summary>
    /// Minimum limit of X dimension.
    /// </summary>
    private const int MIN_X = 0;

    /// <summary>
    /// Activation time plotting limit.
    /// </summary>
    private const int ACTIVATION_PLOT_TIME = 10;

    /// <summary>
    /// ON time plotting limit.
    /// </summary>
    private const int ON_PLOT_TIME = 100;

    /// <summary>
    /// Prolong time plotting limit.
    /// </summary>
    private const int PROLONG_PLOT_TIME = 100;

    /// <summary> Graph control. </summary>
    private readonly GraphControl _graphControl;

    /// <summary> Normal level decorator. </summary>
    private readonly ZentevikStatusDecorator _normalLevelDecorator;

    /// <summary> Background level decorator. </summary>
    private readonly ZentevikStatusDecorator _backgroundLevelDecorator;

    /// <summary> Fade delay time decorator. </summary>
    private readonly ZentevikStatusDecorator _fadeDelayTimeDecorator;

    /// <summary> Fade time decorator. </summary>
    private readonly ZentevikStatusDecorator _fadeTimeDecorator;

    /// <summary> Prolong time level decorator. </summary>
    private readonly ZentevikStatusDecorator _prolongTimeDecorator;

    /// <summary> Activation time decorator. </summary>
    private readonly ZentevikStatusDecorator _activationTimeDecorator;

    /// <summary> Are the fade delay time controls shown. </summary>
    private bool _hasFadeDelayTime;

    /// <summary> Flag for suspend update option in event handlers. </summary>
    private bool _suspendEvents;

    /// <summary> Is enabling of the feature allowed. </summary>
    private bool _enablingAllowed;

    /// <summary> Is configuring of the feature allowed. </summary>
    private bool _configuringAllowed;

    /// <summary>
    /// Panel for the 'arc-power versus time' plotting.
    /// </summary>
    private Panel plotPanel;

    /// <summary>
    /// Outer grid with three rows: the enable checkbox, the plot panel and the settings grid. The
    /// last two span both columns.
    /// </summary>
    private TableLayoutPanel tableLayoutPanel1;

    /// <summary>
    /// Settings grid with labels in column 0, sliders in column 1 and the prolong-infinite checkbox
    /// in column 2. UpdateAccessState enables or disables the whole grid at once from
    /// _configuringAllowed.
    /// </summary>
    private TableLayoutPanel tableLayoutPanel2;

    /// <summary>
    /// When checked, the prolong time slider is disabled and the graph shows a reference line at
    /// the background level.
    /// </summary>
    private ZentevikCheckBox prolongInfiniteCheckBox;

    /// <summary>
    /// Holds an arc power value, not a light level; UpdateGraph converts it with
    /// Dali.ArcPowerToLightLevel before plotting it as the height of the normal-level segment.
    /// </summary>
    private ZentevikSlider normLevelSlider;

    /// <summary>
    /// Visibility and enabled state follow HasFadeDelayTime; its value is not plotted and only
    /// raises ValuesChanged.
    /// </summary>
    private ZentevikSlider fadeDelayTimeSlider;

    /// <summary>
    /// Arc power value whose converted light level sets the height of the graph's right segment and
    /// of the reference line.
    /// </summary>
    private ZentevikSlider backGroundLevelSlider;

    private ZentevikLabel normLevelLabel;

    private ZentevikLabel backGroundLabel;

    private ZentevikLabel fadeTimeLabel;

    /// <summary>
    /// Index value that sets the width of the fade segment in the graph; its Maximum of 66 matches
    /// the clamp in ONGraphControl_GraphChanged.
    /// </summary>
    private ZentevikSlider fadeTimeSlider;

    private ZentevikLabel prolongTimeLabel;

    /// <summary>
    /// Its value is never plotted; the graph always draws the prolong segment PROLONG_PLOT_TIME
    /// wide.
    /// </summary>
    private ZentevikSlider prolongTimeSlider;

    /// <summary>
    /// Its value is never plotted; the graph always places the rise at ACTIVATION_PLOT_TIME.
    /// </summary>
    private ZentevikSlider activationTimeSlider;

    private ZentevikLabel activationTimeLabel;

    private ZentevikLabel fadeDelayTimeLabel;

    /// <summary>
    /// Drives the enabled state of the graph and every slider in OnCorridorEnableCheckChanged,
    /// while its own Enabled follows _enablingAllowed.
    /// </summary>
    private ZentevikCheckBox corridorEnableCheckBox;

    private ZentevikTrackBar trackBar;

    /// <summary>
    /// Initializes a new instance of the <see cref="ZentevikCorridorModeControl"/> class.
    /// </summary>
    public ZentevikCorridorModeControl()
    {
      // The access flags start as true so that a newly created control is fully editable until a
      // caller restricts it.
      _hasFadeDelayTime = true;
      _enablingAllowed = true;
      _configuringAllowed = true;

      // Must run before anything below, because the graph is placed in plotPanel and the
      // decorators wrap sliders that InitializeComponent creates.
      InitializeComponent();

      // The plot spans MIN_X..MAX_X horizontally and MIN_Y..MAX_Y vertically, and UpdateGraph
      // builds its points within those limits.
      _graphControl = new GraphControl(
        MIN_X,
        MAX_X,
        MIN_Y,
        MAX_Y,
        13,
        13,
        string.Empty,
        Strings.SliderMark,
        PlotStyle.Points,
        true,
        true,
        ColorScheme.ZentevikGraphControlColors.DarkColor,
        ColorScheme.ZentevikGraphControlColors.BrightColor);
      _graphControl.Dock = DockStyle.Fill;
      // With X editing off and both axes fixed, the user mainly changes point heights; the fade
      // width still changes through the center hinge's MinX/MaxX range set in UpdateGraph.
      _graphControl.XEnabled = false;
      _graphControl.XFixed = true;
      _graphControl.YFixed = true;
      _graphControl.MinXDistance = 0;
      // A snap distance of 1 on both axes matches the integer rounding that
      // ONGraphControl_GraphChanged applies to dragged points.
      _graphControl.SnapDistanceY = 1;
      _graphControl.SnapDistanceX = 1;
      // This subscription is temporarily removed around SetGraphPoints in UpdateGraph, so only
      // user edits of the plot reach the handler.
      _graphControl.GraphChanged += ONGraphControl_GraphChanged;

      plotPanel.Controls.Add(_graphControl);

      // One decorator per slider holds the status message shown for that slider; the
      // *StatusMessage properties read and write these, and Dispose releases them.
      _normalLevelDecorator = new ZentevikStatusDecorator(normLevelSlider);
      _backgroundLevelDecorator = new ZentevikStatusDecorator(backGroundLevelSlider);
      _fadeDelayTimeDecorator = new ZentevikStatusDecorator(fadeDelayTimeSlider);
      _fadeTimeDecorator = new ZentevikStatusDecorator(fadeTimeSlider);
      _prolongTimeDecorator = new ZentevikStatusDecorator(prolongTimeSlider);
      _activationTimeDecorator = new ZentevikStatusDecorator(activationTimeSlider);
    }

    /// <summary>
    /// Enabled/Disabled value changed event.
    /// </summary>
    public event EventHandler ValuesChanged;

    /// <summary>
    /// Gets or sets feature enabled check box Checked property.
    /// </summary>
    public bool FeatureEnabled
    {
      get
      {
        // Every property accessor starts with this check, so using the control after disposal
        // throws ObjectDisposedException instead of touching released child controls.
        CheckDisposed();
        return corridorEnableCheckBox.Checked;
      }

      set
      {
        CheckDisposed();
        // Setters never assign child controls directly but pass the assignment to
        // Threading.ExecuteAction together with this control; all other setters here follow the
        // same pattern.
        Threading.ExecuteAction(() => corridorEnableCheckBox.Checked = value, this);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [prolong time infinite].
    /// </summary>
    public bool ProlongTimeInfinite
    {
      get
      {
        CheckDisposed();
        return prolongInfiniteCheckBox.Checked;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => prolongInfiniteCheckBox.Checked = value, this);
      }
    }

    /// <summary>
    /// Gets or sets normal level slider minimum value.
    /// </summary>
    public int NormalLevelMinValue
    {
      get
      {
        CheckDisposed();
        return normLevelSlider.Minimum;
      }

      set
      {
        CheckDisposed();
        // This minimum also becomes the MinY of the normal-level graph points, but only from the
        // next UpdateGraph call; setting it does not rebuild the graph.
        Threading.ExecuteAction(() => normLevelSlider.Minimum = value, this);
      }
    }

    /// <summary>
    /// Gets or sets normal level slider value.
    /// </summary>
    public int NormalLevel
    {
      get
      {
        CheckDisposed();
        // Returns arc power units as held by the slider; the graph and the slider unit text show
        // the converted light level instead.
        return normLevelSlider.Value;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => normLevelSlider.Value = value, this);
      }
    }

    /// <summary>
    /// Gets or sets normal level slider control status.
    /// </summary>
    public BorderStatus NormalLevelStatus
    {
      get
      {
        CheckDisposed();
        // Border status shown around the slider, kept separate from the tooltip text held by the
        // decorator.
        return normLevelSlider.WidgetStatus;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => normLevelSlider.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// Gets or sets normal level slider tooltip message.
    /// </summary>
    public string NormalLevelStatusMessage
    {
      get
      {
        CheckDisposed();
        // The message is stored in the decorator rather than in the slider, so it is reached
        // through _normalLevelDecorator.
        return _normalLevelDecorator.StatusMessage;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _normalLevelDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets background level slider value.
    /// </summary>
    public int BackGroundLevel
    {
      get
      {
        CheckDisposed();
        return backGroundLevelSlider.Value;
      }

      set
      {
        CheckDisposed();
        // Order matters: the graph is first rebuilt from the current state, then the slider is
        // set, which normally triggers OnBackGroundLevelSliderValueChanged and a second rebuild,
        // and finally the reference line is drawn at the new level if prolong is infinite.
        // UpdateGraph does nothing when it runs while _suspendEvents is set, as happens during
        // ONGraphControl_GraphChanged.
        Threading.ExecuteAction(() => UpdateGraph(), this);
        Threading.ExecuteAction(() => backGroundLevelSlider.Value = value, this);
        Threading.ExecuteAction(() => UpdateReferenceLines(prolongInfiniteCheckBox.Checked), this);
      }
    }

    /// <summary>
    /// Gets or sets background level slider minimum value.
    /// </summary>
    public int BackgroundLevelMinValue
    {
      get
      {
        CheckDisposed();
        return backGroundLevelSlider.Minimum;
      }

      set
      {
        CheckDisposed();
        // Converted to a light level, this minimum bounds how low the three background-level graph
        // points can be dragged; it takes effect on the next UpdateGraph.
        Threading.ExecuteAction(() => backGroundLevelSlider.Minimum = value, this);
      }
    }

    /// <summary>
    /// Gets or sets background level slider control status.
    /// </summary>
    public BorderStatus BackgroundLevelStatus
    {
      get
      {
        CheckDisposed();
        return backGroundLevelSlider.WidgetStatus;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => backGroundLevelSlider.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// Gets or sets background level slider tooltip message.
    /// </summary>
    public string BackgroundLevelStatusMessage
    {
      get
      {
        CheckDisposed();
        return _backgroundLevelDecorator.StatusMessage;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _backgroundLevelDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets fade delay time slider value.
    /// </summary>
    public int FadeDelayTime
    {
      get
      {
        CheckDisposed();
        // The fade delay value has no place in the plotted profile.
        return fadeDelayTimeSlider.Value;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => fadeDelayTimeSlider.Value = value, this);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether has fade delay time.
    /// </summary>
    public bool HasFadeDelayTime
    {
      get
      {
        CheckDisposed();
        return _hasFadeDelayTime;
      }

      set
      {
        CheckDisposed();
        // The check skips the four UI updates when the value does not change; otherwise the slider
        // and its label are enabled and shown, or disabled and hidden, together.
        if (_hasFadeDelayTime != value)
        {
          _hasFadeDelayTime = value;
          Threading.ExecuteAction(() => fadeDelayTimeSlider.Enabled = value, this);
          Threading.ExecuteAction(() => fadeDelayTimeSlider.Visible = value, this);
          Threading.ExecuteAction(() => fadeDelayTimeLabel.Enabled = value, this);
          Threading.ExecuteAction(() => fadeDelayTimeLabel.Visible = value, this);
        }
      }
    }

    /// <summary>
    /// Gets or sets fade delay time slider control status.
    /// </summary>
    public BorderStatus FadeDelayTimeStatus
    {
      get
      {
        CheckDisposed();
        return fadeDelayTimeSlider.WidgetStatus;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => fadeDelayTimeSlider.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// Gets or sets fade delay time slider tooltip message.
    /// </summary>
    public string FadeDelayTimeStatusMessage
    {
      get
      {
        CheckDisposed();
        return _fadeDelayTimeDecorator.StatusMessage;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _fadeDelayTimeDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets fade time slider value.
    /// </summary>
    public int FadeTime
    {
      get
      {
        CheckDisposed();
        return fadeTimeSlider.Value;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => fadeTimeSlider.Value = value, this);
        // The unit text depends on the value, so it is recomputed here as well as in
        // OnFadeTimeSliderValueChanged; for example, an index whose fade lasts over 5 seconds gets
        // a "(n sec/step)" suffix.
        Threading.ExecuteAction(() => fadeTimeSlider.Unit = GetFadeTimeUnit(value), this);
      }
    }

    /// <summary>
    /// Gets or sets fade time slider control status.
    /// </summary>
    public BorderStatus FadeTimeStatus
    {
      get
      {
        CheckDisposed();
        return fadeTimeSlider.WidgetStatus;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => fadeTimeSlider.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// Gets or sets fade time slider tooltip message.
    /// </summary>
    public string FadeTimeStatusMessage
    {
      get
      {
        CheckDisposed();
        return _fadeTimeDecorator.StatusMessage;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _fadeTimeDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets prolong time slider value.
    /// </summary>
    public int ProlongTime
    {
      get
      {
        CheckDisposed();
        // Reported to callers only; UpdateGraph uses the fixed PROLONG_PLOT_TIME instead.
        return prolongTimeSlider.Value;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => prolongTimeSlider.Value = value, this);
      }
    }

    /// <summary>
    /// Gets or sets prolong time slider control status.
    /// </summary>
    public BorderStatus ProlongTimeStatus
    {
      get
      {
        CheckDisposed();
        return prolongTimeSlider.WidgetStatus;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => prolongTimeSlider.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// Gets or sets prolong time slider tooltip message.
    /// </summary>
    public string ProlongTimeStatusMessage
    {
      get
      {
        CheckDisposed();
        return _prolongTimeDecorator.StatusMessage;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _prolongTimeDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets activation time slider value.
    /// </summary>
    public int ActivationTime
    {
      get
      {
        CheckDisposed();
        // Reported to callers only; UpdateGraph uses the fixed ACTIVATION_PLOT_TIME instead.
        return activationTimeSlider.Value;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => activationTimeSlider.Value = value, this);
      }
    }

    /// <summary>
    /// Gets or sets activation time slider control status.
    /// </summary>
    public BorderStatus ActivationTimeStatus
    {
      get
      {
        CheckDisposed();
        return activationTimeSlider.WidgetStatus;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => activationTimeSlider.WidgetStatus = value, this);
      }
    }

    /// <summary>
    /// Gets or sets activation time slider tooltip message.
    /// </summary>
    public string ActivationTimeStatusMessage
    {
      get
      {
        CheckDisposed();
        return _activationTimeDecorator.StatusMessage;
      }

      set
      {
        CheckDisposed();
        Threading.ExecuteAction(() => _activationTimeDecorator.StatusMessage = value, this);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether ConfiguringAllowed is allowed.
    /// </summary>
    public bool ConfiguringAllowed
    {
      get
      {
        CheckDisposed();
        return _configuringAllowed;
      }

      set
      {
        CheckDisposed();
        // UpdateAccessState only runs when the flag actually changes, so repeated identical
        // assignments cost nothing.
        if (_configuringAllowed != value)
        {
          _configuringAllowed = value;
          Threading.ExecuteAction(() => UpdateAccessState(), this);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether enableing of the feature is allowed.
    /// </summary>
    public bool EnablingAllowed
    {
      get
      {
        CheckDisposed();
        return _enablingAllowed;
      }

      set
      {
        CheckDisposed();
        // Same change-only pattern as ConfiguringAllowed; both setters share UpdateAccessState,
        // which applies both flags each time.
        if (_enablingAllowed != value)
        {
          _enablingAllowed = value;
          Threading.ExecuteAction(() => UpdateAccessState(), this);
        }
      }
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // The decorators are this control's own objects and are released before base.Dispose tears
      // down the child controls they wrap.
      _normalLevelDecorator.Dispose();
      _backgroundLevelDecorator.Dispose();
      _fadeDelayTimeDecorator.Dispose();
      _fadeTimeDecorator.Dispose();
      _prolongTimeDecorator.Dispose();
      _activationTimeDecorator.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Checks whether the object is disposed and if so throws exception.
    /// </summary>
    private void CheckDisposed()
    {
      // IsDisposed comes from Control; the exception names the concrete type through
      // GetType().Name.
      if (IsDisposed)
      {
        throw new ObjectDisposedException(GetType().Name);
      }
    }

    /// <summary>
    /// Makes control to appear correpsonding to current feature state.
    /// </summary>
    private void UpdateAccessState()
    {
      // Enabling and configuring are independent: with _enablingAllowed false and
      // _configuringAllowed true, the user can still edit levels and times but cannot switch the
      // feature on or off.
      corridorEnableCheckBox.Enabled = _enablingAllowed;
      tableLayoutPanel2.Enabled = _configuringAllowed;
      plotPanel.Enabled = _configuringAllowed;
    }

    /// <summary>
    /// Suspend/Resume all control events.
    /// </summary>
    /// <param name="suspend">If set to <c>true</c> [suspend].</param>
    private void SuspendEvents(bool suspend)
    {
      // Only sets the flag; UpdateGraph is its only reader, so it blocks graph rebuilds and
      // nothing else.
      _suspendEvents = suspend;
    }

    /// <summary>
    /// Sets the graph points.
    /// </summary>
    private void UpdateGraph()
    {
      // Skipping the rebuild while suspended keeps values written back from a graph drag from
      // replacing the points the user is still dragging.
      if (!_suspendEvents)
      {
        int[] xValues = new int[6];
        // The six profile x positions are: the rise at 10, the normal level until 100, the fade
        // end at 100 plus FadeTime, then a prolong segment 100 wide. For example, FadeTime 10
        // gives x = 10, 10, 100, 110, 210, 210.
        xValues[0] = ACTIVATION_PLOT_TIME;
        xValues[1] = ACTIVATION_PLOT_TIME;
        xValues[2] = ON_PLOT_TIME;
        xValues[3] = FadeTime + xValues[2];
        xValues[4] = PROLONG_PLOT_TIME + xValues[3];
        xValues[5] = xValues[4];

        int[] yValues = new int[6];
        // Heights are light levels: 0, normal, normal, background, background, 0, giving a step
        // up, a plateau, a fade down, a lower plateau and a drop.
        yValues[0] = 0;
        yValues[1] = Dali.ArcPowerToLightLevel(NormalLevel);
        yValues[2] = Dali.ArcPowerToLightLevel(NormalLevel);
        yValues[3] = Dali.ArcPowerToLightLevel(BackGroundLevel);
        yValues[4] = Dali.ArcPowerToLightLevel(BackGroundLevel);
        yValues[5] = 0;

        List<GraphPoint> modifiedGraphPoints = new List<GraphPoint>();

        // A fixed anchor at (MIN_X, 0) comes first, so the final list holds this point, the six
        // profile points and the closing point, for eight in all; ONGraphControl_GraphChanged
        // relies on that count and on this order.
        GraphPoint startPoint = _graphControl.DefaultGraphPoint;
        startPoint.Value = new PointF(MIN_X, yValues[0]);
        startPoint.Properties.MoveDirection = Direction.Left;
        startPoint.Properties.LinkedXPoint = LinkedPoint.Fixed;
        startPoint.Properties.LinkedYPoint = LinkedPoint.Fixed;
        modifiedGraphPoints.Add(startPoint);

        GraphPoint defaultPoint;
        for (int i = 0; i < xValues.Length; i++)
        {
          defaultPoint = _graphControl.DefaultGraphPoint;
          defaultPoint.Value = new PointF(xValues[i], yValues[i]);

          GraphPointProperties defaultPointProperties = new GraphPointProperties();

          // Each point starts from shared defaults: X linked as fixed and Y capped at MAX_Y. The
          // branches below then set the direction, Y link and limits for each profile position.
          defaultPointProperties.MoveDirection = i != 0 ?
            Direction.DownRight :
            Direction.Down;
          defaultPointProperties.LinkedXPoint = LinkedPoint.Fixed;
          defaultPointProperties.MaxY = MAX_Y;

          GraphPointProperties properties = defaultPointProperties;
          if (i == 0)
          {
            // Left hinge.
            properties.MoveDirection = Direction.Left;
            properties.LinkedYPoint = LinkedPoint.Fixed;
          }
          else if (i == 1)
          {
            // Left wing top (horizontal).
            properties.MoveDirection = Direction.DownLeft;
            properties.LinkedYPoint = LinkedPoint.Next;
            // The lower bound comes from the slider minimum converted to a light level, so the
            // plot cannot go below what the normal level slider can hold.
            properties.MinY = Dali.ArcPowerToLightLevel(NormalLevelMinValue);
          }
          else if (i == 2)
          {
            // End of the normal level.
            properties.MoveDirection = Direction.DownLeft;
            // Linked to its neighbor so the plateau end moves with the plateau top and the
            // normal-level segment stays level.
            properties.LinkedYPoint = LinkedPoint.Neighbor;
            properties.MinY = Dali.ArcPowerToLightLevel(NormalLevelMinValue);
          }
          else if (i == 3)
          {
            // Center hinge.
            properties.MoveDirection = Direction.DownRight;
            properties.LinkedYPoint = LinkedPoint.Next;
            // The center hinge's x range starts at ON_PLOT_TIME, so it cannot be dragged left of
            // where the normal level ends, and it stops at 190.
            properties.MinX = ON_PLOT_TIME;
            properties.MaxX = 190;
            properties.MinY = Dali.ArcPowerToLightLevel(BackgroundLevelMinValue);
          }
          else if (i == 4)
          {
            // Right wing top (horizontal).
            properties.MoveDirection = Direction.DownLeft;
            properties.LinkedYPoint = LinkedPoint.Neighbor;
            properties.MinY = Dali.ArcPowerToLightLevel(BackgroundLevelMinValue);
          }
          else if (i == 5)
          {
            // Right hinge.
            properties.MoveDirection = Direction.Left;
            properties.LinkedYPoint = LinkedPoint.Fixed;
            properties.MinY = Dali.ArcPowerToLightLevel(BackgroundLevelMinValue);
          }
          else
          {
            properties.LinkedYPoint = LinkedPoint.Fixed;
          }

          defaultPoint.Properties = properties;
          modifiedGraphPoints.Add(defaultPoint);
        }

        // Closing point at the last profile x and MIN_Y, linked to its neighbor in X so it follows
        // the right hinge.
        GraphPoint restorePoint = _graphControl.DefaultGraphPoint;
        restorePoint.Value = new PointF(xValues[xValues.Length - 1], MIN_Y);
        restorePoint.Properties.MoveDirection = Direction.Left;
        restorePoint.Properties.LinkedXPoint = LinkedPoint.Neighbor;
        restorePoint.Properties.LinkedYPoint = LinkedPoint.Fixed;
        modifiedGraphPoints.Add(restorePoint);

        // Unhooking around SetGraphPoints stops the programmatic update from raising GraphChanged
        // and writing the same values back into the sliders, which would start another rebuild.
        _graphControl.GraphChanged -= ONGraphControl_GraphChanged;

        _graphControl.SetGraphPoints(modifiedGraphPoints);

        _graphControl.GraphChanged += ONGraphControl_GraphChanged;
      }
    }

    /// <summary>
    /// Returns slider unit for the given index.
    /// </summary>
    /// <param name="index">fade time index</param>
    /// <returns>unit string of the given index</returns>
    private string GetFadeTimeUnit(int index)
    {
      // Returns a suffix only for fades longer than 5 seconds; for example, 8 seconds gives "(8
      // sec/step)", while 5 seconds or less gives an empty string. InvariantCulture keeps the
      // decimal point the same in every locale.
      double sec = Dali.FadeIndexToSecond(index);
      if (sec > 5)
      {
        return "(" + sec.ToString(CultureInfo.InvariantCulture) + " sec/step)";
      }
      else
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Handles the CheckChangedEvent of the corridorEnableCheckBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnCorridorEnableCheckChanged(object sender, EventArgs e)
    {
      // The prolong slider stays disabled while the infinite checkbox is checked, even with the
      // feature on.
      bool enabled = corridorEnableCheckBox.Checked;

      _graphControl.Enabled = enabled;
      normLevelSlider.Enabled = enabled;
      fadeTimeSlider.Enabled = enabled;
      backGroundLevelSlider.Enabled = enabled;
      prolongTimeSlider.Enabled = enabled && !ProlongTimeInfinite;
      prolongInfiniteCheckBox.Enabled = enabled;
      activationTimeSlider.Enabled = enabled;
      fadeDelayTimeSlider.Enabled = enabled;

      // Switching the feature on or off counts as a value change for listeners.
      OnValuesChanged();
    }

    /// <summary>
    /// Shows or hides the background level reference line on the graph.
    /// </summary>
    /// <param name="drawLine">If set to <c>true</c> the line is drawn.</param>
    private void UpdateReferenceLines(bool drawLine)
    {
      if (drawLine)
      {
        // A single horizontal line at the background light level is drawn only when the caller
        // asks for it; an empty array clears any line already shown.
        float[] lines = new float[1];
        lines[0] = Dali.ArcPowerToLightLevel(BackGroundLevel);
        _graphControl.YLines = lines;
      }
      else
      {
        _graphControl.YLines = new float[0];
      }

      // Refresh forces a repaint so the change in YLines appears at once.
      _graphControl.Refresh();
    }

    /// <summary>
    /// Handles the GraphChanged event of the _graphControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="GraphChangedEventArgs"/> instance containing the event data.</param>
    private void ONGraphControl_GraphChanged(object sender, GraphChangedEventArgs e)
    {
      // Suspending in a try/finally makes sure graph rebuilds are allowed again even if a
      // conversion or setter throws.
      SuspendEvents(true);
      try
      {

      List<GraphPoint> graphPoints = _graphControl.GraphPoints;

      // Only the eight-point layout built by UpdateGraph is decoded: index 2 is the left wing top
      // (normal level), index 3 is the fade start and index 4 is the center hinge (fade end and
      // background level).
      if (graphPoints.Count == 8)
      {
        PointF leftWingTop = graphPoints[2].Value;
        int normLevel = (int)Math.Round(leftWingTop.Y);

        PointF centerHinge = graphPoints[4].Value;
        PointF fadeStart = graphPoints[3].Value;
        // Fade time is the horizontal distance from fade start to center hinge, rounded. For
        // example, a hinge at (130.4, 40.6) with the fade start at x 100 gives fadeTime 30 and
        // backGroundLevel 41.
        int fadeTime = (int)Math.Round(centerHinge.X - fadeStart.X);

        int backGroundLevel = (int)Math.Round(centerHinge.Y);

        if (fadeTime > 66)
        {
          // A hinge dragged to x 190 with the fade start at 100 would give 90, so the value is
          // clamped to 66, the fadeTime slider's Maximum.
          fadeTime = 66;
        }

        // Save settings to the decice.
        NormalLevel = Dali.LightLevelToArcPower(normLevel);
        // Writing through the properties rather than the sliders keeps the extra work those
        // setters do, such as the fade unit text and the background reference line, while
        // _suspendEvents stops UpdateGraph from replacing the dragged points.
        BackGroundLevel = Dali.LightLevelToArcPower(backGroundLevel);
        FadeTime = fadeTime;
      }
      }
      finally
      {
        SuspendEvents(false);
      }
    }

    /// <summary>
    /// Handles the ValueChangedEvent of the normLevelSlider control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnNormLevelSliderValueChanged(object sender, EventArgs e)
    {
      // Unit text is only rebuilt for slider values 0 through 44; outside that range the previous
      // text stays.
      if (normLevelSlider.Value >= 0 && normLevelSlider.Value <= 44)
      {
        int brightness = Dali.ArcPowerToLightLevel(normLevelSlider.Value);
        // The format receives a fixed character and the converted light level.
        normLevelSlider.Unit = string.Format(Strings.P500DaliLightLevelSliderUnit,
          (char)0x1d8,
          brightness);
      }

      // Rebuilding the graph keeps the plot in step with the slider; inside a graph drag this
      // returns early because events are suspended.
      Threading.ExecuteAction(() => UpdateGraph(), this);
      normLevelSlider.Refresh();
      OnValuesChanged();
    }

    /// <summary>
    /// Handles the ValueChangedEvent event of the backGroundLevelSlider control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnBackGroundLevelSliderValueChanged(object sender, EventArgs e)
    {
      if (backGroundLevelSlider.Value >= 0 && backGroundLevelSlider.Value <= 44)
      {
        int brightness = Dali.ArcPowerToLightLevel(backGroundLevelSlider.Value);
        backGroundLevelSlider.Unit = string.Format(Strings.P500DaliLightLevelSliderUnit,
          (char)0x1d8,
          brightness);
      }

      Threading.ExecuteAction(() => UpdateGraph(), this);
      // The reference line sits at the background level, so it is redrawn whenever that level
      // changes, though it only appears while prolong is infinite.
      Threading.ExecuteAction(() => RedrawReferenceLines(), this);
      backGroundLevelSlider.Refresh();
      OnValuesChanged();
    }

    /// <summary>
    /// Handles the ValueChangedEvent of the fadeTimeSlider control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnFadeTimeSliderValueChanged(object sender, EventArgs e)
    {
      // Fade time sets both the graph width of the fade segment and the slider's sec/step suffix,
      // so both are refreshed.
      Threading.ExecuteAction(() => UpdateGraph(), this);
      Threading.ExecuteAction(() => UpdateFadeTimeUnit(), this);
      fadeTimeSlider.Refresh();
      OnValuesChanged();
    }

    /// <summary>
    /// Handles the ValueChangedEvent event of the fadeDelayTimeSlider control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnFadeDelayTimeSliderValueChanged(object sender, EventArgs e)
    {
      // Fade delay does not affect the graph; listeners are only told that something changed.
      OnValuesChanged();
    }

    /// <summary>
    /// Handles the ValueChangedEvent event of the prolongTimeSlider control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnProlongTimeSliderValueChanged(object sender, EventArgs e)
    {
      // Prolong time is not plotted; only listeners are told.
      OnValuesChanged();
    }

    /// <summary>
    /// Handles the CheckChangedEvent of the prolongInfiniteCheckBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnProlongInfiniteCheckChanged(object sender, EventArgs e)
    {
      // An infinite prolong time leaves the prolong time slider without meaning; the graph then
      // shows the background level the light stays at as a reference line.
      prolongTimeSlider.Enabled = corridorEnableCheckBox.Checked && !ProlongTimeInfinite;
      Threading.ExecuteAction(() => UpdateReferenceLines(prolongInfiniteCheckBox.Checked), this);
      OnValuesChanged();
    }

    /// <summary>
    /// Handles the ValueChangedEvent event of the activationTimeSlider control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnActivationTimeSliderValueChanged(object sender, EventArgs e)
    {
      // Activation time is not plotted; only listeners are told.
      OnValuesChanged();
    }

    /// <summary>
    /// Called if valus of the features element changed.
    /// </summary>
    private void OnValuesChanged()
    {
      // Copying the delegate first means a handler removed between the null check and the call
      // cannot cause a NullReferenceException; with no subscribers, nothing is raised.
      EventHandler handler = ValuesChanged;
      if (handler != null)
      {
        handler(this, new EventArgs());
      }
    }

    /// <summary>
    /// Component initializer.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.corridorEnableCheckBox = new LordeMex.ZentevikCheckBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.normLevelLabel = new LordeMex.ZentevikLabel();
      this.backGroundLabel = new LordeMex.ZentevikLabel();
      this.fadeDelayTimeLabel = new LordeMex.ZentevikLabel();
      this.fadeTimeLabel = new LordeMex.ZentevikLabel();
      this.prolongTimeLabel = new LordeMex.ZentevikLabel();
      this.activationTimeLabel = new LordeMex.ZentevikLabel();
      this.activationTimeSlider = new LordeMex.ZentevikSlider();
      this.prolongTimeSlider = new LordeMex.ZentevikSlider();
      this.fadeTimeSlider = new LordeMex.ZentevikSlider();
      this.fadeDelayTimeSlider = new LordeMex.ZentevikSlider();
      this.backGroundLevelSlider = new LordeMex.ZentevikSlider();
      this.normLevelSlider = new LordeMex.ZentevikSlider();
      this.prolongInfiniteCheckBox = new LordeMex.ZentevikCheckBox();
      this.plotPanel = new System.Windows.Forms.Panel();
      this.trackBar = new LordeMex.ZentevikTrackBar();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.corridorEnableCheckBox, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.plotPanel, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 191F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(345, 214);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // corridorEnableCheckBox
      // 
      this.corridorEnableCheckBox.Checked = true;
      this.corridorEnableCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.corridorEnableCheckBox.Font = new System.Drawing.Font("Arial", 7.8F);
      this.corridorEnableCheckBox.LabelText = "enable corridor";
      this.corridorEnableCheckBox.Location = new System.Drawing.Point(3, 3);
      this.corridorEnableCheckBox.Name = "corridorEnableCheckBox";
      this.corridorEnableCheckBox.Size = new System.Drawing.Size(37, 83);
      this.corridorEnableCheckBox.TabIndex = 66;
      this.corridorEnableCheckBox.WidgetStatus = LordeMex.BorderStatus.None;
      this.corridorEnableCheckBox.CheckChangedEvent += new System.EventHandler(this.OnCorridorEnableCheckChanged);
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel2.ColumnCount = 3;
      this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 192F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanel2.Controls.Add(this.normLevelLabel, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.backGroundLabel, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.fadeDelayTimeLabel, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.fadeTimeLabel, 0, 3);
      this.tableLayoutPanel2.Controls.Add(this.prolongTimeLabel, 0, 4);
      this.tableLayoutPanel2.Controls.Add(this.activationTimeLabel, 0, 5);
      this.tableLayoutPanel2.Controls.Add(this.activationTimeSlider, 1, 5);
      this.tableLayoutPanel2.Controls.Add(this.prolongTimeSlider, 1, 4);
      this.tableLayoutPanel2.Controls.Add(this.fadeTimeSlider, 1, 3);
      this.tableLayoutPanel2.Controls.Add(this.fadeDelayTimeSlider, 1, 2);
      this.tableLayoutPanel2.Controls.Add(this.backGroundLevelSlider, 1, 1);
      this.tableLayoutPanel2.Controls.Add(this.normLevelSlider, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.prolongInfiniteCheckBox, 2, 4);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Font = new System.Drawing.Font("Arial", 7.8F);
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 201);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 7;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(648, 605);
      this.tableLayoutPanel2.TabIndex = 186;
      // 
      // normLevelLabel
      // 
      this.normLevelLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.normLevelLabel.AutoSize = true;
      this.normLevelLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.normLevelLabel.Font = new System.Drawing.Font("Arial", 7.8F);
      this.normLevelLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.normLevelLabel.Location = new System.Drawing.Point(3, 87);
      this.normLevelLabel.Name = "normLevelLabel";
      this.normLevelLabel.Size = new System.Drawing.Size(210, 87);
      this.normLevelLabel.TabIndex = 2;
      this.normLevelLabel.Text = "normal level brightness";
      this.normLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // backGroundLabel
      // 
      this.backGroundLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.backGroundLabel.AutoSize = true;
      this.backGroundLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.backGroundLabel.Font = new System.Drawing.Font("Arial", 7.8F);
      this.backGroundLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.backGroundLabel.Location = new System.Drawing.Point(3, 244);
      this.backGroundLabel.Name = "backGroundLabel";
      this.backGroundLabel.Size = new System.Drawing.Size(249, 186);
      this.backGroundLabel.TabIndex = 4;
      this.backGroundLabel.Text = "background level brightness";
      this.backGroundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // fadeDelayTimeLabel
      // 
      this.fadeDelayTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.fadeDelayTimeLabel.AutoSize = true;
      this.fadeDelayTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.fadeDelayTimeLabel.Font = new System.Drawing.Font("Arial", 7.8F);
      this.fadeDelayTimeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.fadeDelayTimeLabel.Location = new System.Drawing.Point(3, 263);
      this.fadeDelayTimeLabel.Name = "fadeDelayTimeLabel";
      this.fadeDelayTimeLabel.Size = new System.Drawing.Size(97, 87);
      this.fadeDelayTimeLabel.TabIndex = 6;
      this.fadeDelayTimeLabel.Text = "fade delay time";
      this.fadeDelayTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // fadeTimeLabel
      // 
      this.fadeTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.fadeTimeLabel.AutoSize = true;
      this.fadeTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.fadeTimeLabel.Font = new System.Drawing.Font("Arial", 7.8F);
      this.fadeTimeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.fadeTimeLabel.Location = new System.Drawing.Point(3, 80);
      this.fadeTimeLabel.Name = "fadeTimeLabel";
      this.fadeTimeLabel.Size = new System.Drawing.Size(220, 87);
      this.fadeTimeLabel.TabIndex = 6;
      this.fadeTimeLabel.Text = "fade time";
      this.fadeTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // prolongTimeLabel
      // 
      this.prolongTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.prolongTimeLabel.AutoSize = true;
      this.prolongTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.prolongTimeLabel.Font = new System.Drawing.Font("Arial", 7.8F);
      this.prolongTimeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.prolongTimeLabel.Location = new System.Drawing.Point(3, 198);
      this.prolongTimeLabel.Name = "prolongTimeLabel";
      this.prolongTimeLabel.Size = new System.Drawing.Size(210, 87);
      this.prolongTimeLabel.TabIndex = 15;
      this.prolongTimeLabel.Text = "prolong time";
      this.prolongTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // activationTimeLabel
      // 
      this.activationTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.activationTimeLabel.AutoSize = true;
      this.activationTimeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.activationTimeLabel.Font = new System.Drawing.Font("Arial", 7.8F);
      this.activationTimeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
      this.activationTimeLabel.Location = new System.Drawing.Point(3, 649);
      this.activationTimeLabel.Name = "activationTimeLabel";
      this.activationTimeLabel.Size = new System.Drawing.Size(112, 186);
      this.activationTimeLabel.TabIndex = 16;
      this.activationTimeLabel.Text = "activation time";
      this.activationTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // activationTimeSlider
      // 
      this.activationTimeSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.activationTimeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
      this.activationTimeSlider.InnerMaxValue = 44;
      this.activationTimeSlider.Location = new System.Drawing.Point(19, 416);
      this.activationTimeSlider.Maximum = 44;
      this.activationTimeSlider.Name = "activationTimeSlider";
      this.activationTimeSlider.Size = new System.Drawing.Size(650, 184);
      this.activationTimeSlider.TabIndex = 73;
      this.activationTimeSlider.Unit = "seconds";
      this.activationTimeSlider.WidgetStatus = LordeMex.BorderStatus.None;
      this.activationTimeSlider.ValueChangedEvent += new System.EventHandler(this.OnActivationTimeSliderValueChanged);
      // 
      // prolongTimeSlider
      // 
      this.prolongTimeSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.prolongTimeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
      this.prolongTimeSlider.InnerMaxValue = 44;
      this.prolongTimeSlider.Location = new System.Drawing.Point(19, 326);
      this.prolongTimeSlider.Maximum = 44;
      this.prolongTimeSlider.MultiplyFactor = 16;
      this.prolongTimeSlider.Name = "prolongTimeSlider";
      this.prolongTimeSlider.Size = new System.Drawing.Size(650, 184);
      this.prolongTimeSlider.TabIndex = 186;
      this.prolongTimeSlider.Unit = "seconds";
      this.prolongTimeSlider.WidgetStatus = LordeMex.BorderStatus.None;
      this.prolongTimeSlider.ValueChangedEvent += new System.EventHandler(this.OnProlongTimeSliderValueChanged);
      // 
      // fadeTimeSlider
      // 
      this.fadeTimeSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.fadeTimeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fadeTimeSlider.InnerMaxValue = 66;
      this.fadeTimeSlider.Location = new System.Drawing.Point(19, 84);
      this.fadeTimeSlider.Maximum = 66;
      this.fadeTimeSlider.Name = "fadeTimeSlider";
      this.fadeTimeSlider.Size = new System.Drawing.Size(650, 184);
      this.fadeTimeSlider.TabIndex = 27;
      this.fadeTimeSlider.Unit = "";
      this.fadeTimeSlider.WidgetStatus = LordeMex.BorderStatus.None;
      this.fadeTimeSlider.ValueChangedEvent += new System.EventHandler(this.OnFadeTimeSliderValueChanged);
      // 
      // fadeDelayTimeSlider
      // 
      this.fadeDelayTimeSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.fadeDelayTimeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fadeDelayTimeSlider.InnerMaxValue = 33;
      this.fadeDelayTimeSlider.Location = new System.Drawing.Point(19, 196);
      this.fadeDelayTimeSlider.Maximum = 33;
      this.fadeDelayTimeSlider.MultiplyFactor = 16;
      this.fadeDelayTimeSlider.Name = "fadeDelayTimeSlider";
      this.fadeDelayTimeSlider.Size = new System.Drawing.Size(650, 184);
      this.fadeDelayTimeSlider.TabIndex = 130;
      this.fadeDelayTimeSlider.Unit = "seconds";
      this.fadeDelayTimeSlider.WidgetStatus = LordeMex.BorderStatus.None;
      this.fadeDelayTimeSlider.ValueChangedEvent += new System.EventHandler(this.OnFadeDelayTimeSliderValueChanged);
      // 
      // backGroundLevelSlider
      // 
      this.backGroundLevelSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.backGroundLevelSlider.Dock = System.Windows.Forms.DockStyle.Fill;
      this.backGroundLevelSlider.InnerMaxValue = 44;
      this.backGroundLevelSlider.InnerMinValue = 257;
      this.backGroundLevelSlider.Location = new System.Drawing.Point(19, 197);
      this.backGroundLevelSlider.Maximum = 44;
      this.backGroundLevelSlider.Minimum = 257;
      this.backGroundLevelSlider.Name = "backGroundLevelSlider";
      this.backGroundLevelSlider.Size = new System.Drawing.Size(650, 184);
      this.backGroundLevelSlider.TabIndex = 89;
      this.backGroundLevelSlider.Unit = "";
      this.backGroundLevelSlider.Value = 257;
      this.backGroundLevelSlider.WidgetStatus = LordeMex.BorderStatus.None;
      this.backGroundLevelSlider.ValueChangedEvent += new System.EventHandler(this.OnBackGroundLevelSliderValueChanged);
      // 
      // normLevelSlider
      // 
      this.normLevelSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.normLevelSlider.Dock = System.Windows.Forms.DockStyle.Fill;
      this.normLevelSlider.InnerMaxValue = 44;
      this.normLevelSlider.InnerMinValue = 257;
      this.normLevelSlider.Location = new System.Drawing.Point(19, 3);
      this.normLevelSlider.Maximum = 44;
      this.normLevelSlider.Minimum = 257;
      this.normLevelSlider.Name = "normLevelSlider";
      this.normLevelSlider.Size = new System.Drawing.Size(650, 184);
      this.normLevelSlider.TabIndex = 98;
      this.normLevelSlider.Unit = "";
      this.normLevelSlider.Value = 257;
      this.normLevelSlider.WidgetStatus = LordeMex.BorderStatus.None;
      this.normLevelSlider.ValueChangedEvent += new System.EventHandler(this.OnNormLevelSliderValueChanged);
      // 
      // prolongInfiniteCheckBox
      // 
      this.prolongInfiniteCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.prolongInfiniteCheckBox.Checked = false;
      this.prolongInfiniteCheckBox.Font = new System.Drawing.Font("Arial", 7.8F);
      this.prolongInfiniteCheckBox.LabelText = "Off";
      this.prolongInfiniteCheckBox.Location = new System.Drawing.Point(651, 170);
      this.prolongInfiniteCheckBox.Name = "prolongInfiniteCheckBox";
      this.prolongInfiniteCheckBox.Size = new System.Drawing.Size(157, 21);
      this.prolongInfiniteCheckBox.TabIndex = 69;
      this.prolongInfiniteCheckBox.WidgetStatus = LordeMex.BorderStatus.None;
      this.prolongInfiniteCheckBox.CheckChangedEvent += new System.EventHandler(this.OnProlongInfiniteCheckChanged);
      // 
      // plotPanel
      // 
      this.tableLayoutPanel1.SetColumnSpan(this.plotPanel, 2);
      this.plotPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.plotPanel.Location = new System.Drawing.Point(3, 125);
      this.plotPanel.Name = "plotPanel";
      this.plotPanel.Size = new System.Drawing.Size(648, 527);
      this.plotPanel.TabIndex = 165;
      // 
      // trackBar
      // 
      this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
      this.trackBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
      this.trackBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.trackBar.InnerMaxValue = 19;
      this.trackBar.InnerMinValue = 1;
      this.trackBar.Location = new System.Drawing.Point(3, 3);
      this.trackBar.Maximum = 19;
      this.trackBar.Minimum = 1;
      this.trackBar.Name = "trackBar";
      this.trackBar.Size = new System.Drawing.Size(137, 93);
      this.trackBar.TabIndex = 0;
      this.trackBar.Value = 1;
      // 
      // ZentevikCorridorModeControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "ZentevikCorridorModeControl";
      this.Size = new System.Drawing.Size(345, 214);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Redraws the reference lines according to the prolong infinite check box.
    /// </summary>
    private void RedrawReferenceLines()
    {
      // Wrapped as a method so OnBackGroundLevelSliderValueChanged can queue it through
      // Threading.ExecuteAction like the other updates.
      UpdateReferenceLines(prolongInfiniteCheckBox.Checked);
    }

    /// <summary>
    /// Updates the unit text of the fade time slider.
    /// </summary>
    private void UpdateFadeTimeUnit()
    {
      // Reads FadeTime through the property, so calling this after the control is disposed throws
      // ObjectDisposedException.
      fadeTimeSlider.Unit = GetFadeTimeUnit(FadeTime);
    }
  }
}
