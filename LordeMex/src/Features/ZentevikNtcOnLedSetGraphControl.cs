/*
 * Hosts a four-point graph for editing a dim start point, a dim stop point and a dim level, and
 * keeps the graph and this control's fields in step. Each property setter stores its value and
 * then rebuilds the whole point set through InitializeGraphValues, passed to
 * Threading.ExecuteAction with this control. Going the other way, a drag on the graph raises
 * GraphChanged, and OnGraphControlChanged copies the point positions back into the fields and
 * raises ValuesChanged. Read-only flags decide which points can move and which values are read
 * back.
 */
namespace LordeMex.Features
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Utility;

    [ComVisibleAttribute(false)]
    public partial class ZentevikNtcOnLedSetGraphControl : UserControl
    {
        /// <summary>
        /// The Y axis always spans 0 to 100. The X axis starts at 0, and its upper end is
        /// DEFAULT_MAX_X unless MaxOhm is larger.
        /// </summary>
        private const int MIN_Y = 0;
        private const int MAX_Y = 100;
        private const int MIN_X = 0;
        private const int DEFAULT_MAX_X = 7100;
        private readonly GraphControl _graphControl;
        private readonly ZentevikStatusDecorator _graphDecorator;

        /// <summary>
        /// This is the right edge of the X axis and the fixed X of the last graph point. Only the
        /// MaxOhm setter changes it.
        /// </summary>
        private int _maxX = DEFAULT_MAX_X;
        private bool _dimLevelReadOnly;
        private bool _dimPointsReadOnly;

        /// <summary>
        /// This is the gap kept between the start and stop X values. It narrows both points' ranges
        /// and is also passed to the graph as MinXDistance.
        /// </summary>
        private int _minValuesDistance = 0;

        /// <summary>
        /// These bound where the start and stop points may be dragged. They do not bound the axis.
        /// </summary>
        private int _minOhm = 20;
        private int _maxOhm = 135;

        private int _minDimLevel = 0;
        /// <summary>
        /// The dim start, dim stop and dim level fields are written both by the setters and by the
        /// drag handler.
        /// </summary>
        private int _tDimStart;
        private int _tDimStop;
        private int _dimLevel;
        private bool _configuringAllowed = false;

        public event EventHandler ValuesChanged;

        public ZentevikNtcOnLedSetGraphControl()
        {
            this.InitComponent();

            // The range runs from the origin to the highest resistance and level. No file gives the
            // tick sizes; a tenth of each range is used.
            this._graphControl = new GraphControl(
                MIN_X,
                this._maxX,
                MIN_Y,
                MAX_Y,
                (this._maxX - MIN_X) / 10f,
                (MAX_Y - MIN_Y) / 10f,
                string.Empty,
                string.Empty,
                PlotStyle.Plot,
                false,
                false,
                ColorScheme.ZentevikGraphControlColors.DarkColor,
                ColorScheme.ZentevikGraphControlColors.BrightColor
                );
            // The handler is attached before InitializeGraphValues runs in this constructor.
            this._graphControl.GraphChanged += this.OnGraphControlChanged;

            this._graphControl.ShowXAxisValues = false;
            this.graphPanel.Controls.Add(this._graphControl);

            this._graphDecorator = new ZentevikStatusDecorator(this._graphControl);

            this._graphControl.Dock = DockStyle.Fill;
            this._graphControl.XFixed = false;
            this._graphControl.YFixed = false;

            this.InitializeGraphValues();
        }

        public bool ConfiguringAllowed
        {
            get
            {
                this.EnsureNotDisposed();
                return this._configuringAllowed;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._configuringAllowed != value)
                {
                    this._configuringAllowed = value;
                    // This runs only on a real change, so setting the same value twice does no UI
                    // work.
                    Threading.ExecuteAction(this.UpdateGraphEnablingControl, this);
                }
            }
        }
        public int DimStart
        {
            get
            {
                this.EnsureNotDisposed();
                return this._tDimStart;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._tDimStart != value)
                {
                    this._tDimStart = value;
                    // The setters share one pattern. Each one stores the value without checking
                    // its range and then rebuilds all four points, so a drag in progress is
                    // replaced by the new layout.
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }
        public int DimStop
        {
            get
            {
                this.EnsureNotDisposed();
                return this._tDimStop;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._tDimStop != value)
                {
                    this._tDimStop = value;
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }
        public int DimLevel
        {
            get
            {
                this.EnsureNotDisposed();
                return this._dimLevel;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._dimLevel != value)
                {
                    this._dimLevel = value;
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }
        public int MinOhm
        {
            get
            {
                this.EnsureNotDisposed();
                return this._minOhm;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minOhm != value)
                {
                    this._minOhm = value;
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }

        public int MaxOhm
        {
            get
            {
                this.EnsureNotDisposed();
                return this._maxOhm;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._maxOhm != value)
                {
                    this._maxOhm = value;
                    // The axis grows but never shrinks below the default. For example, MaxOhm 9000
                    // gives _maxX 9000, and MaxOhm 135 gives 7100.
                    this._maxX = this._maxOhm > DEFAULT_MAX_X ? this._maxOhm : DEFAULT_MAX_X;
                    // Both actions are queued in this order, so the graph's MaxX is set before the
                    // points that use _maxX are rebuilt.
                    Threading.ExecuteAction(() => this._graphControl.MaxX = this._maxX, this);
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }

        public int MinValuesDistance
        {
            get
            {
                this.EnsureNotDisposed();
                return this._minValuesDistance;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minValuesDistance != value)
                {
                    this._minValuesDistance = value;
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }
        public bool DimLevelsReadOnly
        {
            get
            {
                this.EnsureNotDisposed();
                return this._dimLevelReadOnly;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._dimLevelReadOnly != value)
                {
                    this._dimLevelReadOnly = value;
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }

        public bool DimPointsReadOnly
        {
            get
            {
                this.EnsureNotDisposed();
                return this._dimPointsReadOnly;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._dimPointsReadOnly != value)
                {
                    this._dimPointsReadOnly = value;
                    // The X axis values are shown only while the dim points are read-only.
                    Threading.ExecuteAction(() => this._graphControl.ShowXAxisValues = this._dimPointsReadOnly == true, this);
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }

        public int MinDimLevel
        {
            get
            {
                this.EnsureNotDisposed();
                return this._minDimLevel;
            }
            set
            {
                this.EnsureNotDisposed();
                if (this._minDimLevel != value)
                {
                    this._minDimLevel = value;
                    Threading.ExecuteAction(this.InitializeGraphValues, this);
                }
            }
        }
        public BorderStatus FenraraValuesStatus
        {
            get
            {
                this.EnsureNotDisposed();
                return this._graphControl.WidgetStatus;
            }
            set
            {
                this.EnsureNotDisposed();
                // Unlike the other setters, this one has no equality check, so every assignment is
                // passed to the graph.
                Threading.ExecuteAction(() => this._graphControl.WidgetStatus = value, this);
            }
        }

        public string FenraraValuesStatusMessage
        {
            get
            {
                this.EnsureNotDisposed();
                return this._graphDecorator.StatusMessage;
            }
            set
            {
                this.EnsureNotDisposed();
                Threading.ExecuteAction(() => this._graphDecorator.StatusMessage = value, this);
            }
        }

        public void HideXAxisForGraph()
        {
            // This sets ShowXAxisValues straight from the read-only flag, the same rule the
            // DimPointsReadOnly setter uses. It calls neither Threading.ExecuteAction nor
            // EnsureNotDisposed.
            this._graphControl.ShowXAxisValues = _dimPointsReadOnly is true;
        }

        protected override void Dispose(bool disposing)
        {
            // The decorator is disposed before the base class disposes the child controls.
            this._graphDecorator.Dispose();

            base.Dispose(disposing);
        }

        private void EnsureNotDisposed()
        {           
            // Every public property accessor calls this, so any use after disposal throws
            // ObjectDisposedException.
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        private void OnGraphControlChanged(object sender, GraphChangedEventArgs _)
        {
            // The indices follow the order used by InitializeGraphValues: 0 is the origin, 1 is
            // the start point, 2 is the level point at the stop X, and 3 is the point at the right
            // edge.
            List<GraphPoint> graphPoints = this._graphControl.GraphPoints;
            if (!this._dimPointsReadOnly)
            {
                // The fields are written directly instead of through the properties, so a drag
                // does not trigger another rebuild of the graph.
                this._tDimStart = (int)Math.Round(graphPoints[1].Value.X);
                this._tDimStop = (int)Math.Round(graphPoints[2].Value.X);
            }
            if (!this._dimLevelReadOnly)
            {
                // The level is read from the right-edge point, which is linked to the previous
                // point in Y.
                this._dimLevel = (int)Math.Round(graphPoints[3].Value.Y);
            }


            // The event is raised on every graph change, even when both read-only flags block all
            // the writes above.
            this.OnValuesChanged();
        }

        private void UpdateGraphEnablingControl()
        {
            this._graphControl.Enabled = this._configuringAllowed;
        }
        /// <summary>
        /// Method used to initialize and set the values of the graph points
        /// </summary>
        private void InitializeGraphValues()
        {
            // When the dim points are read-only, the stored start and stop values are ignored and
            // the fixed constants are drawn instead.
            int tStart = this._dimPointsReadOnly ? 22 : this._tDimStart;
            int tStop = this._dimPointsReadOnly ? 135 : this._tDimStop;

            List<GraphPoint> graphPoints = new List<GraphPoint>();
            GraphPoint newGraphPoint = this._graphControl.DefaultGraphPoint;

            // The origin point never moves. Its X and Y are linked to the last point.
            newGraphPoint.Value = new PointF(MIN_X, MIN_Y);
            newGraphPoint.Properties.MoveDirection = Direction.None;
            newGraphPoint.Properties.LinkedXPoint = LinkedPoint.LastPoint;
            newGraphPoint.Properties.LinkedYPoint = LinkedPoint.LastPoint;
            graphPoints.Add(newGraphPoint);

            GraphPoint tStartPoint = this._graphControl.DefaultGraphPoint;
            tStartPoint.Value = new PointF(tStart, MIN_Y);
            // The start point stays on the X axis and can move only sideways.
            tStartPoint.Properties.MoveDirection = this._dimPointsReadOnly ? Direction.None : Direction.Horizontal;
            tStartPoint.Properties.LinkedYPoint = LinkedPoint.LastPoint;
            tStartPoint.Properties.MinX = this._minOhm;
            // The start point's range is shortened by the minimum distance. For example, MinOhm
            // 20, MaxOhm 135 and a distance of 10 give the start point a range of 20 to 125.
            tStartPoint.Properties.MaxX = this._maxOhm - this._minValuesDistance;
            graphPoints.Add(tStartPoint);

            GraphPoint dimPointLevel = this._graphControl.DefaultGraphPoint;
            dimPointLevel.Value = new PointF(tStop, this._dimLevel);
            // The four cases are: both flags set gives None; only the points flag gives Vertical;
            // only the level flag gives Horizontal; neither flag gives Both.
            dimPointLevel.Properties.MoveDirection = this._dimPointsReadOnly ? (this._dimLevelReadOnly ? Direction.None : Direction.Vertical) : (this._dimLevelReadOnly ? Direction.Horizontal : Direction.Both);
            dimPointLevel.Properties.LinkedYPoint = LinkedPoint.FirstPoint;
            dimPointLevel.Properties.MinY = this.MinDimLevel;
            // Mirroring the start point's range, the same numbers give the stop point a range of
            // 30 to 135.
            dimPointLevel.Properties.MinX = this._minOhm + this._minValuesDistance;
            dimPointLevel.Properties.MaxX = this._maxOhm;
            graphPoints.Add(dimPointLevel);

            GraphPoint dimPointMaxLevels = this._graphControl.DefaultGraphPoint;
            dimPointMaxLevels.Value = new PointF(this._maxX, this._dimLevel);
            // With MinX equal to MaxX, this point stays at the right edge whichever direction is
            // allowed, so only its Y can change.
            dimPointMaxLevels.Properties.MinX = this._maxX;
            dimPointMaxLevels.Properties.MaxX = this._maxX;
            dimPointMaxLevels.Properties.MoveDirection = this._dimLevelReadOnly ? Direction.Horizontal : Direction.Both;
            dimPointMaxLevels.Properties.MinY = this.MinDimLevel;
            dimPointMaxLevels.Properties.LinkedYPoint = LinkedPoint.Previous;
            dimPointMaxLevels.Properties.LinkedXPoint = LinkedPoint.FirstPoint;
            graphPoints.Add(dimPointMaxLevels);

            // The list replaces any previous points on each rebuild.
            this._graphControl.SetGraphPoints(graphPoints);

            // Limit the distance between X-values
            this._graphControl.MinXDistance = this._minValuesDistance;
        }

        private void OnValuesChanged()
        {
            // The handler is copied into a local variable first, so a handler removed after the
            // null check is not called as null.
            var v = this.ValuesChanged;
            if (v == null)
            {
                return;
            }

            v(this, new EventArgs());
        }
    }
}
