using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex
{
    /// <summary>
    /// Control that draws a graph whose points can be changed by the user.
    /// </summary>
    [ComVisible(false)]
    public class GraphControl : System.Windows.Forms.UserControl, global::LordeMex.IWidgetStatus
    {
        /// <summary>
        /// Margin on top between element and chart panel.
        /// </summary>
        private const int MARGIN_TOP = 15;

        /// <summary>
        /// Margin on bottom between element and chart panel.
        /// </summary>
        private const int MARGIN_BOTTOM = 50;

        /// <summary>
        /// Margin on the left between element and chart panel.
        /// </summary>
        private const int MARGIN_LEFT = 60;

        /// <summary>
        /// Margin on the right between element and chart panel.
        /// </summary>
        private const int MARGIN_RIGHT = 15;

        /// <summary>
        /// Font for the labels of the graph
        /// </summary>
        private readonly Font _graphFont;

        /// <summary>
        /// Pen to make the axis' for the graph
        /// </summary>
        private readonly Pen _penAxis;

        /// <summary>
        /// Pen to make the grid.
        /// </summary>
        private readonly Pen _penGrid;

        /// <summary>
        /// Pen to make the drawn line
        /// </summary>
        private readonly Pen _penGraph;

        /// <summary>
        /// Pen to make the line if it is selected
        /// </summary>
        private readonly Pen _penLineSelected;

        /// <summary>
        /// Pen to make a constant Line.
        /// </summary>
        private readonly Pen _penConstantLine;

        /// <summary>
        /// ToolTip to be used.
        /// </summary>
        private readonly ToolTip _toolTip;

        /// <summary>
        /// Distance between Y-ticks.
        /// </summary>
        private readonly float _tickY;

        /// <summary>
        /// Label on Y-axis
        /// </summary>
        private readonly string _labelY;

        /// <summary>
        /// Distance between X-ticks.
        /// </summary>
        private readonly float _tickX;

        /// <summary>
        /// Label on X-axis
        /// </summary>
        private readonly string _labelX;

        /// <summary>
        /// True: fill graph with color
        /// </summary>
        private readonly bool _colorGraph;

        /// <summary>
        /// Color at bottom of graph
        /// </summary>
        private readonly Color _bottomColor;

        /// <summary>
        /// Color at top of graph
        /// </summary>
        private readonly Color _topColor;

        /// <summary>
        /// The plotstyle to draw.
        /// </summary>
        private readonly PlotStyle _plotStyle;

        /// <summary>
        /// true: allows the user to make changes to the graph; false: doesn't
        /// </summary>
        private readonly bool _dragNDropAllowed;

        /// <summary>
        /// Current minimum Y value of chart
        /// </summary>
        private float _minY;

        /// <summary>
        /// Current maximum Y value of chart
        /// </summary>
        private float _maxY;

        /// <summary>
        /// Current minimum X value of chart
        /// </summary>
        private float _minX;

        /// <summary>
        /// Current maximum X value of chart
        /// </summary>
        private float _maxX;

        /// <summary>
        /// Show values on X-axis yes/no.
        /// </summary>
        private bool _showXAxisValues;

        /// <summary>
        /// Show values on Yt-axis yes/no.
        /// </summary>
        private bool _showYAxisValues;

        /// <summary>
        /// X-value stays the same throughout this chart.
        /// </summary>
        private bool _xFixed;

        /// <summary>
        /// Y-value stays the same throughout this chart.
        /// </summary>
        private bool _yFixed;

        /// <summary>
        /// X-axis values can be influenced by the user
        /// </summary>
        private bool _xEnabled;

        /// <summary>
        /// If the first point is on the first tick and the last one is on the last tick, 
        /// this boolean prevents a line at the right side.
        /// </summary>
        private bool _fillToEnd;

        /// <summary>
        /// The minimum X-distance between 2 points.
        /// </summary>
        private float _minXDistance;

        /// <summary>
        /// The snap distance on X-axis for snapping to horizontal lines.
        /// </summary>
        private float _snapDistanceX;

        /// <summary>
        /// The snap distance on Y-axis for snapping to vertical lines.
        /// </summary>
        private float _snapDistanceY;

        /// <summary>
        /// Vertical lines to snap to on draw.
        /// </summary>
        private float[] _xLines;

        /// <summary>
        /// Horizontal lines to snap to on draw.
        /// </summary>
        private float[] _yLines;

        /// <summary>
        /// Color brush for under the graph.
        /// </summary>
        private Brush _plotBrush;

        /// <summary>
        /// The X-coordinate of the selected mark at Mouse-down.
        /// </summary>
        private int _selectedMarkX;

        /// <summary>
        /// The Y-coordinate of the selected mark at Mouse-down.
        /// </summary>
        private int _selectedMarkY;

        /// <summary>
        /// True: when the mousepointer is in a mark
        /// </summary>
        private bool _markSelected;

        /// <summary>
        /// True: when a line between two marks is being dragged.
        /// </summary>
        private bool _lineSelected;

        /// <summary>
        /// The point of where the mouse was on drag and drop.
        /// </summary>
        private Point _mousePoint;

        /// <summary>
        /// Current selected mark number.
        /// </summary>
        private int _markNumber;

        /// <summary>
        /// The marks to be used in this graph
        /// </summary>
        private List<MarkControl> _marks;

        /// <summary>
        /// The points on the graphcontrol to be drawn
        /// </summary>
        private List<GraphPoint> _points;

        /// <summary>
        /// The border to be drawn around the graph.
        /// </summary>
        private BorderStatus _borderStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphControl"/> class.
        /// </summary>
        /// <param name="minX">The min X value.</param>
        /// <param name="maxX">The max X value.</param>
        /// <param name="minY">The min Y value.</param>
        /// <param name="maxY">The max Y value.</param>
        /// <param name="tickX">width of one minor ticker on X-axis.</param>
        /// <param name="tickY">height of one minor ticker on Y-axis.</param>
        /// <param name="labelX">The label of the X-axis.</param>
        /// <param name="labelY">The label of the Y-axis.</param>
        /// <param name="style">The plotstyle of the graph.</param>
        /// <param name="allowDragNDrop">Whether or not the user is allowed to change the graph.</param>
        /// <param name="fill"><c>true</c> to fill the graph; otherwise <c>false</c>.</param>
        /// <param name="bottomColor">Color used at the bottom of the graph.</param>
        /// <param name="topColor">Color used at the top of the graph.</param>
        public GraphControl(float minX, float maxX, float minY, float maxY, float tickX, float tickY, string labelX, string labelY, PlotStyle style, bool allowDragNDrop, bool fill, Color bottomColor, Color topColor)
        {
            // Coordinates in this control are client pixels; the chart panel is the client area
            // less the margins of 60 left, 15 right, 15 top and 50 bottom.
            _graphFont = new Font("Calibri", 10);
            _penAxis = new Pen(ColorScheme.ZentevikGraphControlColors.AxisColor, 3);
            _penGrid = new Pen(ColorScheme.ZentevikGraphControlColors.GridColor, 3);
            _penGraph = new Pen(ColorScheme.ZentevikGraphControlColors.LineColor);
            _penLineSelected = new Pen(ColorScheme.ZentevikGraphControlColors.LineSelectedColor);
            _penConstantLine = new Pen(ColorScheme.ZentevikGraphControlColors.ConstantLineColor);
            _toolTip = new ToolTip();
            _showXAxisValues = true;
            _showYAxisValues = true;
            _marks = new List<MarkControl>();
            _points = new List<GraphPoint>();
            _borderStatus = BorderStatus.NoBorder;

            // Set the class properties.
            this._minX = minX;
            this._maxX = maxX;
            this._minY = minY;
            this._maxY = maxY;
            this._tickX = tickX;
            this._tickY = tickY;
            this._labelX = labelX;
            this._labelY = labelY;
            this._plotStyle = style;
            this._dragNDropAllowed = allowDragNDrop;
            this._colorGraph = fill;
            this._bottomColor = bottomColor;
            this._topColor = topColor;
            this.BackColor = ColorScheme.ZentevikGraphControlColors.BackColor;
            // Show the tooltip at once and keep it up for 60 seconds (delays are in milliseconds).
            this._toolTip.AutomaticDelay = 0;
            this._toolTip.InitialDelay = 0;
            this._toolTip.AutoPopDelay = 60000;

            _penGrid.DashStyle = DashStyle.Dot;

            // Do some WinForms magic to get rid of flickering.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // All painting happens in OnPaint on a double buffer, so the background is not erased
            // separately and the chart does not flicker while marks are dragged.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.XEnabled = true;
            this.InitializeComponent();
        }

        #region --- Delegates ---

        /// <summary>
        /// Converts an X-coordinate into an X-value.
        /// </summary>
        /// <param name="xCoordinate">The X-coordinate.</param>
        /// <returns>The X-value.</returns>
        public delegate float XCoordinateToXValueDelegate(float xCoordinate);

        /// <summary>
        /// Converts an X-value into an X-coordinate.
        /// </summary>
        /// <param name="xValue">The X-value.</param>
        /// <returns>The X-coordinate.</returns>
        public delegate float XValueToXCoordinateDelegate(float xValue);

        /// <summary>
        /// Converts a Y-coordinate into a Y-value.
        /// </summary>
        /// <param name="yCoordinate">The Y-coordinate.</param>
        /// <returns>The Y-value.</returns>
        public delegate float YCoordinateToYValueDelegate(float yCoordinate);

        /// <summary>
        /// Converts a Y-value into a Y-coordinate.
        /// </summary>
        /// <param name="yValue">The Y-value.</param>
        /// <returns>The Y-coordinate.</returns>
        public delegate float YValueToYCoordinateDelegate(float yValue);

        #endregion

        #region --- Events ---

        /// <summary>
        /// Event that occurs when the graph changes.
        /// </summary>
        public event EventHandler<GraphChangedEventArgs> GraphChanged;

        #endregion

        #region --- Properties ---

        /// <summary>
        /// Gets or sets the minimum X value of the chart panel.
        /// </summary>
        /// <value>The minimum X value of the chart panel</value>
        public float MinX
        {
            get
            {
                this.CheckDisposed();
                return this._minX;
            }

            set
            {
                this.CheckDisposed();
                // Only a repaint follows; mark centres keep their old pixels until the next resize
                // or SetGraphPoints. The same holds for MaxX, MinY and MaxY.
                this._minX = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the maximum X value of the chart panel.
        /// </summary>
        /// <value>THe maximum X value of the chart panel.</value>
        public float MaxX
        {
            get
            {
                this.CheckDisposed();
                return this._maxX;
            }

            set
            {
                this.CheckDisposed();
                this._maxX = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the minimum Y value of the chart panel.
        /// </summary>
        /// <value>The minimum Y value of the chart panel</value>
        public float MinY
        {
            get
            {
                this.CheckDisposed();
                return this._minY;
            }

            set
            {
                this.CheckDisposed();
                this._minY = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the maximum Y value of the chart panel.
        /// </summary>
        /// <value>The maximum Y value of the chart panel.</value>
        public float MaxY
        {
            get
            {
                this.CheckDisposed();
                return this._maxY;
            }

            set
            {
                this.CheckDisposed();
                this._maxY = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the function to get the X-value from the X-coordinate.
        /// </summary>
        /// <value>The function to get the X-value from the X-coordinate.</value>
        public XCoordinateToXValueDelegate XCoordinateToXValue { get; set; }

        /// <summary>
        /// Gets or sets the function to get the Y-value from the Y-coordinate.
        /// </summary>
        /// <value>The function to get the Y-value from the Y-coordinate.</value>
        public YCoordinateToYValueDelegate YCoordinateToyValue { get; set; }

        /// <summary>
        /// Gets or sets the function to get the the X-Coordinate from the X-value.
        /// </summary>
        /// <value>The function to get the X-Coordinate from the X-value.</value>
        public XValueToXCoordinateDelegate XValueToXCoordinate { get; set; }

        /// <summary>
        /// Gets or sets the function to get the Y-Coordinate from the Y-value.
        /// </summary>
        /// <value>The function to get the Y-Coordinate from the Y-value.</value>
        public YValueToYCoordinateDelegate YValueToYCoordinate { get; set; }

        /// <summary>
        /// Gets the default element in a graph.
        /// </summary>
        /// <value>The default element in a graph.</value>
        public GraphPoint DefaultGraphPoint
        {
            get
            {
                GraphPoint newPoint;
                this.CheckDisposed();

                newPoint = new GraphPoint(0.0f, 0.0f);
                // The limits are taken from the chart range at the moment this is read; later
                // changes to MinX and the like do not update points made before.
                newPoint.Properties = new GraphPointProperties
                {
                    MoveDirection = Direction.All,

                    LinkedXPoint = LinkedPoint.None,
                    LinkedYPoint = LinkedPoint.None,

                    // The min and max.
                    MinX = this._minX,
                    MaxX = this._maxX,
                    MinY = this._minY,
                    MaxY = this._maxY,

                    ZPosition = ZPosition.Unchanged
                };
                return newPoint;
            }
        }

        /// <summary>
        /// Gets the mark positions.
        /// </summary>
        /// <value>The mark positions.</value>
        public List<GraphPoint> GraphPoints
        {
            get
            {
                this.CheckDisposed();
                // This is the live list. Adding to it creates no mark; marks follow only after
                // SetGraphPoints or a resize.
                return this._points;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Y axis fixed].
        /// </summary>
        /// <value><c>true</c> if [Yt-axis is fixed]; otherwise, <c>false</c>.</value>
        public bool YFixed
        {
            get
            {
                this.CheckDisposed();
                return this._yFixed;
            }
            set
            {
                this.CheckDisposed();
                this._yFixed = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [X axis fixed].
        /// </summary>
        /// <value><c>true</c> if [X-axis is fixed]; otherwise, <c>false</c>.</value>
        public bool XFixed
        {
            get
            {
                this.CheckDisposed();
                return this._xFixed;
            }
            set
            {
                this.CheckDisposed();
                // Read by SetGraphPoints: true keeps MaxX as set instead of stretching it past the
                // last point.
                this._xFixed = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [X axis enabled].
        /// </summary>
        /// <value><c>true</c> if [X axis enabled]; otherwise, <c>false</c>.</value>
        public bool XEnabled
        {
            get
            {
                this.CheckDisposed();
                return this._xEnabled;
            }
            set
            {
                this.CheckDisposed();
                // When false, the X tick marks and values are skipped; the axis line and label are
                // still drawn.
                this._xEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether X values axis shows. true = shown; false = otherwise
        /// </summary>
        /// <value><c>true</c> if X values axis shows; otherwise, <c>false</c>.</value>
        public bool ShowXAxisValues
        {
            get
            {
                this.CheckDisposed();
                return this._showXAxisValues;
            }
            set
            {
                this.CheckDisposed();
                this._showXAxisValues = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Y axis values shows. true = shown; false = otherwise
        /// </summary>
        /// <value><c>true</c> if Y axis values shows; otherwise, <c>false</c>.</value>
        public bool ShowYAxisValues
        {
            get
            {
                this.CheckDisposed();
                return this._showYAxisValues;
            }
            set
            {
                this.CheckDisposed();
                this._showYAxisValues = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this point is the last on the x-axis.
        /// </summary>
        /// <value><c>true</c> if this point is the last on the x-axis; otherwise, <c>false</c>.</value>
        public bool FillToEnd
        {
            get
            {
                this.CheckDisposed();
                return this._fillToEnd;
            }
            set
            {
                this.CheckDisposed();
                // When true, SetGraphPoints does not stretch MaxX past the last point.
                this._fillToEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum X-distance between 2 marks.
        /// </summary>
        /// <value>The minimum X-distance between 2 marks.</value>
        public float MinXDistance
        {
            get
            {
                this.CheckDisposed();
                return this._minXDistance;
            }
            set
            {
                this.CheckDisposed();
                // In X value units; it is turned into pixels wherever marks and segments are
                // dragged.
                this._minXDistance = value;
            }
        }

        /// <summary>
        /// Gets or sets the snap distance on X-axis for snapping to horizontal lines.
        /// </summary>
        /// <value>The snap distance on X-axis for snapping to horizontal lines..</value>
        public float SnapDistanceX
        {
            get
            {
                this.CheckDisposed();
                return this._snapDistanceX;
            }
            set
            {
                this.CheckDisposed();
                // In X value units; 0 or less turns snapping off.
                this._snapDistanceX = value;
            }
        }

        /// <summary>
        /// Gets or sets the snap distance on Y-axis for snapping to vertical lines.
        /// </summary>
        /// <value>The snap distance on Y-axis for snapping to vertical lines.</value>
        public float SnapDistanceY
        {
            get
            {
                this.CheckDisposed();
                return this._snapDistanceY;
            }
            set
            {
                this.CheckDisposed();
                this._snapDistanceY = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical lines to snap to on draw.
        /// </summary>
        /// <value>The vertical lines to snap to on draw..</value>
        public float[] XLines
        {
            get
            {
                this.CheckDisposed();
                return this._xLines;
            }
            set
            {
                this.CheckDisposed();
                // Drawn by DrawConstantLines at the next paint, and null draws none. Snapping in
                // SnapX and SnapY uses a regular grid and does not read these lines.
                this._xLines = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal lines to snap to on draw.
        /// </summary>
        /// <value>The horizontal lines to snap to on draw..</value>
        public float[] YLines
        {
            get
            {
                this.CheckDisposed();
                return this._yLines;
            }
            set
            {
                this.CheckDisposed();
                this._yLines = value;
            }
        }

        /// <summary>
        /// Gets or sets the status ofthe border around the control.
        /// </summary>
        /// <value>The status ofthe border around the control.</value>
        public BorderStatus WidgetStatus
        {
            get
            {
                this.CheckDisposed();
                return this._borderStatus;
            }

            set
            {
                this.CheckDisposed();
                // Repaint only on a real change.
                if (this._borderStatus != value)
                {
                    this._borderStatus = value;
                    this.Invalidate();
                }
            }
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Adds a point to the graph and recreates the marks.
        /// </summary>
        /// <param name="x">The x-position of the mark.</param>
        /// <param name="y">The y-position of the mark.</param>
        /// <param name="direction">The direction in which this mark can move.</param>
        /// <param name="linkX">The setting for the X-movement.</param>
        /// <param name="linkY">The setting for the Y-movement.</param>
        public void AddPoint(float x, float y, Direction direction, LinkedPoint linkX, LinkedPoint linkY)
        {
            GraphPoint pointToAdd;
            this.CheckDisposed();

            pointToAdd = this.DefaultGraphPoint;
            pointToAdd.Value = new PointF(x, y);
            pointToAdd.Properties.MoveDirection = direction;
            pointToAdd.Properties.LinkedXPoint = linkX;
            pointToAdd.Properties.LinkedYPoint = linkY;
            // Every mark is recreated, not only the new one. The point keeps the chart range at
            // this moment as its drag limits.
            this._points.Add(pointToAdd);
            this.PopulateMarks();
        }

        /// <summary>
        /// Sets the point at a specific location.
        /// </summary>
        /// <param name="pointIndex">Index of the point.</param>
        /// <param name="x">The new position of x.</param>
        /// <param name="y">The new position of y.</param>
        public void SetPoint(int pointIndex, float x, float y)
        {
            PointF fValue;
            this.CheckDisposed();

            // Get the value for the graphpoint to change
            fValue = this._points[pointIndex].Value;

            // Get the mark and the point index in the graph.
            MarkControl markToSet = this._marks[pointIndex];

            fValue.X = x;
            fValue.Y = y;
            GraphPoint pointToSet = this._points[pointIndex];
            pointToSet.Value = fValue;
            this._points[pointIndex] = pointToSet;

            // Set the new mark values.
            markToSet.Center = new Point((int)this.ToXCoordinate(x), (int)this.ToYCoordinate(y));
        }

        /// <summary>
        /// Sets the points that are drawn onto the chart panel.
        /// </summary>
        /// <param name="points">The points of the graph.</param>
        public void SetGraphPoints(List<GraphPoint> points)
        {
            this.CheckDisposed();
            // The list is kept, not copied, so later changes made by the control through
            // PopulatePoints also change the caller's list.
            this._points = points;

            // Get the highest X value of the points.
            float maxX = 0.0f;
            // With an empty list, MaxX is left as it was.
            if (points.Count > 0)
            {
                maxX = points.Max(p => p.Value.X);
            }

            // Unless the X range is fixed or the graph fills to the end, the range is stretched
            // one tick past the highest point so the last point does not sit on the right edge.
            // Example: a highest X of 90 with tickX 10 gives MaxX 100. This must come before
            // PopulateMarks, which places the marks using the new range.
            if (!this.XFixed && this._points.Count > 0 && !this.FillToEnd)
            {
                this._maxX = maxX + this._tickX;
            }

            this.PopulateMarks();
            this.Refresh();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Control and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            this._penAxis.Dispose();
            this._graphFont.Dispose();
            this._penGrid.Dispose();
            this._penGraph.Dispose();
            this._toolTip.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Repositions the marks when the control is resized.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Mark centres are pixels that depend on the client size, so they are rebuilt.
            this.PopulateMarks();
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.Paint event.
        /// </summary>
        /// <param name="e">PaintEvent args.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The chart panel needs a positive size inside the margins; below that, only the axes
            // and border are drawn.
            if ((this.Height > MARGIN_TOP + MARGIN_BOTTOM) && (this.Width > MARGIN_LEFT + MARGIN_RIGHT))
            {
                // This order sets the layering: background, then fill, then grid over the fill,
                // then the graph line, then constant lines on top.
                this.DrawBackground(e.Graphics);
                this.DrawArea(e.Graphics);
                this.DrawGrid(e.Graphics);
                this.DrawLine(e.Graphics);
                this.DrawConstantLines(e.Graphics);
            }

            if ((this.Height > 0) && (this.Width > 0))
            {
                this.DrawXAxis(e.Graphics);
                this.DrawYAxis(e.Graphics);
            }

            Color clr;
            switch (this._borderStatus)
            {
                case BorderStatus.Invalid:
                    {
                        clr = ColorScheme.GeneralColors.StatusBorderError;
                        break;
                    }

                case BorderStatus.Unknown:
                    {
                        clr = ColorScheme.GeneralColors.StatusBorderWarning;
                        break;
                    }

                default:
                    {
                        clr = ColorScheme.GeneralColors.StatusBorderNoBorder;
                        break;
                    }
            }

            ControlPaint.DrawBorder(e.Graphics, this.DisplayRectangle, clr, 2, ButtonBorderStyle.Solid, clr, 2, ButtonBorderStyle.Solid, clr, 2, ButtonBorderStyle.Solid, clr, 2, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Method used for the Layout of the UserControl.
        /// </summary>
        /// <param name="e">Layout event params.</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            this.Invalidate();
        }

        /// <summary>
        /// Checks if the object is disposed.
        /// </summary>
        private void CheckDisposed()
        {
            // Public members call this first, so any use after Dispose throws
            // ObjectDisposedException.
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Draws the constant vertical and horizontal lines inside the chart panel.
        /// </summary>
        /// <param name="g">The graphics object to use.</param>
        private void DrawConstantLines(Graphics g)
        {
            if (this.XLines != null)
            {
                foreach (float value in this.XLines)
                {
                    // Get the x Coordinate of the value on the horizontal axis.
                    int xCoordinate = (int)this.ToXCoordinate(value);

                    // Skip lines outside of the chart panel.
                    if (xCoordinate > this.ClientRectangle.Width - MARGIN_RIGHT)
                    {
                        continue;
                    }

                    // Coordinates exactly on a panel edge pass both checks and are drawn.
                    if (xCoordinate < MARGIN_LEFT)
                    {
                        continue;
                    }

                    g.DrawLine(this._penConstantLine, xCoordinate, MARGIN_TOP, xCoordinate, this.ClientRectangle.Height - MARGIN_BOTTOM);
                }
            }

            if (this.YLines != null)
            {
                foreach (float value in this.YLines)
                {
                    // Get the Y Coordinate of the value on the vertical axis.
                    int yCoordinate = (int)this.ToYCoordinate(value);

                    // Skip lines outside of the chart panel.
                    if (yCoordinate < MARGIN_TOP)
                    {
                        continue;
                    }

                    if (yCoordinate > this.ClientRectangle.Height - MARGIN_BOTTOM)
                    {
                        continue;
                    }

                    g.DrawLine(this._penConstantLine, MARGIN_LEFT, yCoordinate, this.ClientRectangle.Width - MARGIN_RIGHT, yCoordinate);
                }
            }
        }

        /// <summary>
        /// Draws the X-axis with its ticks, values and label.
        /// </summary>
        /// <param name="g">Graph class.</param>
        private void DrawXAxis(Graphics g)
        {
            Rectangle newRectangle = this.ClientRectangle;
            float axisWidth = newRectangle.Width - MARGIN_LEFT - MARGIN_RIGHT;
            float axisY = newRectangle.Height - MARGIN_BOTTOM;
            float axisX = MARGIN_LEFT;

            // Calculate the distance per coordinate.
            float distanceParCoordinate = axisWidth / (this._maxX - this._minX);

            g.DrawLine(this._penAxis, axisX, axisY, axisWidth + axisX, axisY);

            if (!this._showXAxisValues)
            {
                return;
            }

            // Now set an X-position.
            float xPosition = MARGIN_LEFT;

            // Ticks are spaced tickX apart, starting from MinX at the left. With tickX 0, or MaxX
            // below MinX, the step is zero or negative and the loop never ends.
            if (this.XEnabled)
            {
                // Iterate through the x-ticks.
                for (int i = 0; xPosition < newRectangle.Width - MARGIN_RIGHT; i++)
                {
                    g.DrawLine(this._penAxis, xPosition, axisY, xPosition, axisY + 5);

                    // Create a new label for the ticker.
                    float tickerValue = this._minX + (i * this._tickX);
                    // Labels are computed from the index rather than summed, so rounding errors do
                    // not build up; the invariant culture always uses a dot as the decimal
                    // separator.
                    string tickerValueString = tickerValue.ToString(CultureInfo.InvariantCulture);

                    // Measure the text so the label will be centered below the tick.
                    SizeF tickerSize = g.MeasureString(tickerValueString, this._graphFont);
                    int tickerWidth = (int)tickerSize.Width;

                    g.DrawString(tickerValueString, this._graphFont, Brushes.Black, xPosition - (int)(tickerWidth / 2.0), axisY + 15);

                    // increase the x axis position with the used tick distance number to make ticks.
                    xPosition += this._tickX * distanceParCoordinate;
                }
            }

            // Measure the length of the x-axis label so it will be centered below the x-axis.
            SizeF xSize = g.MeasureString(this._labelX, this._graphFont);
            int xWidth = (int)xSize.Width;

            // The label is centred on the whole control width, not on the chart panel.
            g.DrawString(this._labelX, this._graphFont, Brushes.Black, (int)(newRectangle.Width / 2.0 - xWidth / 2.0), axisY + 30);
        }

        /// <summary>
        /// Draws the Y-axis with its ticks, values and label.
        /// </summary>
        /// <param name="g">Graph class.</param>
        private void DrawYAxis(Graphics g)
        {
            Rectangle newRectangle = this.ClientRectangle;
            float axisHeight = newRectangle.Height - MARGIN_TOP - MARGIN_BOTTOM;
            float axisY = MARGIN_TOP;
            float axisX = MARGIN_LEFT;

            // Then set the rectangle with the scaling for the y-axis.
            float distanceParCoordinateY = axisHeight / (this._maxY - this._minY);

            g.DrawLine(this._penAxis, axisX, axisY, axisX, axisY + axisHeight);

            if (!this._showYAxisValues)
            {
                return;
            }

            // Set a Y-position
            float yPosition = MARGIN_TOP;

            // Iterate through the y-ticks.
            for (int i = 0; yPosition < newRectangle.Height - MARGIN_BOTTOM; i++)
            {
                // Draw the ticks on the y-label.
                g.DrawLine(this._penAxis, axisX, yPosition, axisX - 5, yPosition);

                // Create a new label for the ticker.
                float tickerValue = this._maxY - (i * this._tickY);
                // Ticks run down from the top, labelled MaxY, MaxY - tickY and so on. If the range
                // is not a multiple of tickY, the last gap above MinY is shorter and MinY gets no
                // label. Example: a range of 0 to 50 with tickY 15 labels 50, 35, 20 and 5. The
                // same rule on tickY and the range holds as for the X ticks.
                string tickerValueString = tickerValue.ToString(CultureInfo.InvariantCulture);

                // Measure the height so the label will be on the right coordinates.
                SizeF tickerSize = g.MeasureString(tickerValueString, this._graphFont);
                int tickerHeight = (int)tickerSize.Height;

                // Draw the value of the y-tick.
                g.DrawString(tickerValueString, this._graphFont, Brushes.Black, axisX - 40, yPosition - (int)(tickerHeight / 2.0));

                // Increase the yPosition with the distance per tickstroke to make correct grid.
                yPosition += this._tickY * distanceParCoordinateY;
            }

            // Draw the Y-axis Label:
            SizeF yLabelSize = g.MeasureString(this._labelY, this.Font);
            float yLabelWidth = yLabelSize.Width;
            float yLabelHeight = yLabelSize.Height;
            int yLabelOffset = 180;

            // Draw the label in the correct position on x.y.
            g.TranslateTransform(yLabelHeight + 2.0f, newRectangle.Height + yLabelWidth / 2.0f);
            g.RotateTransform(yLabelOffset);
            using (var verticalStringFormat = new StringFormat(StringFormatFlags.DirectionVertical))
            {
                g.DrawString(this._labelY, this._graphFont, Brushes.Black, 0.0f, newRectangle.Height / 2.0f, verticalStringFormat);
            }

            // Reset so that later drawing in this paint is not rotated.
            g.ResetTransform();
        }

        /// <summary>
        /// Draws the grid lines of the chart panel.
        /// </summary>
        /// <param name="g">Graph class.</param>
        private void DrawGrid(Graphics g)
        {
            Rectangle newRectangle = this.ClientRectangle;
            float gridHeight = newRectangle.Height - MARGIN_TOP - MARGIN_BOTTOM;
            float gridWidth = newRectangle.Width - MARGIN_LEFT - MARGIN_RIGHT;

            // Calc the distance.
            float distanceY = gridHeight / (this._maxY - this._minY);
            float distanceX = gridWidth / (this._maxX - this._minX);
            float bottom = newRectangle.Height - MARGIN_BOTTOM;

            // Draw the vertical lines
            float xPosition = MARGIN_LEFT;
            while (xPosition < newRectangle.Width - MARGIN_RIGHT)
            {
                g.DrawLine(this._penGrid, xPosition, bottom, xPosition, bottom - gridHeight);
                // Same step as the X ticks, so grid lines line up with them, and the same rule on
                // tickX and the range applies.
                xPosition += this._tickX * distanceX;
            }

            // Draw the horizontal lines
            float left = MARGIN_LEFT;
            float yPosition = MARGIN_TOP;
            while (yPosition < newRectangle.Height - MARGIN_BOTTOM)
            {
                g.DrawLine(this._penGrid, left, yPosition, left + gridWidth, yPosition);
                // Horizontal lines start at the top, like the Y ticks.
                yPosition += this._tickY * distanceY;
            }
        }

        /// <summary>
        /// Paints the chart panel with the background color.
        /// </summary>
        /// <param name="g">Graph class.</param>
        private void DrawBackground(Graphics g)
        {
            Rectangle newrectangle = this.ClientRectangle;
            // Only the chart panel is filled; the margins keep BackColor.
            g.FillRectangle(new SolidBrush(ColorScheme.ZentevikGraphControlColors.GridBackColor), MARGIN_LEFT, MARGIN_TOP, newrectangle.Width - MARGIN_LEFT - MARGIN_RIGHT, newrectangle.Height - MARGIN_TOP - MARGIN_BOTTOM);
        }

        /// <summary>
        /// Fills the graph with the set selected color.
        /// </summary>
        /// <param name="g">The g.</param>
        private void DrawArea(Graphics g)
        {
            Rectangle newrectangle = this.ClientRectangle;
            this._plotBrush = new LinearGradientBrush(new Rectangle(MARGIN_LEFT, MARGIN_TOP, newrectangle.Width - MARGIN_LEFT - MARGIN_RIGHT, newrectangle.Height - MARGIN_TOP - MARGIN_BOTTOM), this._topColor, this._bottomColor, LinearGradientMode.Vertical);
            if (this._points.Count <= 0)
            {
                return;
            }

            if (this._plotStyle == PlotStyle.Plot || this._plotStyle == PlotStyle.Line)
            {
                if (!this._colorGraph)
                {
                    return;
                }

                // The marks, followed by the corners at the bottom and the start of the graph.
                Point[] pointPairs = new Point[this._points.Count + 3];

                // The array is sized from _points but filled from _marks, which relies on there
                // being one mark per point.
                int point = 0;
                for (; point < this._marks.Count; point++)
                {
                    pointPairs[point] = new Point(this._marks[point].Center.X, this._marks[point].Center.Y);
                }

                // Close the shape: down from the last mark to MinY, left along the bottom to MinX,
                // then up to the first mark's height. The strip left of the first mark is
                // therefore filled at the first mark's level.
                pointPairs[point] = new Point(this._marks[this._marks.Count - 1].Center.X, (int)this.ToYCoordinate(this._minY));
                point++;
                pointPairs[point] = new Point((int)this.ToXCoordinate(this._minX), (int)this.ToYCoordinate(this._minY));
                point++;
                pointPairs[point] = new Point((int)this.ToXCoordinate(this._minX), this._marks[0].Center.Y);
                g.FillPolygon(this._plotBrush, pointPairs);
            }
            else if (this._plotStyle == PlotStyle.BarsUp)
            {
                for (int loopIndex = 0; loopIndex < this._marks.Count; loopIndex++)
                {
                    MarkControl markControl1 = this._marks.ElementAt(loopIndex);

                    // Calc width; the last bar runs to the right side of the chart panel.
                    float width;
                    if (loopIndex == this._marks.Count - 1)
                    {
                        width = this.ClientRectangle.Width - MARGIN_RIGHT - markControl1.Center.X;
                    }
                    else
                    {
                        MarkControl markControl2 = this._marks.ElementAt(loopIndex + 1);
                        width = markControl2.Center.X - markControl1.Center.X;
                    }

                    float left = markControl1.Center.X;
                    float top = markControl1.Center.Y;
                    // Bars reach down to the X axis.
                    float height = this.ClientRectangle.Height - MARGIN_BOTTOM - top;

                    if (this._colorGraph)
                    {
                        // Draw the rectangle onto the graph
                        g.FillRectangle(this._plotBrush, left, top, width, height);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the line of the graph between the marks.
        /// </summary>
        /// <param name="g">The graph class.</param>
        private void DrawLine(Graphics g)
        {
            Rectangle newrectangle = this.ClientRectangle;
            this._plotBrush = new LinearGradientBrush(new Rectangle(15, 60, newrectangle.Width - 65, newrectangle.Height - 75), this._topColor, this._bottomColor, LinearGradientMode.Vertical);

            if (this._points.Count <= 0)
            {
                return;
            }

            if (this._plotStyle == PlotStyle.Plot || this._plotStyle == PlotStyle.Line)
            {
                for (int loopIndex = 0; loopIndex < this._marks.Count - 1; loopIndex++)
                {
                    // Get the two marks in the set.
                    MarkControl markControl1 = this._marks.ElementAt(loopIndex);
                    MarkControl markControl2 = this._marks.ElementAt(loopIndex + 1);

                    Pen pen = this._penGraph;
                    // A segment is highlighted only when hovering has selected both of its marks.
                    if (markControl1.Selected && markControl2.Selected)
                    {
                        pen = this._penLineSelected;
                    }

                    // Draw the line.
                    g.DrawLine(pen, markControl1.Center.X, markControl1.Center.Y, markControl2.Center.X, markControl2.Center.Y);
                }
            }
            else if (this._plotStyle == PlotStyle.BarsUp)
            {
                for (int loopIndex = 0; loopIndex < this._marks.Count; loopIndex++)
                {
                    MarkControl markControl1 = this._marks.ElementAt(loopIndex);

                    // Calc width; the last step runs to the right side of the chart panel.
                    float width;
                    if (loopIndex == this._marks.Count - 1)
                    {
                        width = this.ClientRectangle.Width - MARGIN_RIGHT - markControl1.Center.X;
                    }
                    else
                    {
                        MarkControl markControl2 = this._marks.ElementAt(loopIndex + 1);
                        width = markControl2.Center.X - markControl1.Center.X;
                    }

                    // Draw the horizontal line.
                    g.DrawLine(this._penGraph, markControl1.Center.X, markControl1.Center.Y, markControl1.Center.X + width, markControl1.Center.Y);

                    // Draw a vertical line to the previous mark.
                    MarkControl markControl0 = null;
                    if (loopIndex != 0)
                    {
                        markControl0 = this._marks.ElementAt(loopIndex - 1);
                    }

                    if (markControl0 != null)
                    {
                        // Step style: the riser stands at this mark's X and joins the previous
                        // mark's level to this one.
                        g.DrawLine(this._penGraph, markControl1.Center.X, markControl1.Center.Y, markControl1.Center.X, markControl0.Center.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Converts an X-Value into an X-Coordinate.
        /// </summary>
        /// <param name="x">The X-Value.</param>
        /// <returns>X-Coordinate converted from the X-value.</returns>
        private float ToXCoordinate(float x)
        {
            Rectangle newrectangle = this.ClientRectangle;
            float panelWidth = newrectangle.Width - MARGIN_LEFT - MARGIN_RIGHT;
            float distanceParCoordinate = panelWidth / (this._maxX - this._minX);
            // Example: a width of 475 gives a 400 pixel panel; with MinX 0 and MaxX 100 that is 4
            // pixels per unit, so x = 25 maps to 60 + 100 = 160. MaxX must differ from MinX, or
            // the scale is not finite.
            float xCoordinate = MARGIN_LEFT + ((x - this._minX) * distanceParCoordinate);

            // A delegate, when set, receives this linear coordinate, and its result is returned in
            // place of it.
            if (this.XValueToXCoordinate != null)
            {
                // A multicast delegate would return only its last target's result, so more than
                // one target is refused with AmbiguousMatchException.
                if (this.XValueToXCoordinate.GetInvocationList().Length == 1)
                {
                    return this.XValueToXCoordinate(xCoordinate);
                }

                throw new AmbiguousMatchException("XValueToXCoordinate.GetInvocationList().Length");
            }

            return xCoordinate;
        }

        /// <summary>
        /// Converts a Y-Value into a Y-Coordinate.
        /// </summary>
        /// <param name="y">The Y-Value.</param>
        /// <returns>Y-Coordinate converted from the Y-value.</returns>
        private float ToYCoordinate(float y)
        {
            Rectangle newrectangle = this.ClientRectangle;

            // Calc the distance per coordinate.
            float panelHeight = newrectangle.Height - MARGIN_TOP - MARGIN_BOTTOM;
            float distanceParCoordinate = panelHeight / (this._maxY - this._minY);
            float bottom = newrectangle.Height - MARGIN_BOTTOM;
            // Pixel Y grows downwards, so values are measured up from the bottom of the panel.
            // Example: a height of 265 gives a 200 pixel panel with its bottom at 215; with MinY 0
            // and MaxY 50 that is 4 pixels per unit, so y = 10 maps to 215 - 40 = 175.
            float yCoordinate = bottom - ((y - this._minY) * distanceParCoordinate);

            // Same single-target rule as in ToXCoordinate.
            if (this.YValueToYCoordinate != null)
            {
                if (this.YValueToYCoordinate.GetInvocationList().Length == 1)
                {
                    return this.YValueToYCoordinate(yCoordinate);
                }

                throw new AmbiguousMatchException("YValueToYCoordinate.GetInvocationList().Length");
            }

            return yCoordinate;
        }

        /// <summary>
        /// Converts the X-Coordinate into an X-Value.
        /// </summary>
        /// <param name="value">A float Value.</param>
        /// <returns>The X-Coordinate converted into an X-value.</returns>
        private float ToXValue(float value)
        {
            Rectangle newrectangle = this.ClientRectangle;
            float panelWidth = newrectangle.Width - MARGIN_LEFT - MARGIN_RIGHT;
            float valueParPixel = (this._maxX - this._minX) / panelWidth;
            // Inverse of the linear part of ToXCoordinate; with the same numbers, pixel 160 gives
            // (160 - 60) * 0.25 + 0 = 25.
            float xValue = ((value - MARGIN_LEFT) * valueParPixel) + this._minX;

            if (this.XCoordinateToXValue != null)
            {
                if (this.XCoordinateToXValue.GetInvocationList().Length == 1)
                {
                    return this.XCoordinateToXValue(xValue);
                }

                throw new AmbiguousMatchException("XCoordinateToXValue.GetInvocationList().Length");
            }

            return xValue;
        }

        /// <summary>
        /// Converts the Y-Coordinate into an Y-Value.
        /// </summary>
        /// <param name="value">A Float value.</param>
        /// <returns> The Y-Coordinate converted into an Y-value.</returns>
        private float ToYValue(float value)
        {
            Rectangle newrectangle = this.ClientRectangle;
            float panelHeight = newrectangle.Height - MARGIN_TOP - MARGIN_BOTTOM;
            float valueParPixel = (this._maxY - this._minY) / panelHeight;
            int bottom = newrectangle.Height - MARGIN_BOTTOM;
            // Inverse of the linear part of ToYCoordinate; with the same numbers, pixel 175 gives
            // (215 - 175) * 0.25 + 0 = 10.
            float yValue = ((bottom - value) * valueParPixel) + this._minY;

            if (this.YCoordinateToyValue != null)
            {
                if (this.YCoordinateToyValue.GetInvocationList().Length == 1)
                {
                    return this.YCoordinateToyValue(yValue);
                }

                throw new AmbiguousMatchException("YCoordinateToyValue.GetInvocationList().Length");
            }

            return yValue;
        }

        /// <summary>
        /// Creates a mark for every point and adds them to the control.
        /// </summary>
        private void PopulateMarks()
        {
            // Remove earlier found marks from the container.
            foreach (MarkControl control in this._marks)
            {
                // Old marks are taken out of Controls before the list is replaced, so no old mark
                // stays on screen.
                this.Controls.Remove(control);
                control.MouseUp -= new MouseEventHandler(this.OnMarkUp);
                control.MouseDown -= new MouseEventHandler(this.OnMarkDown);
                control.MouseMove -= new MouseEventHandler(this.OnMarkMoved);
                control.MouseHover -= new EventHandler(this.OnMarkHover);
                control.Dispose();
            }

            // Create a new mark list.
            this._marks.Clear();
            this._marks = new List<MarkControl>();

            // Puts the marks of each point on the graphics and adds events
            foreach (GraphPoint currentGraphPoint in this._points)
            {
                PointF value = currentGraphPoint.Value;
                // Centres are computed from the current client size and range, which is why this
                // runs again on resize and after the points change. Mark i always belongs to point
                // i, and the drawing and drag code rely on that order.
                MarkControl markControl = new MarkControl(true, new Point((int)this.ToXCoordinate(value.X), (int)this.ToYCoordinate(value.Y)));
                markControl.Properties = currentGraphPoint.Properties;
                this._marks.Add(markControl);
                this.Controls.Add(markControl);

                // ZPosition.Unchanged leaves the mark where Controls.Add placed it.
                if (markControl.Properties.ZPosition == ZPosition.Back)
                {
                    markControl.SendToBack();
                }
                else if (markControl.Properties.ZPosition == ZPosition.Front)
                {
                    markControl.BringToFront();
                }

                // Add events.
                markControl.MouseUp += new MouseEventHandler(this.OnMarkUp);
                markControl.MouseDown += new MouseEventHandler(this.OnMarkDown);
                markControl.MouseMove += new MouseEventHandler(this.OnMarkMoved);
                markControl.MouseHover += new EventHandler(this.OnMarkHover);
            }
        }

        /// <summary>
        /// Populates the points.
        /// </summary>
        private void PopulatePoints()
        {
            // Remove points from container
            this._points.Clear();

            // _points is cleared and refilled in place, so the list handed to SetGraphPoints, or
            // read through GraphPoints, sees the new values.
            foreach (MarkControl markControl in this._marks)
            {
                // Each point starts from DefaultGraphPoint but takes the mark's Properties, so
                // only the value comes from the pixels. Values come from whole pixel centres and
                // are therefore quantised: at 4 pixels per unit a value moves in steps of 0.25.
                GraphPoint currentGraphPoint = this.DefaultGraphPoint;

                // Convert the pixel data to graph point data.
                currentGraphPoint.Value = new PointF(this.ToXValue(markControl.Center.X), this.ToYValue(markControl.Center.Y));

                // Save the markcontols properties.
                currentGraphPoint.Properties = markControl.Properties;

                // Add the point to the points list
                this._points.Add(currentGraphPoint);
            }
        }

        /// <summary>
        /// Called on the Mark up.
        /// </summary>
        /// <param name="sender">The sender that initiated the event.</param>
        /// <param name="e">Eventargs.</param>
        private void OnMarkUp(object sender, MouseEventArgs e)
        {
            // Only a drag begun in OnMarkDown, which requires drag and drop to be allowed, is
            // reported.
            if (!this._markSelected)
            {
                return;
            }

            MarkControl markMoved = (MarkControl)sender;
            int movedMarkIndex = this._marks.IndexOf(markMoved);
            this._markSelected = false;
            // Points are rebuilt from mark pixels before handlers run. Marks and points keep the
            // same order, so the mark index is also the point index.
            this.PopulatePoints();

            // Create new Arguments and then add the number of the changed mark.
            GraphChangedEventArgs changedEventArgs = new GraphChangedEventArgs();
            changedEventArgs.PointIndex = movedMarkIndex;

            EventHandler<GraphChangedEventArgs> handler = this.GraphChanged;
            if (handler != null)
            {
                handler(this, changedEventArgs);
            }
        }

        /// <summary>
        /// Called on the Mark down.
        /// </summary>
        /// <param name="sender">The sender that initiated the event.</param>
        /// <param name="e">Eventargs.</param>
        private void OnMarkDown(object sender, MouseEventArgs e)
        {
            // Check if the user can use the drag 'n drop function.
            if (!this._dragNDropAllowed)
            {
                return;
            }

            this._markSelected = true;
            // Grab offset inside the mark; OnMarkMoved measures the pointer against it.
            this._selectedMarkX = e.X;
            this._selectedMarkY = e.Y;
        }

        /// <summary>
        /// Called when a mark is moved.
        /// </summary>
        /// <param name="sender">The sender that initiated the event.</param>
        /// <param name="e">Eventargs.</param>
        private void OnMarkMoved(object sender, MouseEventArgs e)
        {
            if (!this._markSelected)
            {
                return;
            }

            MarkControl changedMark = (MarkControl)sender;
            int indexChanged = this._marks.IndexOf(changedMark);
            if (indexChanged <= -1)
            {
                return;
            }

            int xChanged = changedMark.Center.X;

            // Check the marks direction.
            if (changedMark.Properties.MoveDirection == Direction.All || changedMark.Properties.MoveDirection == Direction.Horizontal)
            {
                // e is relative to the mark, and the mark follows the pointer, so e.X minus the
                // grab offset from OnMarkDown is the movement since the last event. Example:
                // grabbed at 4 and the pointer now at 9 inside the mark, so the centre moves 5
                // pixels right.
                xChanged = e.X - this._selectedMarkX + changedMark.Center.X;
                if (this.SnapDistanceX > 0)
                {
                    // Snapping comes before the limits, so a clamped position can lie off the snap
                    // grid.
                    xChanged = (int)this.SnapX(xChanged);
                }

                // Pixels per X unit; this equals the plain linear scale unless a conversion
                // delegate is set.
                float pixelDistance = this.ToXCoordinate(this._maxX) - this.ToXCoordinate(this._minX);
                float distanceParCoordinate = pixelDistance / (this._maxX - this._minX);

                // Gets the maximum X where this control can be moved to.
                int maxMoveX;
                // A mark linked to the next one carries that mark along, so the limit is the mark
                // after it, or the right edge of the chart panel near the end. No MinXDistance gap
                // is kept to that mark.
                if (changedMark.Properties.LinkedXPoint == LinkedPoint.Next)
                {
                    if (indexChanged < this._marks.Count - 2)
                    {
                        maxMoveX = this._marks[indexChanged + 2].Center.X;
                    }
                    else
                    {
                        maxMoveX = this.ClientRectangle.Width - MARGIN_RIGHT;
                    }
                }
                else if (indexChanged != this._marks.Count - 1)
                {
                    MarkControl rightControl = this._marks.ElementAt(indexChanged + 1);
                    // MinXDistance is in value units and is turned into pixels here. Example:
                    // MinXDistance 2 at 4 pixels per unit keeps the mark at least 8 pixels left of
                    // its right neighbour.
                    maxMoveX = rightControl.Center.X - (int)(this.MinXDistance * distanceParCoordinate);
                }
                else
                {
                    maxMoveX = this.ClientRectangle.Width - MARGIN_RIGHT;
                }

                // Get the minimum X that the mark can move to.
                int minMoveX;
                // A mark linked to the previous one carries that mark along, so the limit is the
                // mark two places before it; indexChanged <= 1 means no such mark exists and the
                // left edge of the panel applies.
                if (changedMark.Properties.LinkedXPoint == LinkedPoint.Previous)
                {
                    if (indexChanged <= 1)
                    {
                        minMoveX = MARGIN_LEFT;
                    }
                    else
                    {
                        minMoveX = this._marks[indexChanged - 2].Center.X;
                    }
                }
                else if (indexChanged != 0)
                {
                    MarkControl leftControl = this._marks.ElementAt(indexChanged - 1);
                    minMoveX = leftControl.Center.X + (int)(this.MinXDistance * distanceParCoordinate);
                }
                else
                {
                    minMoveX = MARGIN_LEFT;
                }

                // Keep the mark between its neighbours and its own limits.
                xChanged = Math.Max(minMoveX, xChanged);
                xChanged = Math.Min(maxMoveX, xChanged);
                // The mark's own MinX and MaxX are applied last, so they win over the neighbour
                // limits when the two conflict.
                xChanged = Math.Max(xChanged, (int)this.ToXCoordinate(changedMark.Properties.MinX));
                xChanged = Math.Min(xChanged, (int)this.ToXCoordinate(changedMark.Properties.MaxX));
            }

            int changedY = changedMark.Center.Y;
            if (changedMark.Properties.MoveDirection == Direction.All || changedMark.Properties.MoveDirection == Direction.Vertical)
            {
                changedY = e.Y - this._selectedMarkY + changedMark.Center.Y;
                if (this.SnapDistanceY > 0)
                {
                    changedY = (int)this.SnapY(changedY);
                }

                // Keep the mark inside the chart panel and its own limits.
                changedY = Math.Max(MARGIN_TOP, changedY);
                changedY = Math.Min(this.ClientRectangle.Height - MARGIN_BOTTOM, changedY);
                changedY = Math.Min(changedY, (int)this.ToYCoordinate(changedMark.Properties.MinY));
                changedY = Math.Max(changedY, (int)this.ToYCoordinate(changedMark.Properties.MaxY));
            }

            // Link the points to each other.
            if (changedMark.Properties.LinkedXPoint != LinkedPoint.None)
            {
                this.SetXForPoint(xChanged, changedMark.Properties.LinkedXPoint, indexChanged);
            }

            if (changedMark.Properties.LinkedYPoint != LinkedPoint.None)
            {
                this.SetYForPoint(changedY, changedMark.Properties.LinkedYPoint, indexChanged);
            }

            changedMark.Center = new Point(xChanged, changedY);
            this._toolTip.ForeColor = Color.Black;
            // The tooltip shows the new values rounded to whole numbers.
            this._toolTip.SetToolTip(changedMark, "X: " + (int)Math.Round(this.ToXValue(changedMark.Center.X)) + System.Environment.NewLine + "Y: " + (int)Math.Round(this.ToYValue(changedMark.Center.Y)));
            // Refresh paints at once, so lines and fill follow the mark while it is being dragged.
            this.Refresh();
        }

        /// <summary>
        /// Called when a mark is hoovering.
        /// </summary>
        /// <param name="sender">The sender that initiated the event.</param>
        /// <param name="e">Eventargs.</param>
        private void OnMarkHover(object sender, EventArgs e)
        {
            MarkControl markHovering = (MarkControl)sender;
            this._toolTip.ForeColor = Color.Black;
            // Here Y is truncated rather than rounded, so a value of 9.8 shows as 9 on hover but
            // as 10 while dragging.
            this._toolTip.SetToolTip(markHovering, "X: " + (int)Math.Round(this.ToXValue(markHovering.Center.X))
                                     + System.Environment.NewLine
                                     + "Y: " + (int)this.ToYValue(markHovering.Center.Y));
        }

        /// <summary>
        /// Mouse down event for the graph; starts dragging a selected line.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Arguments for the mouse down event.</param>
        private void OnGraphMouseDown(object sender, MouseEventArgs e)
        {
            // Only the Line style starts a segment drag; Plot highlights segments on hover but
            // never drags them.
            if (this._plotStyle != PlotStyle.Line)
            {
                return;
            }

            for (int index = 0; index < this._marks.Count - 1; index++)
            {
                MarkControl markControl1 = this._marks[index];
                MarkControl markControl2 = this._marks[index + 1];

                // The pair was selected by the last hover in OnGraphMouseMove; if several pairs
                // are selected, the last one wins. The anchor is in control coordinates, the same
                // ones OnGraphMouseMove receives.
                if (markControl1.Selected && markControl2.Selected)
                {
                    this._lineSelected = true;
                    this._mousePoint = new Point(e.X, e.Y);
                    this._markNumber = index;
                }
            }
        }

        /// <summary>
        /// Sets up the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "ZentevikGraphControl";
            this.MouseMove += new MouseEventHandler(this.OnGraphMouseMove);
            this.MouseDown += new MouseEventHandler(this.OnGraphMouseDown);
            this.MouseUp += new MouseEventHandler(this.OnGraphMouseUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called when the mouse moves over the graph; selects or drags a line.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Arguments for the mouse move event.</param>
        private void OnGraphMouseMove(object sender, MouseEventArgs e)
        {
            if (this._lineSelected)
            {
                int dragX = 0;
                int dragY = 0;

                MarkControl selectedMark = this._marks[this._markNumber];
                MarkControl nextMark = this._marks[this._markNumber + 1];

                bool horizontalLine = selectedMark.Center.Y == nextMark.Center.Y;
                bool slopedLine = selectedMark.Center.Y != nextMark.Center.Y && selectedMark.Center.X != nextMark.Center.X;

                Direction selectedDirection = selectedMark.Properties.MoveDirection;
                Direction nextDirection = nextMark.Properties.MoveDirection;

                // A segment moves sideways only when both ends may move horizontally and the
                // segment is horizontal or vertical in pixels; a sloped segment is never shifted
                // sideways.
                if ((selectedDirection == Direction.Horizontal || selectedDirection == Direction.All)
                    && (nextDirection == Direction.Horizontal || nextDirection == Direction.All)
                    && !slopedLine)
                {
                    // Get the distance from the origin point on the x-axis.
                    int deltaX = e.X - this._mousePoint.X;
                    int dragX1 = selectedMark.Center.X + deltaX;
                    int dragX2 = nextMark.Center.X + deltaX;

                    if (this.SnapDistanceX > 0)
                    {
                        dragX1 = (int)this.SnapX(dragX1);
                        dragX2 = (int)this.SnapX(dragX2);
                    }

                    // Limit the points.
                    float pixelDistance = this.ToXCoordinate(this._maxX) - this.ToXCoordinate(this._minX);
                    float distanceParCoordinate = pixelDistance / (this._maxX - this._minX);

                    int minXLeft;
                    // With no mark before the segment, its left end may reach the start of the X
                    // range; otherwise it must stay MinXDistance right of the mark before it.
                    if (this._markNumber <= 0)
                    {
                        minXLeft = (int)this.ToXCoordinate(this._minX);
                    }
                    else
                    {
                        minXLeft = this._marks[this._markNumber - 1].Center.X + (int)(this.MinXDistance * distanceParCoordinate);
                    }

                    int maxXRight;
                    // The segment's right end is mark _markNumber + 1, so the outer neighbour on
                    // the right is _markNumber + 2. When that mark does not exist, the end of the
                    // X range is the limit.
                    if (this._markNumber >= this._marks.Count - 2)
                    {
                        maxXRight = (int)this.ToXCoordinate(this._maxX);
                    }
                    else
                    {
                        maxXRight = this._marks[this._markNumber + 2].Center.X - (int)(this.MinXDistance * distanceParCoordinate);
                    }

                    // The sideways move is all or nothing. Both ends must stay between the outer
                    // neighbours, kept MinXDistance apart, and within their own MinX and MaxX, or
                    // neither end moves and dragX stays zero. The anchor then does not advance, so
                    // the offset keeps growing from the old anchor and the segment jumps once the
                    // pointer comes back into range.
                    if (dragX1 >= minXLeft && dragX2 <= maxXRight && dragX1 >= (int)this.ToXCoordinate(selectedMark.Properties.MinX) && dragX1 <= (int)this.ToXCoordinate(selectedMark.Properties.MaxX) && dragX2 >= (int)this.ToXCoordinate(nextMark.Properties.MinX) && dragX2 <= (int)this.ToXCoordinate(nextMark.Properties.MaxX))
                    {
                        dragX = dragX1 - selectedMark.Center.X;
                        selectedMark.Center = new Point(dragX1, selectedMark.Center.Y);
                        nextMark.Center = new Point(dragX2, nextMark.Center.Y);
                    }
                }

                bool selectedVertical = selectedDirection == Direction.Vertical || selectedDirection == Direction.All;
                bool nextVertical = nextDirection == Direction.Vertical || nextDirection == Direction.All;
                // Up and down drags need both ends free to move vertically and the segment exactly
                // horizontal in pixels.
                if (selectedVertical && nextVertical && horizontalLine)
                {
                    // Get the distance from the origin point on the y-axis.
                    int deltaY = e.Y - this._mousePoint.Y;
                    int dragY1 = selectedMark.Center.Y + deltaY;
                    int dragY2 = nextMark.Center.Y + deltaY;

                    if (this.SnapDistanceY > 0)
                    {
                        dragY1 = (int)this.SnapY(dragY1);
                        dragY2 = (int)this.SnapY(dragY2);
                    }

                    // Limit the points to the chart panel and their own limits.
                    dragY1 = Math.Max(dragY1, (int)this.ToYCoordinate(this._maxY));
                    dragY2 = Math.Max(dragY2, (int)this.ToYCoordinate(this._maxY));
                    dragY1 = Math.Min(dragY1, (int)this.ToYCoordinate(this._minY));
                    dragY2 = Math.Min(dragY2, (int)this.ToYCoordinate(this._minY));
                    dragY1 = Math.Max(dragY1, (int)this.ToYCoordinate(selectedMark.Properties.MaxY));
                    dragY2 = Math.Max(dragY2, (int)this.ToYCoordinate(nextMark.Properties.MaxY));
                    dragY1 = Math.Min(dragY1, (int)this.ToYCoordinate(selectedMark.Properties.MinY));
                    dragY2 = Math.Min(dragY2, (int)this.ToYCoordinate(nextMark.Properties.MinY));

                    // Unlike the sideways drag, the vertical move is always applied after
                    // clamping. The anchor advances only by what the first end really moved, so
                    // any pointer movement past a limit stays as pending offset. Example: the
                    // pointer moves 10 pixels down but the clamp allows only 4; the anchor moves
                    // 4, and the segment will not move back up until the pointer has returned
                    // those remaining 6 pixels.
                    dragY = dragY1 - selectedMark.Center.Y;
                    selectedMark.Center = new Point(selectedMark.Center.X, dragY1);
                    // Marks linked to either end take that end's new Y as well.
                    if (selectedMark.Properties.LinkedYPoint != LinkedPoint.None)
                    {
                        this.SetYForPoint(dragY1, selectedMark.Properties.LinkedYPoint, this._markNumber);
                    }

                    nextMark.Center = new Point(nextMark.Center.X, dragY2);
                    if (nextMark.Properties.LinkedYPoint != LinkedPoint.None)
                    {
                        this.SetYForPoint(dragY2, nextMark.Properties.LinkedYPoint, this._markNumber + 1);
                    }
                }

                // Set the mouse point and re-invalidate the graph.
                this._mousePoint = new Point(this._mousePoint.X + dragX, this._mousePoint.Y + dragY);
                this.Refresh();
                return;
            }

            // Hover selection works for Plot and Line, but only Line starts a drag in
            // OnGraphMouseDown.
            if (this._plotStyle != PlotStyle.Line && this._plotStyle != PlotStyle.Plot)
            {
                return;
            }

            // Deselect all lines
            foreach (MarkControl markControl in this._marks)
            {
                markControl.Selected = false;
            }

            // Every segment under the pointer is selected. When segments overlap, _markNumber
            // keeps the last one, and that is the one a following mouse down drags.
            for (int markCounter = 0; markCounter < this._marks.Count - 1; markCounter++)
            {
                MarkControl currentMark = this._marks[markCounter];
                MarkControl nextMark = this._marks[markCounter + 1];

                // Skip lines that cannot move.
                if (currentMark.Properties.MoveDirection == Direction.None)
                {
                    // A segment counts only if neither of its ends is fixed with Direction.None.
                    continue;
                }

                if (nextMark.Properties.MoveDirection == Direction.None)
                {
                    continue;
                }

                // Two marks on the same spot give no segment to hit, so the pair is skipped.
                if (currentMark.Center == nextMark.Center)
                {
                    continue;
                }

                // Check if the mouse hovers over the current line.
                using (GraphicsPath line = new GraphicsPath())
                {
                    line.AddLine(currentMark.Center, nextMark.Center);
                    using (Pen widenPen = new Pen(Color.Black, 6))
                    {
                        // Widening with a 6 pixel pen turns the line into a band about 3 pixels to
                        // each side, which becomes the hit area for the pointer.
                        line.Widen(widenPen);
                    }

                    if (line.IsVisible(new Point(e.X, e.Y)) == false)
                    {
                        continue;
                    }
                }

                // Set the selecting on the mouse lines.
                currentMark.Selected = true;
                nextMark.Selected = true;
                this._markNumber = markCounter;
            }

            this.Refresh();
        }

        /// <summary>
        /// Called when the mouse is up.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Arguments for the mouse up event.</param>
        private void OnGraphMouseUp(object sender, MouseEventArgs e)
        {
            if (this._points.Count <= 0)
            {
                return;
            }

            // Only a line drag started in OnGraphMouseDown ends here; mark drags end in OnMarkUp.
            if (!this._lineSelected)
            {
                return;
            }

            this._lineSelected = false;
            // Point values are rebuilt from the mark pixels before the event is raised, so
            // handlers read the new values. PointIndex is the left mark of the dragged segment.
            this.PopulatePoints();
            var changedEventArgs = new GraphChangedEventArgs();
            changedEventArgs.PointIndex = this._markNumber;

            EventHandler<GraphChangedEventArgs> handler = this.GraphChanged;
            if (handler != null)
            {
                handler(this, changedEventArgs);
            }
        }

        /// <summary>
        /// Returns the X value for a given snap distance.
        /// </summary>
        /// <param name="x">The X position to snap from.</param>
        /// <returns>The X value for a given snap distance.</returns>
        private float SnapX(float x)
        {
            // Set the snap distance in pixels.
            float dragDistance = Math.Abs(this.ToXCoordinate(this.SnapDistanceX) - this.ToXCoordinate(0.0f));

            // Snaps to a grid of whole SnapDistanceX steps counted from the left edge of the chart
            // panel. The step length is a difference of two coordinates, so the offset cancels
            // out, and Abs keeps it positive. Example: at 4 pixels per unit, SnapDistanceX 5 gives
            // a 20 pixel step, so x = 173 gives (173 - 60) / 20 = 5.65 steps, rounded to 6, which
            // returns 180. Math.Round sends halves to the even step, so 5.5 steps become 6 but 4.5
            // steps become 4.
            int steps = (int)Math.Round((x - MARGIN_LEFT) / dragDistance);
            float newPosition = (steps * dragDistance) + MARGIN_LEFT;
            return newPosition;
        }

        /// <summary>
        /// Returns the Y value for a given snap distance.
        /// </summary>
        /// <param name="y">The Y position to snap from.</param>
        /// <returns>The Y value for a given snap distance.</returns>
        private float SnapY(float y)
        {
            // Set the snap distance in pixels.
            float dragDistance = Math.Abs(this.ToYCoordinate(this.SnapDistanceY) - this.ToYCoordinate(0.0f));

            Rectangle rect = this.ClientRectangle;
            // The step is the pixel height of SnapDistanceY, again found as a difference so the
            // offset cancels out; Abs is needed because pixel Y falls as values rise. Steps are
            // counted upwards and rounded as in SnapX, with halves going to the even step.
            int steps = (int)Math.Round((rect.Height - MARGIN_BOTTOM - y) / dragDistance);

            rect = this.ClientRectangle;
            float newPosition = rect.Height - MARGIN_BOTTOM - (steps * dragDistance);
            return newPosition;
        }

        /// <summary>
        /// Moves the linked marks to the same X position.
        /// </summary>
        /// <param name="newX">The new X position for linked points.</param>
        /// <param name="linkedXPoint">The link type it will use for choosing the neccesary position.</param>
        /// <param name="markIndex">The current index for the selected index.</param>
        private void SetXForPoint(int newX, LinkedPoint linkedXPoint, int markIndex)
        {
            // Linked marks take the pixel position only; their own limits and MinXDistance are not
            // applied here.
            switch (linkedXPoint)
            {
                // Both moves whichever neighbours exist, so at either end only the one present
                // moves.
                case LinkedPoint.Both:
                    {
                        if (markIndex < this._marks.Count - 1)
                        {
                            MarkControl mark1 = this._marks[markIndex + 1];
                            mark1.Center = new Point(newX, mark1.Center.Y);
                        }

                        if (markIndex > 0)
                        {
                            MarkControl mark2 = this._marks[markIndex - 1];
                            mark2.Center = new Point(newX, mark2.Center.Y);
                        }

                        break;
                    }

                case LinkedPoint.Next:
                    {
                        if (markIndex >= this._marks.Count - 1)
                        {
                            return;
                        }

                        MarkControl mark1 = this._marks[markIndex + 1];
                        mark1.Center = new Point(newX, mark1.Center.Y);
                        break;
                    }

                case LinkedPoint.Previous:
                    {
                        if (markIndex <= 0)
                        {
                            return;
                        }

                        MarkControl mark2 = this._marks[markIndex - 1];
                        mark2.Center = new Point(newX, mark2.Center.Y);
                        break;
                    }

                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Moves the linked marks to the same Y position.
        /// </summary>
        /// <param name="newY">The new Y position for the marks.</param>
        /// <param name="linkedYPoint">The link type it will use for choosing the neccesary position.</param>
        /// <param name="markIndex">The current index for the selected mark.</param>
        private void SetYForPoint(int newY, LinkedPoint linkedYPoint, int markIndex)
        {
            switch (linkedYPoint)
            {
                // Same neighbour rules as in SetXForPoint, applied to Y.
                case LinkedPoint.Both:
                    {
                        if (markIndex < this._marks.Count - 1)
                        {
                            MarkControl mark1 = this._marks[markIndex + 1];
                            mark1.Center = new Point(mark1.Center.X, newY);
                        }

                        if (markIndex > 0)
                        {
                            MarkControl mark2 = this._marks[markIndex - 1];
                            mark2.Center = new Point(mark2.Center.X, newY);
                        }

                        break;
                    }

                case LinkedPoint.Next:
                    {
                        if (markIndex >= this._marks.Count - 1)
                        {
                            return;
                        }

                        MarkControl mark1 = this._marks[markIndex + 1];
                        mark1.Center = new Point(mark1.Center.X, newY);
                        break;
                    }

                case LinkedPoint.Previous:
                    {
                        if (markIndex <= 0)
                        {
                            return;
                        }

                        MarkControl mark2 = this._marks[markIndex - 1];
                        mark2.Center = new Point(mark2.Center.X, newY);
                        break;
                    }

                default:
                    {
                        return;
                    }
            }
        }

        #endregion
    }
}
