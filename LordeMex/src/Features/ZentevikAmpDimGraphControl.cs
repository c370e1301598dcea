/*
 * A WinForms user control that draws level against voltage as a four-point line and lets the user
 * drag the two inner points to edit the stop and start thresholds held in an AmpDimValues. Points
 * 0 and 3 are pinned at the minimum and maximum voltage and move only vertically, so the plot
 * reads as a flat stop segment, a slope, and a flat start segment. Public setters push work
 * through Threading.ExecuteAction. A drag raises GraphChanged, which copies the rounded inner
 * coordinates into _values, recomputes every point's drag limits and raises ValuesChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikAmpDimGraphControl : UserControl
    {
        /// <summary>
        /// Axis bounds and step size are fixed at construction; every drag limit computed later is
        /// clamped against them.
        /// </summary>
        private readonly Int32 _minVoltage;
        private readonly Int32 _maxVoltage;
        private readonly Int32 _minLevel;
        private readonly Int32 _maxLevel;
        private readonly Int32 _stepSize;
        private readonly List<GraphPoint> _graphPoints = new List<GraphPoint>();
        private readonly ZentevikStatusDecorator _graphDecorator;
        /// <summary>
        /// Narrower drag limits for the stop and start points. They start at the full axis range
        /// until a caller sets the matching property.
        /// </summary>
        private Int32 _minStopVoltage;
        private Int32 _maxStopVoltage;
        private Int32 _minStopLevel;
        private Int32 _minStartVoltage;
        private Int32 _maxStartVoltage;
        private Int32 _minStartLevel;
        private Boolean _configuringAllowed;
        private GraphControl _graph;
        private AmpDimValues _values = new AmpDimValues();

        [SuppressMessage("ReSharper", "DoNotCallOverridableMethodsInConstructor")]
        public ZentevikAmpDimGraphControl(Int32 minLevel, Int32 maxLevel, Int32 minVoltage, Int32 maxVoltage,
                                         Int32 stepSize)
        {
            _minVoltage = 25;
            _maxVoltage = 634;
            _minLevel = minLevel;
            _maxLevel = 19;
            _maxLevel = maxLevel;
            _maxVoltage = maxVoltage;
            _stepSize = stepSize;
            _minVoltage = minVoltage;

            _minStopVoltage = _minVoltage;
            _minStopLevel = _minLevel;
            _maxStopVoltage = _maxVoltage;
            _minStartVoltage = _minVoltage;
            _maxStartVoltage = _maxVoltage;
            _minStartLevel = _minLevel;
            _configuringAllowed = true;
            // Order matters: InitializeComponent creates graphPanel, which receives _graph.
            // Building the points needs _graph.DefaultGraphPoint, the limit pass indexes
            // _graphPoints[0..3], and the decorator wraps the finished graph.
            InitializeComponent();
            InitializeGraphControl();
            InitializeGraphPoints();
            UpdateGraphPointProperties();
            _graphDecorator = new ZentevikStatusDecorator(_graph);
        }

        /// <summary>
        /// Raised only after a graph edit via GraphChanged. Assigning Values or a limit property
        /// does not raise it.
        /// </summary>
        public event EventHandler ValuesChanged;

        /// <summary>
        /// The getter hands out the internal instance itself. The setter stores a new AmpDimValues
        /// built from value, then recomputes limits before repositioning points.
        /// </summary>
        public AmpDimValues Values
        {
            get
            {
                VerifyIsDisposed();
                return _values;
            }

            set
            {
                VerifyIsDisposed();
                // Equal values skip both graph updates entirely.
                if (AmpDimValues.IsEqual(_values, value) == false)
                {
                    _values = new AmpDimValues(value);
                    Threading.ExecuteAction(UpdateGraphPointProperties, this);
                    Threading.ExecuteAction(UpdateComponents, this);
                }
            }
        }

        public Boolean ConfiguringAllowed
        {
            get
            {
                VerifyIsDisposed();
                return _configuringAllowed;
            }
            set
            {
                VerifyIsDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateGraphControl, this);
                }
            }
        }

        /// <summary>
        /// Reads straight from _graph, but writes are routed through Threading.ExecuteAction like
        /// the other setters.
        /// </summary>
        public BorderStatus ValuesStatus
        {
            get
            {
                VerifyIsDisposed();
                return _graph.WidgetStatus;
            }
            set
            {
                VerifyIsDisposed();
                Threading.ExecuteAction(() => _graph.WidgetStatus = value, this);
            }
        }

        public String ValuesStatusMessage
        {
            get
            {
                VerifyIsDisposed();
                return _graphDecorator.StatusMessage;
            }
            set
            {
                VerifyIsDisposed();
                Threading.ExecuteAction(() => _graphDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// The limit setters have no equality check, so each assignment recomputes all drag limits.
        /// They change limits only and do not move points.
        /// </summary>
        public Int32 MinStopLevel
        {
            get
            {
                VerifyIsDisposed();
                return _minStopLevel;
            }
            set
            {
                VerifyIsDisposed();
                _minStopLevel = value;
                Threading.ExecuteAction(UpdateGraphPointProperties, this);
            }
        }

        public Int32 MinStopVoltage
        {
            get
            {
                VerifyIsDisposed();
                return _minStopVoltage;
            }
            set
            {
                VerifyIsDisposed();
                _minStopVoltage = value;
                Threading.ExecuteAction(UpdateGraphPointProperties, this);
            }
        }

        public Int32 MaxStopVoltage
        {
            get
            {
                VerifyIsDisposed();
                return _maxStopVoltage;
            }
            set
            {
                VerifyIsDisposed();
                _maxStopVoltage = value;
                Threading.ExecuteAction(UpdateGraphPointProperties, this);
            }
        }

        public Int32 MinStartLevel
        {
            get
            {
                VerifyIsDisposed();
                return _minStartLevel;
            }
            set
            {
                VerifyIsDisposed();
                _minStartLevel = value;
                Threading.ExecuteAction(UpdateGraphPointProperties, this);
            }
        }

        public Int32 MinStartVoltage
        {
            get
            {
                VerifyIsDisposed();
                return _minStartVoltage;
            }
            set
            {
                VerifyIsDisposed();
                _minStartVoltage = value;
                Threading.ExecuteAction(UpdateGraphPointProperties, this);
            }
        }

        public Int32 MaxStartVoltage
        {
            get
            {
                VerifyIsDisposed();
                return _maxStartVoltage;
            }
            set
            {
                VerifyIsDisposed();
                _maxStartVoltage = value;
                Threading.ExecuteAction(UpdateGraphPointProperties, this);
            }
        }

        /// <summary>
        /// The decorator is disposed before the base control, whatever the disposing flag.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            _graphDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Throws once the control is disposed; every public member calls it first.
        /// </summary>
        private void VerifyIsDisposed()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        private void UpdateComponents()
        {
            // Example: with voltage bounds 25..634, StopVoltage 200, StopLevel 5, StartVoltage 400
            // and StartLevel 15, the points become (25,5), (200,5), (400,15), (634,15).
            _graphPoints[0].Value = new PointF(_minVoltage, _values.StopLevel);
            _graphPoints[1].Value = new PointF(_values.StopVoltage, _values.StopLevel);
            _graphPoints[2].Value = new PointF(_values.StartVoltage, _values.StartLevel);
            _graphPoints[3].Value = new PointF(_maxVoltage, _values.StartLevel);
            _graph.SetGraphPoints(_graphPoints);
        }

        /// <summary>
        /// Limits depend on the current opposite threshold, so this must rerun after every change
        /// to _values or to a limit field.
        /// </summary>
        private void UpdateGraphPointProperties()
        {
            _graphPoints[0].Properties.MinY = _minStopLevel;
            _graphPoints[0].Properties.MaxY = Math.Min(_values.StartLevel, _maxLevel);
            // MinX equal to MaxX pins the end point horizontally at the axis edge.
            _graphPoints[0].Properties.MaxX = _minVoltage;
            _graphPoints[0].Properties.MinX = _minVoltage;
            _graphPoints[1].Properties.MinY = _minStopLevel;
            // Keeps the stop voltage at least one step below the start voltage. Example:
            // StartVoltage 400, step 10 and _maxStopVoltage 500 give MaxX 390.
            _graphPoints[1].Properties.MaxX = Math.Min(_values.StartVoltage - _stepSize, _maxStopVoltage);
            // The stop level may rise to equal the start level but never above it, nor above the
            // axis maximum.
            _graphPoints[1].Properties.MaxY = Math.Min(_values.StartLevel, _maxLevel);
            _graphPoints[1].Properties.MinX = _minStopVoltage;
            // Mirror of the stop rule. Example: StopVoltage 200, step 10 and _minStartVoltage 150
            // give MinX 210.
            _graphPoints[2].Properties.MinX = Math.Max(_values.StopVoltage + _stepSize, _minStartVoltage);
            _graphPoints[2].Properties.MaxX = _maxStartVoltage;
            _graphPoints[2].Properties.MinY = Math.Max(_values.StopLevel, _minStartLevel);
            _graphPoints[2].Properties.MaxY = _maxLevel;
            _graphPoints[3].Properties.MinY = Math.Max(_values.StopLevel, _minStartLevel);
            _graphPoints[3].Properties.MaxY = _maxLevel;
            _graphPoints[3].Properties.MaxX = _maxVoltage;
            _graphPoints[3].Properties.MinX = _maxVoltage;
            _graph.SetGraphPoints(_graphPoints);
        }

        /// <summary>
        /// A disabled graph takes no user drags, which is how ConfiguringAllowed blocks editing.
        /// </summary>
        private void UpdateGraphControl()
        {
            _graph.Enabled = _configuringAllowed;
        }

        private void InitializeGraphControl()
        {
            // Axis ranges come from the voltage and level bounds passed to the constructor.
            _graph = new GraphControl(
                _minVoltage, _maxVoltage, _minLevel, _maxLevel,
                6, 13,
                "steady voltage: 0", "steady level: 0",
                PlotStyle.Lines,
                true, true,
                ColorScheme.ZentevikGraphControlColors.DarkColor, ColorScheme.ZentevikGraphControlColors.BrightColor);
            // Every user edit of the plot flows back into _values through this handler.
            _graph.GraphChanged += GraphChanged;
            _graph.FillToEnd = true;
            graphPanel.Controls.Add(_graph);
            _graph.Dock = DockStyle.Fill;
        }

        private void InitializeGraphPoints()
        {
            // Clearing first keeps the list at exactly four entries, which the fixed indices
            // elsewhere rely on.
            _graphPoints.Clear();

            GraphPoint graphPoint1 = _graph.DefaultGraphPoint;
            graphPoint1.Properties.MoveDirection = Direction.Vertical;
            graphPoint1.Properties.LinkedXPoint = LinkedPoint.None;
            // The left end point is configured to link its Y to the following stop point, so the
            // flat stop segment stays level.
            graphPoint1.Properties.LinkedYPoint = LinkedPoint.Next;
            graphPoint1.Properties.ZPosition = ZPosition.Back;
            // Initial positions come from whatever _values holds at construction time.
            graphPoint1.Value = new PointF(_minVoltage, _values.StopLevel);
            _graphPoints.Add(graphPoint1);

            GraphPoint graphPoint2 = _graph.DefaultGraphPoint;
            graphPoint2.Properties.MoveDirection = Direction.Both;
            graphPoint2.Properties.LinkedXPoint = LinkedPoint.None;
            graphPoint2.Properties.LinkedYPoint = LinkedPoint.Previous;
            graphPoint2.Properties.ZPosition = ZPosition.Front;
            graphPoint2.Value = new PointF(_values.StopVoltage, _values.StopLevel);
            _graphPoints.Add(graphPoint2);

            GraphPoint graphPoint3 = _graph.DefaultGraphPoint;
            graphPoint3.Properties.MoveDirection = Direction.Both;
            graphPoint3.Properties.LinkedXPoint = LinkedPoint.None;
            // The start point links its Y to the right end point that follows it.
            graphPoint3.Properties.LinkedYPoint = LinkedPoint.Next;
            graphPoint3.Properties.ZPosition = ZPosition.Front;
            graphPoint3.Value = new PointF(_values.StartVoltage, _values.StartLevel);
            _graphPoints.Add(graphPoint3);

            GraphPoint graphPoint4 = _graph.DefaultGraphPoint;
            graphPoint4.Properties.MoveDirection = Direction.Vertical;
            graphPoint4.Properties.LinkedXPoint = LinkedPoint.None;
            graphPoint4.Properties.LinkedYPoint = LinkedPoint.Previous;
            graphPoint4.Properties.ZPosition = ZPosition.Back;
            graphPoint4.Value = new PointF(_maxVoltage, _values.StartLevel);
            _graphPoints.Add(graphPoint4);

            // The initial values are pushed into the graph before any limits are set; the
            // constructor then calls UpdateGraphPointProperties.
            _graph.SetGraphPoints(_graphPoints);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void GraphChanged(Object sender, GraphChangedEventArgs e)
        {
            // Only the inner points are read, since the end points share their neighbours' Y. If
            // the count is not four, _values is left unchanged, but limits are still recomputed
            // and the event still fires.
            List<GraphPoint> graphPoints = _graph.GraphPoints;
            if (graphPoints.Count == 4)
            {
                // Math.Round uses banker's rounding by default, so 199.6 becomes 200 and 2.5
                // becomes 2.
                _values.StopLevel = (Int32)Math.Round(graphPoints[1].Value.Y);
                _values.StopVoltage = (Int32)Math.Round(graphPoints[1].Value.X);
                _values.StartLevel = (Int32)Math.Round(graphPoints[2].Value.Y);
                _values.StartVoltage = (Int32)Math.Round(graphPoints[2].Value.X);
            }

            // Limits are refreshed before listeners are notified, so handlers see consistent
            // constraints.
            UpdateGraphPointProperties();
            OnValuesChanged();
        }

        private void OnValuesChanged()
        {
            // Copying to a local means an unsubscribe between the null check and the call cannot
            // cause a null invoke.
            EventHandler eventHandler = ValuesChanged;
            eventHandler?.Invoke(this, new EventArgs());
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.graphPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.graphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphPanel.Location = new System.Drawing.Point(0, 0);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(635, 113);
            this.graphPanel.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.graphPanel);
            this.Name = "ZentevikAmpDimGraphControl";
            this.Size = new System.Drawing.Size(635, 113);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Designer-created host panel; _graph is docked to fill it.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private Panel graphPanel;
    }
}
