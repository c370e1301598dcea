using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Schedule table of the Dynadimmer views: one line per scene with its time (HH:mm), dim
    /// level and fade time, editable in place. The LordeMex Dynadimmer table and graph controls
    /// do not build, so the views hold this table themselves.
    /// </summary>
    internal class DynadimScheduleGrid : DataGridView
    {
        /// <summary>
        /// The three settings of one scene, whatever the scene type of the feature.
        /// </summary>
        internal sealed class SceneRow
        {
            internal Parameter<DateTime> Time;
            internal Parameter<int> DimLevel;
            internal Parameter<int> FadeTime;
        }

        private const string TimeFormat = "HH:mm";

        private readonly List<SceneRow> _scenes = new List<SceneRow>();

        /// <summary>
        /// True while the scenes are copied into the cells, so those changes are not written back.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// True while an edited cell is written to its scene. The view model then reports the
        /// change and the view shows the scenes again; the lines are not rebuilt inside the
        /// grid's own cell event, and the cell already shows the new value.
        /// </summary>
        private bool _writing;

        internal DynadimScheduleGrid(string timeText, string dimLevelText, string fadeTimeText)
        {
            Dock = DockStyle.Top;
            Height = 180;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Columns.Add("Time", timeText);
            Columns.Add("DimLevel", dimLevelText);
            Columns.Add("FadeTime", fadeTimeText);
            CellValueChanged += OnCellValueChanged;
        }

        /// <summary>
        /// Shows these scenes, one line each, in the given order.
        /// </summary>
        internal void ShowScenes(IEnumerable<SceneRow> scenes)
        {
            if (_writing)
            {
                return;
            }

            _updating = true;
            _scenes.Clear();
            _scenes.AddRange(scenes);
            Rows.Clear();
            foreach (var scene in _scenes)
            {
                var index = Rows.Add(scene.Time.Value.ToString(TimeFormat, CultureInfo.InvariantCulture), scene.DimLevel.Value, scene.FadeTime.Value);
                Rows[index].Cells[0].Style.BackColor = StatusColor(scene.Time);
                Rows[index].Cells[1].Style.BackColor = StatusColor(scene.DimLevel);
                Rows[index].Cells[2].Style.BackColor = StatusColor(scene.FadeTime);
            }
            _updating = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CellValueChanged -= OnCellValueChanged;
            }
            base.Dispose(disposing);
        }

        private static System.Drawing.Color StatusColor(Parameter parameter)
        {
            return parameter.Status == ParameterStatus.Invalid || parameter.Status == ParameterStatus.InvalidValue || parameter.Status == ParameterStatus.Error
                ? System.Drawing.Color.MistyRose
                : System.Drawing.Color.White;
        }

        /// <summary>
        /// Text that is no time or no whole number is left in the cell and not written to the
        /// scene. A new time keeps the scene's date, which tells a scene after midnight from one
        /// before it.
        /// </summary>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_updating || e.RowIndex < 0 || e.RowIndex >= _scenes.Count)
            {
                return;
            }

            _writing = true;
            try
            {
                WriteCell(_scenes[e.RowIndex], e.ColumnIndex, Convert.ToString(Rows[e.RowIndex].Cells[e.ColumnIndex].Value, CultureInfo.InvariantCulture));
            }
            finally
            {
                _writing = false;
            }
        }

        private static void WriteCell(SceneRow scene, int column, string text)
        {
            if (column == 0)
            {
                DateTime time;
                if (DateTime.TryParseExact(text, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                {
                    var date = scene.Time.Value;
                    scene.Time.Value = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
                }
                return;
            }

            int number;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                if (column == 1)
                {
                    scene.DimLevel.Value = number;
                }
                else
                {
                    scene.FadeTime.Value = number;
                }
            }
        }
    }
}
