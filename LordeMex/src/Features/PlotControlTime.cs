using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LordeMex.Features
{
    /// <summary>
    /// The schedule graph of <see cref="ZentevikDynadimmerGraphControl"/>: the hours from StartHour
    /// to EndHour along X (past midnight when EndHour is not above StartHour), the light level
    /// along Y, one point per scene, drawn as bars that run to the next scene. No file holds this class; it is written on
    /// LordeMex's <see cref="GraphControl"/> with what the Dynadimmer graph calls.
    /// </summary>
    internal class PlotControlTime : GraphControl
    {
        private const string HOUR = "Hour";
        private const string MINUTE = "Minute";
        private const string LIGHT_LEVEL = "LightLevel";

        private readonly bool _limitToMinDimLevel;
        private DataTable _schedule;
        private int _startHour;
        private int _endHour;
        private int _minDimLevel;
        private int _midnightLine;
        private bool _midnightLineEnabled;
        private bool _fillStartOfGraph;
        private bool _suspendRepaint;
        private float? _demoLine;

        /// <summary>
        /// Raised when a scene point was moved; <see cref="DynadimmerSchedule"/> holds the new rows.
        /// </summary>
        public event EventHandler SceneChanged;

#pragma warning disable 67 // Subscribed to by the Dynadimmer graph; no edit of a scene is offered here.
        public event EventHandler<SceneEditEventArgs> SceneEdit;
#pragma warning restore 67

        public PlotControlTime(float startHour, float endHour, float minLevel, float maxLevel, float tickX, float tickY, string labelX, string labelY,
            bool allowDragNDrop, bool fill, bool fixedRange, bool limitToMinDimLevel)
            : base(startHour, endHour, minLevel, maxLevel, tickX, tickY, labelX, labelY, PlotStyle.BarsUp, allowDragNDrop, fill,
                ColorScheme.ZentevikGraphControlColors.DarkColor, ColorScheme.ZentevikGraphControlColors.BrightColor)
        {
            _startHour = (int)startHour;
            _endHour = (int)endHour;
            _limitToMinDimLevel = limitToMinDimLevel;
            XFixed = fixedRange;
            YFixed = fixedRange;
            _schedule = GetScheduleTable();
            GraphChanged += OnGraphChanged;
        }

        /// <summary>
        /// When true, the level of the first scene is drawn from the start of the graph.
        /// </summary>
        public bool FillStartOfGraph
        {
            get { return _fillStartOfGraph; }
            set { _fillStartOfGraph = value; ShowSchedule(); }
        }

        /// <summary>
        /// The lowest level a scene point can be dragged to, when the graph was made to keep to it.
        /// </summary>
        public int MinDimLevel
        {
            get { return _minDimLevel; }
            set { _minDimLevel = value; ShowSchedule(); }
        }

        /// <summary>
        /// The shift of midnight, in minutes, drawn as a vertical line while
        /// <see cref="MidnightLineEnabled"/>.
        /// </summary>
        public int MidnightLine
        {
            get { return _midnightLine; }
            set { _midnightLine = value; ShowLines(); }
        }

        public bool MidnightLineEnabled
        {
            get { return _midnightLineEnabled; }
            set { _midnightLineEnabled = value; ShowLines(); }
        }

        public int StartHour
        {
            get { return _startHour; }
            set { _startHour = value; ShowSchedule(); }
        }

        public int EndHour
        {
            get { return _endHour; }
            set { _endHour = value; ShowSchedule(); }
        }

        /// <summary>
        /// The scenes shown, one row each: Hour, Minute and LightLevel.
        /// </summary>
        public DataTable DynadimmerSchedule
        {
            get { return _schedule; }
            set { _schedule = value; ShowSchedule(); }
        }

        /// <summary>
        /// An empty schedule table with the columns of <see cref="DynadimmerSchedule"/>.
        /// </summary>
        public DataTable GetScheduleTable()
        {
            var table = new DataTable();
            table.Columns.Add(HOUR, typeof(int));
            table.Columns.Add(MINUTE, typeof(int));
            table.Columns.Add(LIGHT_LEVEL, typeof(int));
            return table;
        }

        /// <summary>
        /// While suspended, changes are kept but not drawn; resuming draws them.
        /// </summary>
        public void SetSuspendRepaint(bool suspend)
        {
            _suspendRepaint = suspend;
            ShowSchedule();
        }

        /// <summary>
        /// Draws the demo's time line; the position is that of the demo slider, 655 units an hour.
        /// </summary>
        public void DrawDemoLine(int position)
        {
            _demoLine = ToAxis(position % (24 * 655) / 655f);
            ShowLines();
        }

        private float AxisEnd => _endHour > _startHour ? _endHour : _endHour + 24;

        /// <summary>
        /// Hours before the start hour lie after midnight, at the right of the axis.
        /// </summary>
        private float ToAxis(float hours) => hours < _startHour && _endHour <= _startHour ? hours + 24 : hours;

        private void ShowSchedule()
        {
            if (_suspendRepaint)
            {
                return;
            }

            MinX = _startHour;
            MaxX = AxisEnd;
            var points = new List<GraphPoint>();
            if (_fillStartOfGraph && _schedule.Rows.Count > 0)
            {
                var start = DefaultGraphPoint;
                start.Value = new System.Drawing.PointF(_startHour, (int)_schedule.Rows[0][LIGHT_LEVEL]);
                start.Properties.MoveDirection = Direction.None;
                points.Add(start);
            }

            foreach (DataRow row in _schedule.Rows)
            {
                var point = DefaultGraphPoint;
                point.Value = new System.Drawing.PointF(ToAxis((int)row[HOUR] + (int)row[MINUTE] / 60f), (int)row[LIGHT_LEVEL]);
                if (_limitToMinDimLevel)
                {
                    point.Properties.MinY = _minDimLevel;
                }
                points.Add(point);
            }

            SetGraphPoints(points);
            ShowLines();
        }

        private void ShowLines()
        {
            if (_suspendRepaint)
            {
                return;
            }

            var lines = new List<float>();
            if (_midnightLineEnabled)
            {
                lines.Add(ToAxis(_midnightLine / 60f));
            }
            if (_demoLine.HasValue)
            {
                lines.Add(_demoLine.Value);
            }
            XLines = lines.ToArray();
            Invalidate();
        }

        /// <summary>
        /// A moved point is written back into its scene row: its hour and minute of the day and its
        /// level, rounded to whole minutes and levels.
        /// </summary>
        private void OnGraphChanged(object sender, GraphChangedEventArgs e)
        {
            var first = GraphPoints.Count - _schedule.Rows.Count;
            for (int index = 0; index < _schedule.Rows.Count; index++)
            {
                var value = GraphPoints[first + index].Value;
                var minutes = (int)Math.Round(value.X * 60) % (24 * 60);
                _schedule.Rows[index][HOUR] = minutes / 60;
                _schedule.Rows[index][MINUTE] = minutes % 60;
                _schedule.Rows[index][LIGHT_LEVEL] = (int)Math.Round(value.Y);
            }

            SceneChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
