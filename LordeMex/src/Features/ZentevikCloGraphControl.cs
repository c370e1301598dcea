/*
 * A WinForms control that shows a list of (burning hours, power) points as an editable graph and
 * keeps that list in step with what the user drags. Setting CloValues stores a copy of the list
 * and rebuilds the graph points on the control's thread through Threading.ExecuteAction. The
 * points are drawn either as steps, with two points per value, or as a line with one extra
 * trailing point. When the graph reports a change, CloGraphChanged reads the points back into the
 * stored list and raises ValuesChanged. Status and enabling are passed on to the graph and its
 * decorator, and every public member throws once the control is disposed.
 */
using System;
using System.Windows.Forms;
using Utility;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikCloGraphControl : UserControl
    {
        /// <summary>
        /// The X axis shows thousands of hours, so stored X values are divided by 1000 to draw and
        /// multiplied back when read. For example, 25000 hours plots at 25.
        /// </summary>
        private const int CONVERSION_FACTOR = 1000;

        private readonly GraphControl _graphControl;
        private readonly ZentevikStatusDecorator _graphDecorator;

        private readonly int _maxPowerLevel;
        private readonly int _maxBurningHours;
        private readonly bool _displayGraphAsBar;

        private List<PointF> _cloValues;

        private bool _configuringAllowed;

        private Panel graphPanel;

        /// <summary>
        /// Uses a power of 100 and 50000 hours, so X runs from 0 to 50. This constructor sets no
        /// snap distances and leaves _displayGraphAsBar false, so values are drawn as a line.
        /// </summary>
        public ZentevikCloGraphControl()
        {
            _maxPowerLevel = 100;
            _maxBurningHours = 50000;
            _cloValues = new List<PointF>();
            _configuringAllowed = true;

            // InitializeComponent must run before the graph is built, because it creates
            // graphPanel, which receives the graph below.
            InitializeComponent();

            // The graph is built on the default range, without snapping, so the decorator wraps it.
            _graphControl = new GraphControl(0, _maxBurningHours / CONVERSION_FACTOR, 0, _maxPowerLevel, 1f, 10f, "Brightness", "CLO Hours", PlotStyle.Dot, true, true, ColorScheme.ZentevikCloColors.BottomColor, ColorScheme.ZentevikCloColors.TopColor);
            _graphControl.XFixed = true;
            _graphControl.YFixed = true;
            _graphControl.Dock = DockStyle.Fill;
            _graphControl.GraphChanged += CloGraphChanged;
            graphPanel.Controls.Add(_graphControl);
            _graphDecorator = new ZentevikStatusDecorator(_graphControl);
        }

        public ZentevikCloGraphControl(int maxPowerLevel, int maxBurningHours, int stepSize, bool displayGraphAsBar)
        {
            _maxPowerLevel = 100;
            _maxBurningHours = 50000;
            _cloValues = new List<PointF>();
            _configuringAllowed = true;

            InitializeComponent();

            // These assignments replace the defaults set above, so the parameters win.
            _maxPowerLevel = maxPowerLevel;
            _maxBurningHours = maxBurningHours;
            _displayGraphAsBar = displayGraphAsBar;

            int yAxisMaximum = _maxPowerLevel;
            int yAxisMinimum = 0;
            // Integer division truncates here: 12500 hours gives an axis maximum of 12, not 12.5.
            int xAxisMaximum = _maxBurningHours / CONVERSION_FACTOR;
            int xAxisMinimum = 0;
            // Snapping is in axis units. A stepSize of 500 hours snaps X to 0.5, and Y snaps to
            // whole power levels.
            float _SNAPDISTANCE_X = stepSize / (float)CONVERSION_FACTOR;
            float _SNAPDISTANCE_Y = 1;
            _graphControl = new GraphControl(xAxisMinimum, xAxisMaximum, yAxisMinimum, yAxisMaximum, 1f, 10f, "Brightness", "CLO Hours", PlotStyle.Dot, true, true, ColorScheme.ZentevikCloColors.BottomColor, ColorScheme.ZentevikCloColors.TopColor);
            _graphControl.XFixed = true;
            _graphControl.YFixed = true;
            _graphControl.SnapDistanceX = _SNAPDISTANCE_X;
            _graphControl.SnapDistanceY = _SNAPDISTANCE_Y;
            _graphControl.Dock = DockStyle.Fill;

            _graphControl.GraphChanged += CloGraphChanged;
            graphPanel.Controls.Add(_graphControl);

            _graphDecorator = new ZentevikStatusDecorator(_graphControl);
        }

        public event EventHandler ValuesChanged;

        public List<PointF> CloValues
        {
            // Returns a copy, so callers cannot change the stored list without going through the
            // setter.
            get { CheckDisposed(); return _cloValues.ToList(); }
            // The list is copied only when its contents differ, but the graph is redrawn on every
            // set.
            set { CheckDisposed(); if (!_cloValues.SequenceEqual(value)) { _cloValues = value.ToList(); } Threading.ExecuteAction(DisplayCloValues, this); }
        }

        public BorderStatus CloValuesStatus
        {
            get { CheckDisposed(); return _graphControl.WidgetStatus; }
            set { CheckDisposed(); Threading.ExecuteAction(() => _graphControl.WidgetStatus = value, this); }
        }

        public string CloValuesStatusMessage
        {
            get { CheckDisposed(); return _graphDecorator.StatusMessage; }
            set { CheckDisposed(); Threading.ExecuteAction(() => _graphDecorator.StatusMessage = value, this); }
        }

        public bool ConfiguringAllowed
        {
            get { CheckDisposed(); return _configuringAllowed; }
            // Disabling graphPanel also disables the graph inside it, which blocks editing. The
            // panel is only updated when the value actually changes.
            set { CheckDisposed(); if (_configuringAllowed != value) { _configuringAllowed = value; Threading.ExecuteAction(EnableGraph, this); } }
        }

        protected override void Dispose(bool disposing)
        {
            _graphDecorator.Dispose();

            base.Dispose(disposing);
        }

        private void CheckDisposed()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        private void EnableGraph()
        {
            graphPanel.Enabled = _configuringAllowed;
        }

        private void DisplayCloValues()
        {
            var graphPoints = _displayGraphAsBar ? CreateOneDimensionalGraphPointList() : CreateTwoDimensionalGraphPointList();
            _graphControl.SetGraphPoints(graphPoints);
        }

        /// <summary>
        /// Builds two points for each value, one at its own X and one at the next value's X, both
        /// at its own power, which draws a step. For values (0,80) and (20000,50) with 50000 hours
        /// this gives (0,80), (20,80), (20,50) and (50,50).
        /// </summary>
        private List<GraphPoint> CreateOneDimensionalGraphPointList()
        {
            var result = new List<GraphPoint>();
            var defaultPoint = new GraphPoint(0, 0);

            for (int cloValueIndex = 0; cloValueIndex < _cloValues.Count; cloValueIndex += 1)
            {
                var cloValue = _cloValues[cloValueIndex];
                // After the last value the step runs to the X maximum. Only the X of this fallback
                // point is used, and it is still in hours, so it is scaled like the others.
                var nextCloValue = cloValueIndex < _cloValues.Count - 1 ? _cloValues[cloValueIndex + 1] : new PointF(_maxBurningHours, _maxPowerLevel);

                // start of the current segment
                defaultPoint = _graphControl.DefaultGraphPoint;
                defaultPoint.Value = new PointF(cloValue.X / CONVERSION_FACTOR, cloValue.Y);
                defaultPoint.Properties.MoveDirection = Direction.Free;
                // A segment's start shares its X with the previous segment's end and its Y with
                // its own end, so dragging keeps the steps joined.
                defaultPoint.Properties.LinkedXPoint = LinkedPoint.Previous;
                defaultPoint.Properties.LinkedYPoint = LinkedPoint.Next;
                if (cloValueIndex == 0)
                {
                    // The first point stays at X 0 and can only move up or down.
                    defaultPoint.Properties.MoveDirection = Direction.Vertical;
                    defaultPoint.Properties.LinkedXPoint = LinkedPoint.None;
                }
                result.Add(defaultPoint);

                // add a point for the end of the current segment
                defaultPoint = _graphControl.DefaultGraphPoint;
                defaultPoint.Value = new PointF(nextCloValue.X / CONVERSION_FACTOR, cloValue.Y);
                defaultPoint.Properties.MoveDirection = Direction.Free;
                defaultPoint.Properties.LinkedXPoint = LinkedPoint.Next;
                defaultPoint.Properties.LinkedYPoint = LinkedPoint.Previous;
                result.Add(defaultPoint);
            }
            return result;
        }

        /// <summary>
        /// Builds one point per value plus a final point at the X maximum with the last power
        /// level. For example, (0,80) and (20000,50) give (0,80), (20,50) and (50,50).
        /// </summary>
        private List<GraphPoint> CreateTwoDimensionalGraphPointList()
        {
            var result = new List<GraphPoint>();
            var defaultPoint = new GraphPoint(0, 0);

            for (int cloValueIndex = 0; cloValueIndex < _cloValues.Count; cloValueIndex += 1)
            {
                var cloValue = _cloValues[cloValueIndex];

                defaultPoint = _graphControl.DefaultGraphPoint;
                defaultPoint.Value = new PointF(cloValue.X / CONVERSION_FACTOR, cloValue.Y);
                defaultPoint.Properties.MoveDirection = Direction.Free;
                if (cloValueIndex == 0)
                {
                    defaultPoint.Properties.MoveDirection = Direction.Vertical;
                }
                result.Add(defaultPoint);

                // Only after the last value is the trailing point added.
                if (cloValueIndex != _cloValues.Count - 1)
                    continue;

                // last point
                defaultPoint = _graphControl.DefaultGraphPoint;
                defaultPoint.Value = new PointF((_maxBurningHours / CONVERSION_FACTOR), cloValue.Y);
                // The trailing point can only move sideways, so it keeps the same level as the
                // last value.
                defaultPoint.Properties.MoveDirection = Direction.Horizontal;
                result.Add(defaultPoint);
            }
            return result;
        }

        /// <summary>
        /// Maps graph points back onto the stored list by position. In bar mode only the
        /// even-indexed segment starts count, and in line mode the final trailing point is dropped,
        /// which undoes the two builders above. ValuesChanged is raised even when there are no
        /// graph points.
        /// </summary>
        private void CloGraphChanged(object sender, GraphChangedEventArgs graphChangedEventArgs)
        {
            var graphPoints = _graphControl.GraphPoints;
            if (graphPoints != null)
            {
                int cloValuesIndex = 0;
                for (int pointIndex = 0; pointIndex < graphPoints.Count; pointIndex++)
                {
                    if (_displayGraphAsBar)
                    {
                        if (pointIndex % 2 != 0)
                            continue;
                    }
                    else if (pointIndex == graphPoints.Count - 1)
                        continue;

                    GraphPoint graphPoint = graphPoints[pointIndex];
                    PointF pointValue = graphPoint.Value;

                    // Converts back to whole hours and power levels. For example, a dragged X of
                    // 12.3456 becomes Math.Round(12345.6), which is 12346 hours.
                    int burningHours = (int)Math.Round(pointValue.X * CONVERSION_FACTOR);
                    int power = (int)Math.Round(pointValue.Y);
                    _cloValues[cloValuesIndex] = new PointF(burningHours, power);
                    cloValuesIndex++;
                }
            }

            OnValuesChanged();
        }

        private void OnValuesChanged()
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot cause a null reference.
            var handler = ValuesChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void InitializeComponent()
        {
            graphPanel = new Panel();
            SuspendLayout();

            graphPanel.Dock = DockStyle.Fill;
            graphPanel.Location = new Point(0, 0);
            graphPanel.Name = "graphPanel";
            graphPanel.Size = new Size(500, 300);
            graphPanel.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(graphPanel);
            Name = "ZentevikCloGraphControl";
            Size = new Size(500, 300);
            ResumeLayout(false);
        }
    }
}
