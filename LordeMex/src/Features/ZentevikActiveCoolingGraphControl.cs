/*
 * Shows a fan curve of five points in a GraphControl, with temperature on the X axis and fan level
 * on the Y axis, and lets the user drag the points. Five integer fields hold the curve's shape,
 * and SetDefaultGraphPoints rebuilds every point, with its limits and links, from those fields. A
 * property setter changes one field and then rebuilds the curve. A drag goes the other way:
 * HandleGraphChanged reads the points back into the fields, rebuilds the curve and raises
 * ValuesChanged. Once the control is disposed, the public properties throw
 * ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// This custom control is created to display active cooling system data in the form of a graph.
    /// The user can choose fan level with respect to the temperature by moving the graph points.
    /// </summary>
    [ComVisible( false )]
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "this cohesion occurs later than for other widgets on account of their different collections of possible weaknesses" )]
    public class ZentevikActiveCoolingGraphControl : UserControl
    {
        /// <summary>
        /// The axis ranges are 0 to 150 for temperature and 0 to 100 for fan level; the first and
        /// last curve points are pinned to X_MIN and X_MAX.
        /// </summary>
        private const int X_MIN = 0;
        private const int X_MAX = 150;
        private const int Y_MIN = 0;
        private const int Y_MAX = 100;
        private const string X_AXIS = "Temperature (ºC)";
        private const string Y_AXIS = "Fan level (%)";

        private readonly GraphControl _graphControl;
        private readonly ZentevikStatusDecorator _graphDecorator;

        /// <summary>
        /// These fields are the source of the curve's shape: SetDefaultGraphPoints reads them
        /// through the properties, and HandleGraphChanged writes them back after a drag.
        /// </summary>
        private int _fanMinDimLevel;
        private int _fanStartLevel;
        private int _fanMaxLevel;
        private int _fanStartTemp;
        private int _fanMaxTemp;
        private bool _configuringAllowed;

        private Panel pnlGraph;

        #region -- Constructors --

        public ZentevikActiveCoolingGraphControl()
        {
            // With these defaults the curve runs through (0,0), (45,0), (45,30), (100,100) and
            // (150,100).
            _fanMinDimLevel = 0;
            _fanStartLevel = 30;
            _fanMaxLevel = 100;
            _fanStartTemp = 45;
            _fanMaxTemp = 100;
            _configuringAllowed = true;

            InitializeComponent();

            // The graph must exist before SetDefaultGraphPoints runs, because that method reads
            // _graphControl.DefaultGraphPoint.
            _graphControl = new GraphControl(X_MIN, X_MAX, Y_MIN, Y_MAX, 10F, 10F, X_AXIS, Y_AXIS, PlotStyle.LinesAndPoints, true, true,
                ColorScheme.ZentevikGraphControlColors.DarkColor, ColorScheme.ZentevikGraphControlColors.BrightColor);
            _graphControl.Dock = DockStyle.Fill;
            _graphControl.XFixed = true;
            _graphControl.YFixed = true;
            SetDefaultGraphPoints();
            // The handler is attached only after the first build, so it is not subscribed while
            // the initial points are set.
            _graphControl.GraphChanged += HandleGraphChanged;
            _graphDecorator = new ZentevikStatusDecorator( _graphControl );
            pnlGraph.Controls.Add( _graphControl );
        }

        #endregion

        #region -- Events --

        public event EventHandler ValuesChanged;

        #endregion

        #region -- Properties --

        public int FanMinDimLevel
        {
            get { CheckDisposed(); return _fanMinDimLevel; }
            set
            {
                CheckDisposed();

                // Setting the current value again returns here and skips the rebuild.
                if (value == _fanMinDimLevel)
                    return;

                _fanMinDimLevel = value;
                // The field is stored first because SetDefaultGraphPoints reads the new value
                // through the properties.
                Threading.ExecuteAction(SetDefaultGraphPoints, this);
            }
        }

        public int FanStartLevel
        {
            get { CheckDisposed(); return _fanStartLevel; }
            set
            {
                CheckDisposed();

                if (value == _fanStartLevel)
                    return;

                _fanStartLevel = value;
                Threading.ExecuteAction(SetDefaultGraphPoints, this);
            }
        }

        public int FanMaxLevel
        {
            get { CheckDisposed(); return _fanMaxLevel; }
            set
            {
                CheckDisposed();

                if (value == _fanMaxLevel)
                    return;

                _fanMaxLevel = value;
                Threading.ExecuteAction(SetDefaultGraphPoints, this);
            }
        }

        public int FanStartTemp
        {
            get { CheckDisposed(); return _fanStartTemp; }
            set
            {
                CheckDisposed();

                if (value == _fanStartTemp)
                    return;

                _fanStartTemp = value;
                Threading.ExecuteAction(SetDefaultGraphPoints, this);
            }
        }

        public int FanMaxTemp
        {
            get { CheckDisposed(); return _fanMaxTemp; }
            set
            {
                CheckDisposed();

                if (value == _fanMaxTemp)
                    return;

                _fanMaxTemp = value;
                Threading.ExecuteAction(SetDefaultGraphPoints, this);
            }
        }

        public BorderStatus GraphStatus
        {
            get { CheckDisposed(); return _graphControl.WidgetStatus; }
            set
            {
                CheckDisposed();
                Threading.ExecuteAction(() => _graphControl.WidgetStatus = value, this);
            }
        }

        public string GraphStatusMessage
        {
            get { CheckDisposed(); return _graphDecorator.StatusMessage; }
            set
            {
                CheckDisposed();
                Threading.ExecuteAction(() => _graphDecorator.StatusMessage = value, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get { CheckDisposed(); return _configuringAllowed; }
            set
            {
                CheckDisposed();

                // An unchanged value does not touch the panel's Enabled state.
                if (_configuringAllowed == value)
                    return;

                _configuringAllowed = value;
                Threading.ExecuteAction(HandleConfiguringAllowedStateChanged, this);
            }
        }

        #endregion

        #region -- Methods --

        #region Overridden Methods

        protected override void Dispose( bool disposing )
        {
            // The decorator wrapping the graph is disposed before the base control.
            _graphDecorator.Dispose();
            base.Dispose( disposing );
        }

        #endregion

        #region Event Handlers

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Math.Round(System.Double)")]
        private void HandleGraphChanged(object sender, GraphChangedEventArgs e)
        {
            var graphPoints = _graphControl.GraphPoints;

            // The indexes follow the order in which SetDefaultGraphPoints adds the points, and
            // Math.Round rounds halves to even, so 44.6 gives 45 and 44.5 gives 44.
            _fanMinDimLevel = (int)Math.Round(graphPoints[0].Value.Y);
            _fanStartTemp   = (int)Math.Round(graphPoints[1].Value.X);
            _fanStartLevel  = (int)Math.Round(graphPoints[2].Value.Y);
            _fanMaxTemp     = (int)Math.Round(graphPoints[3].Value.X);
            _fanMaxLevel    = (int)Math.Round(graphPoints[4].Value.Y);

            // The Y of point 1 and the X of point 2 are never read back. The rebuild resets them
            // from the fields, which keeps point 1 level with point 0 and point 2 directly above
            // point 1.
            SetDefaultGraphPoints();

            // Listeners are notified only after the rebuild, so they see the snapped curve.
            OnValuesChanged();
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Builds the panel that hosts the graph; it has to run before the constructor adds
        /// _graphControl to pnlGraph.
        /// </summary>
        private void InitializeComponent()
        {
            pnlGraph = new Panel();
            SuspendLayout();
            pnlGraph.Dock = DockStyle.Fill;
            pnlGraph.Location = new Point(0, 0);
            pnlGraph.Name = "pnlGraph";
            pnlGraph.Size = new Size(450, 300);
            pnlGraph.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlGraph);
            Name = "ZentevikActiveCoolingGraphControl";
            Size = new Size(450, 300);
            ResumeLayout(false);
        }

        private void HandleConfiguringAllowedStateChanged()
        {
            // Disabling the panel also disables the graph inside it, so the points can no longer
            // be dragged.
            pnlGraph.Enabled = _configuringAllowed;
        }

        private void CheckDisposed()
        {
            // Every public property getter and setter calls this first.
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void OnValuesChanged()
        {
            // When there are no subscribers, nothing is raised.
            if (ValuesChanged != null)
                ValuesChanged(this, new EventArgs());
        }

        private void SetDefaultGraphPoints()
        {
            // The order of the points matters, because HandleGraphChanged reads them back by index
            // 0 to 4.
            List<GraphPoint> graphPoints = new List<GraphPoint>();

            GraphPoint p1 = _graphControl.DefaultGraphPoint;
            p1.Value = new PointF(X_MIN, FanMinDimLevel);
            graphPoints.Add(p1);

            GraphPoint p2 = _graphControl.DefaultGraphPoint;
            p2.Value = new PointF(FanStartTemp, FanMinDimLevel);
            graphPoints.Add(p2);

            GraphPoint p3 = _graphControl.DefaultGraphPoint;
            p3.Value = new PointF(FanStartTemp, FanStartLevel);
            graphPoints.Add(p3);

            GraphPoint p4 = _graphControl.DefaultGraphPoint;
            p4.Value = new PointF(FanMaxTemp, FanMaxLevel);
            graphPoints.Add(p4);

            GraphPoint p5 = _graphControl.DefaultGraphPoint;
            p5.Value = new PointF(X_MAX, FanMaxLevel);
            graphPoints.Add(p5);

            // The left end point is held at X_MIN and moves only vertically, up to FanStartLevel;
            // with the defaults its range is 0 to 30.
            p1.Properties.MaxX = X_MIN;
            p1.Properties.MaxY = FanStartLevel;
            p1.Properties.LinkedXPoint = LinkedPoint.None;
            p1.Properties.LinkedYPoint = LinkedPoint.PointRight;
            p1.Properties.MoveDirection = Direction.Vertical;

            // The start-temperature point can move right up to FanMaxTemp and up to FanStartLevel;
            // with the defaults that is X up to 100 and Y up to 30.
            p2.Properties.MaxX = FanMaxTemp;
            p2.Properties.MaxY = FanStartLevel;
            p2.Properties.MoveDirection = Direction.Both;
            p2.Properties.LinkedXPoint = LinkedPoint.PointRight;
            p2.Properties.LinkedYPoint = LinkedPoint.PointLeft;

            // The start-level point stays between FanMinDimLevel and FanMaxLevel in Y and no
            // further right than FanMaxTemp.
            p3.Properties.MinY = FanMinDimLevel;
            p3.Properties.MaxX = FanMaxTemp;
            p3.Properties.MaxY = FanMaxLevel;
            p3.Properties.MoveDirection = Direction.Both;
            p3.Properties.LinkedXPoint = LinkedPoint.PointLeft;
            p3.Properties.LinkedYPoint = LinkedPoint.None;

            // The maximum point cannot go left of FanStartTemp or below FanStartLevel; with the
            // defaults that means X of at least 45 and Y of at least 30.
            p4.Properties.MinX = FanStartTemp;
            p4.Properties.MinY = FanStartLevel;
            p4.Properties.MoveDirection = Direction.Both;
            p4.Properties.LinkedXPoint = LinkedPoint.None;
            p4.Properties.LinkedYPoint = LinkedPoint.PointRight;

            // The right end point moves only vertically and no lower than FanStartLevel.
            p5.Properties.MinY = FanStartLevel;
            p5.Properties.MoveDirection = Direction.Vertical;
            p5.Properties.LinkedXPoint = LinkedPoint.None;
            p5.Properties.LinkedYPoint = LinkedPoint.PointLeft;

            _graphControl.SetGraphPoints(graphPoints);

            // MinXDistance is set to 0 after the points are applied; point 1 and point 2 share the
            // X value FanStartTemp.
            _graphControl.MinXDistance = 0;
        }
        #endregion

        #endregion
    }
}
