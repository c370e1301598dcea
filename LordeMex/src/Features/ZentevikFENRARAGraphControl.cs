/*
 * A Windows Forms user control that shows an editable step curve of dim level in % against
 * temperature in °F and keeps a set of integer settings in step with it. Each property setter
 * stores its value and, when the value changed, rebuilds the point list in UpdateGraphPoints. That
 * method places four points, or five with a switch-off, and sets how each may be dragged and
 * within what X range. When the user drags a point, the inner GraphControl raises GraphChanged,
 * and OnGraphChanged reads the positions back by list index into the fields and raises
 * ValuesChanged. Because the read-back relies on the order UpdateGraphPoints builds, both methods
 * must change together.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class ZentevikFENRARAGraphControl : UserControl
    {
        //*** Fields:
        private const int MIN_Y       =   0;
        private const int MAX_Y       = 100;
        private const int MIN_X       =   0;
        private const int DEFAULT_MAX_X = 120;

        /// <summary>
        /// Inner graph that draws and edits the points. It lives inside graphPanel and is wrapped
        /// by _graphDecorator, which carries the status message.
        /// </summary>
        private readonly GraphControl _graphControl;
        private readonly ZentevikStatusDecorator _graphDecorator;
        /// <summary>
        /// Right end of the X axis. It never drops below 138 and follows MaxTemp above that.
        /// Without a switch-off, point 3 is pinned at this X.
        /// </summary>
        private int _maxX;

        private bool _hasSwitchOff;
        private bool _switchOffReadOnly;
        private bool _dimLevelReadOnly;
        private bool _dimPointsReadOnly;
        private int _minValuesDistance;    // minimal distance between two temperature values in °F
        private int _minTemp;
        private int _maxTemp;
        private int _minDimLevel;
        /// <summary>
        /// Temperatures in °F where dimming starts and stops and where the switch-off happens.
        /// _dimLevel is the Y value, in %, of points 2 and 3.
        /// </summary>
        private int _tDimStart;
        private int _tDimStop;
        private int _tSwitchOff;
        private int _dimLevel;

        private bool _configuringAllowed;

        private System.Windows.Forms.Panel graphPanel;

        //*** Events:
        public event EventHandler ValuesChanged;


        //*** Constructors:
        public ZentevikFENRARAGraphControl()
        {
            // 138 is the same floor the MaxTemp setter applies to _maxX.
            _maxX = 138;
            _minValuesDistance = 1;
            _minTemp = 20;
            _maxTemp = 135;
            _minDimLevel = 16;
            _configuringAllowed = true;

            // Must run before the graph is added, because it creates graphPanel.
            InitializeComponent();

            // The graph gets °F as the X unit, % as the Y unit and a step plot style.
            _graphControl = new GraphControl(11.0F, 21F, 11F, 5F, 13F, 13F, "°F", "%", PlotStyle.Step, false, false, ColorScheme.ZentevikGraphControlColors.DarkColor, ColorScheme.ZentevikGraphControlColors.BrightColor);
            _graphControl.Dock = DockStyle.Fill;
            _graphControl.XFixed = false;
            _graphControl.YFixed = false;
            _graphControl.GraphChanged += OnGraphChanged;
            graphPanel.Controls.Add(_graphControl);
            // Builds the first points while the dim start, stop, switch-off and level are all
            // still 0.
            UpdateGraphPoints();
            _graphDecorator = new ZentevikStatusDecorator(_graphControl);
        }


        //*** Properties:
        public bool ConfiguringAllowed
        {
            get { ThrowIfDisposed(); return _configuringAllowed; }
            set
            {
                ThrowIfDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateEnabledState), this);
                }
            }
        }

        public int DimStart
        {
            get { ThrowIfDisposed(); return _tDimStart; }
            set
            {
                ThrowIfDisposed();
                // Like the other setters, this one rebuilds the points only on a real change and
                // never raises ValuesChanged. That event comes only from user edits on the graph.
                if (_tDimStart != value)
                {
                    _tDimStart = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public int DimStop
        {
            get { ThrowIfDisposed(); return _tDimStop; }
            set
            {
                ThrowIfDisposed();
                if (_tDimStop != value)
                {
                    _tDimStop = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public int SwitchOff
        {
            get { ThrowIfDisposed(); return _tSwitchOff; }
            set
            {
                ThrowIfDisposed();
                if (_tSwitchOff != value)
                {
                    _tSwitchOff = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public int DimLevel
        {
            get { ThrowIfDisposed(); return _dimLevel; }
            set
            {
                ThrowIfDisposed();
                if (_dimLevel != value)
                {
                    _dimLevel = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public int MinTemp
        {
            get { ThrowIfDisposed(); return _minTemp; }
            set
            {
                ThrowIfDisposed();
                if (_minTemp != value)
                {
                    _minTemp = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public int MaxTemp
        {
            get { ThrowIfDisposed(); return _maxTemp; }
            set
            {
                ThrowIfDisposed();
                if (_maxTemp != value)
                {
                    _maxTemp = value;
                    // For example, MaxTemp 150 gives _maxX 150, and MaxTemp 120 gives _maxX 138.
                    _maxX = _maxTemp > 138 ? _maxTemp : 138;
                    // The axis end is set directly, before the point rebuild is handed to
                    // ExecuteAction.
                    _graphControl.MaxX = _maxX;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        /// <summary>
        /// Minimal distance between two temperature values in °F
        /// </summary>
        public int MinValuesDistance
        {
            get { ThrowIfDisposed(); return _minValuesDistance; }
            set
            {
                ThrowIfDisposed();
                if (_minValuesDistance != value)
                {
                    _minValuesDistance = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public bool HasSwitchOff
        {
            get { ThrowIfDisposed(); return _hasSwitchOff; }
            set
            {
                ThrowIfDisposed();
                if (_hasSwitchOff != value)
                {
                    _hasSwitchOff = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public bool SwitchOffReadOnly
        {
            get { ThrowIfDisposed(); return _switchOffReadOnly; }
            set
            {
                ThrowIfDisposed();
                if (_switchOffReadOnly != value)
                {
                    _switchOffReadOnly = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public bool DimLevelsReadOnly
        {
            get { ThrowIfDisposed(); return _dimLevelReadOnly; }
            set
            {
                ThrowIfDisposed();
                if (_dimLevelReadOnly != value)
                {
                    _dimLevelReadOnly = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public bool DimPointsReadOnly
        {
            get { ThrowIfDisposed(); return _dimPointsReadOnly; }
            set
            {
                ThrowIfDisposed();
                if (_dimPointsReadOnly != value)
                {
                    _dimPointsReadOnly = value;
                    // X-axis values are shown only while the dim points can be dragged.
                    _graphControl.ShowXAxisValues = _dimPointsReadOnly == false;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public int MinDimLevel
        {
            get { ThrowIfDisposed(); return _minDimLevel; }
            set
            {
                ThrowIfDisposed();
                if (_minDimLevel != value)
                {
                    _minDimLevel = value;
                    Utility.Threading.ExecuteAction(new Action(UpdateGraphPoints), this);
                }
            }
        }

        public BorderStatus FenraraValuesStatus
        {
            get { ThrowIfDisposed(); return _graphControl.WidgetStatus; }
            set
            {
                ThrowIfDisposed();
                // The delegate captures value, so the status set is the one passed to this setter.
                Utility.Threading.ExecuteAction(delegate() { _graphControl.WidgetStatus = value; }, this);
            }
        }
        public string FenraraValuesStatusMessage
        {
            get { ThrowIfDisposed(); return _graphDecorator.StatusMessage; }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(delegate() { _graphDecorator.StatusMessage = value; }, this);
            }
        }


        //*** Methods:
        protected override void Dispose(Boolean disposing)
        {
            // The decorator is disposed before the base control releases its child controls.
            _graphDecorator.Dispose();
            base.Dispose(disposing);
        }

        private void ThrowIfDisposed()
        {
            // Every property getter and setter calls this, so any access after disposal throws.
            if (IsDisposed) { throw new ObjectDisposedException(GetType().Name); }
        }

        private void OnGraphChanged(object sender, GraphChangedEventArgs graphChangedEventArgs)
        {
            // The indexes below match the order built in UpdateGraphPoints: 1 is dim start, 2 is
            // dim stop, 3 is the level and switch-off point.
            List<GraphPoint> gps = _graphControl.GraphPoints;

            if (_dimPointsReadOnly == false)
            {
                // Positions are floats and are rounded to whole degrees. Math.Round rounds halves
                // to even, so 57.5 gives 58 and 58.5 gives 58.
                _tDimStart = (int)Math.Round(gps[1].Value.X);
                _tDimStop = (int)Math.Round(gps[2].Value.X);

                // Without a switch-off, point 3 sits at _maxX, so its X is not copied.
                if (_hasSwitchOff) { _tSwitchOff = (int)Math.Round(gps[3].Value.X); }
            }

            // The level is taken from point 3's Y. Points 2 and 3 are Y-linked to each other.
            if (_dimLevelReadOnly == false) { _dimLevel = (int)Math.Round(gps[3].Value.Y); }

            // Raised on every graph change, even when the read-only flags mean no field was
            // updated.
            OnValuesChanged();
        }

        private void UpdateEnabledState()
        {
            // Disabling the inner graph blocks all dragging while ConfiguringAllowed is false.
            _graphControl.Enabled = _configuringAllowed;
        }

        private void UpdateGraphPoints()
        {
            // With the dim points read-only, fixed X positions are drawn instead of the stored
            // start and stop, though the fields keep their values.
            int ds = _dimPointsReadOnly ? 0x16 : _tDimStart;
            int de = _dimPointsReadOnly ? 0x87 : _tDimStop;

            List<GraphPoint> gps = new List<GraphPoint>();

            // Each point starts from the graph's DefaultGraphPoint and then gets its value and
            // drag properties.
            GraphPoint gps0 = _graphControl.DefaultGraphPoint;
            // Point 0 is a fixed anchor at the left end of the curve.
            gps0.Value = new PointF(11F, 5F);
            gps0.Properties.MoveDirection = Direction.Neither;
            gps0.Properties.LinkedXPoint = LinkedPoint.Neither;
            gps0.Properties.LinkedYPoint = LinkedPoint.Neither;
            gps.Add(gps0);

            GraphPoint gps1 = _graphControl.DefaultGraphPoint;
            gps1.Value = new PointF(ds, 5F);
            gps1.Properties.MoveDirection = _dimPointsReadOnly ? Direction.Neither : Direction.Horizontal;
            gps1.Properties.LinkedYPoint = LinkedPoint.Neither;
            gps1.Properties.MinX = _minTemp;
            // The range leaves room for the later points. With MinTemp 20, MaxTemp 135, distance 1
            // and a switch-off, dim start may go from 20 to 133.
            gps1.Properties.MaxX = _hasSwitchOff ? _maxTemp - 2 * _minValuesDistance : _maxTemp - _minValuesDistance;
            gps.Add(gps1);

            GraphPoint gps2 = _graphControl.DefaultGraphPoint;
            gps2.Value = new PointF(de, _dimLevel);
            // Dim stop carries the level. Read-only dim points allow at most a vertical drag, and
            // a read-only level allows at most a horizontal drag.
            if (_dimPointsReadOnly)
            {
                gps2.Properties.MoveDirection = _dimLevelReadOnly ? Direction.Neither : Direction.Vertical;
            }
            else
            {
                gps2.Properties.MoveDirection = _dimLevelReadOnly ? Direction.Horizontal : Direction.All;
            }
            gps2.Properties.LinkedYPoint = LinkedPoint.Next;
            gps2.Properties.MinY = MinDimLevel;
            gps2.Properties.MinX = _minTemp + _minValuesDistance;
            // With the same numbers, dim stop may go from 21 to 134. Without a switch-off its top
            // is MaxTemp itself.
            gps2.Properties.MaxX = _hasSwitchOff ? _maxTemp - _minValuesDistance : _maxTemp;
            gps.Add(gps2);

            GraphPoint gps3 = _graphControl.DefaultGraphPoint;
            if (_hasSwitchOff)
            {
                gps3.Value = new PointF(_tSwitchOff, _dimLevel);
                // With the same numbers, the switch-off point may go from 22 to 135, so the three
                // X points stay at least one distance apart.
                gps3.Properties.MinX = _minTemp + 2 * _minValuesDistance;
                gps3.Properties.MaxX = _maxTemp;
            }
            else
            {
                // Without a switch-off, the level runs flat to the axis end and only its height
                // may change.
                gps3.Value = new PointF(_maxX, _dimLevel);
                gps3.Properties.MinX = _maxX;
                gps3.Properties.MaxX = _maxX;
            }
            // Point 3 may move horizontally only when the dim points, the level and the switch-off
            // are editable. Otherwise at most a vertical drag is allowed. The inner _dimLevelReadOnly
            // test is always false here.
            if (_hasSwitchOff && _dimPointsReadOnly == false && _dimLevelReadOnly == false && _switchOffReadOnly == false)
            {
                gps3.Properties.MoveDirection = _dimLevelReadOnly ? Direction.Horizontal : Direction.All;
            }
            else
            {
                gps3.Properties.MoveDirection = _dimLevelReadOnly ? Direction.Neither : Direction.Vertical;
            }
            // Points 2 and 3 share the same lower bound, MinDimLevel, for the dim level.
            gps3.Properties.MinY = MinDimLevel;
            gps3.Properties.LinkedYPoint = LinkedPoint.Previous;
            gps3.Properties.LinkedXPoint = LinkedPoint.Next;
            gps.Add(gps3);

            if (_hasSwitchOff)
            {
                GraphPoint gps4 = _graphControl.DefaultGraphPoint;
                // Point 4 drops the curve at the switch-off temperature. It is X-linked to point
                // 3.
                gps4.Value = new PointF(_tSwitchOff, 11F);
                gps4.Properties.MoveDirection = _dimPointsReadOnly ? Direction.Neither : Direction.Horizontal;
                // A read-only switch-off overrides the horizontal drag set just above.
                if (_switchOffReadOnly) { gps4.Properties.MoveDirection = Direction.Neither; }
                gps4.Properties.LinkedXPoint = LinkedPoint.Previous;
                gps4.Properties.LinkedYPoint = LinkedPoint.Neither;
                gps.Add(gps4);
            }

            _graphControl.SetGraphPoints(gps);
            // The minimum X gap is passed to the graph after the points are set.
            _graphControl.MinXDistance = _minValuesDistance;
        }

        private void OnValuesChanged()
        {
            // Copying to a local means the null check and the call see the same delegate list.
            EventHandler eah = ValuesChanged;
            if (eah == null) { return; }

            eah(this, new EventArgs());
        }

        #region Designer code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.graphPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // graphPanel
            // 
            this.graphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphPanel.Location = new System.Drawing.Point(2, 2);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(497, 498);
            this.graphPanel.TabIndex = 2;
            // 
            // ZentevikFENRARAGraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.graphPanel);
            this.Name = "ZentevikFENRARAGraphControl";
            this.Size = new System.Drawing.Size(497, 498);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
