/*
 * Keeps a dimming-schedule grid and its parsed copy in `_values` in step, and controls which of
 * its columns are shown. `InitValuesFromGrid` rebuilds `_values` from the grid's bound table.
 * `ApplyGridLayout` binds a copy of `_values` back to the grid and restyles it. The cell end-edit
 * handler tidies typed text in the first row, then re-reads the grid and raises the values-changed
 * notification. Most members call `CheckDisposedStatus` first, so they throw once the control is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikTwDynadimmerTableControl : UserControl, IDynadimmerCommon
    {
        public bool ShowFadeTime
        {
            get
            {
                CheckDisposedStatus();
                return _showFadeTime;
            }
            set
            {
                CheckDisposedStatus();
                _showFadeTime = value;
                // The column is updated as soon as the flag is set, so the grid always matches
                // `ShowFadeTime` outside the designer.
                UpdateFadeTimeColumn();
            }
        }

        public bool ShowCctPower
        {
            get
            {
                CheckDisposedStatus();
                return _showCctPower;
            }
            set
            {
                CheckDisposedStatus();
                _showCctPower = value;
                // The column is updated as soon as the flag is set, so the grid always matches
                // `ShowCctPower` outside the designer.
                UpdateCctPowerColumn();
            }
        }

        private LocationViewModel LocationVm
        {
            get
            {
                CheckDisposedStatus();
                return _locationVm;
            }
            set
            {
                CheckDisposedStatus();
                _locationVm = value;
                // The field is stored before `Width` is read, so `MidnightLine` follows whichever
                // view model was assigned last.
                MidnightLine = _locationVm.Width;
            }
        }

        /// <summary>
        /// Builds a one-column table with four rows, each added from a fresh object array with one
        /// slot set. `InitValuesFromGrid` then adds one more column per grid column to this seed.
        /// Being static, it skips the disposal check.
        /// </summary>
        public static DataTable GetDimmingScheduleTable()
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn());

            var rows = dataTable.Rows;
            var values = new object[NumericConstants.ltj(0)];
            values[NumericConstants.ltj(2)] = StringConstants.ltg(33737);
            // `Rows.Add` with an array maps its entries onto the table's columns by position.
            rows.Add(values);
            var rows2 = dataTable.Rows;
            var values2 = new object[NumericConstants.ltj(0)];
            values2[NumericConstants.ltj(2)] = StringConstants.ltg(33762);
            rows2.Add(values2);
            var rows3 = dataTable.Rows;
            var values3 = new object[NumericConstants.ltj(0)];
            values3[NumericConstants.ltj(2)] = StringConstants.ltg(33747);
            rows3.Add(values3);
            var rows4 = dataTable.Rows;
            var values4 = new object[NumericConstants.ltj(0)];
            values4[NumericConstants.ltj(2)] = StringConstants.ltg(33729);
            rows4.Add(values4);
            return dataTable;
        }

        /// <summary>Defines the name and value of the midnight countries. </summary>
        /// <param name="value">The countries.</param>
        public void SetMidnightCountries(Dictionary<string, int> value)
        {
            CheckDisposedStatus();
            // Scores is emptied and given one fixed entry before the caller's pairs are merged in,
            // so earlier countries never survive a call.
            LocationVm.Scores.Clear();
            LocationVm.Scores.Add(StringConstants.ltg(33598), NumericConstants.ltj(2));
            // A new dictionary replaces Scores rather than filling it in place. If the caller's
            // dictionary holds the same key as the fixed entry, `ToDictionary` throws
            // `ArgumentException`.
            LocationVm.Scores = LocationVm.Scores.Concat(value).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>Defines the name and value of the midnight line maximum. </summary>
        /// <param name="value">The maximum value.</param>
        public void SetMidnightLineMax(int value)
        {
            CheckDisposedStatus();
            // Setting `Maximum` below the current `Minimum` also lowers `Minimum`, and the current
            // `Value` is clamped into the new range.
            zentevikNumericUpDown1.Maximum = value;
        }

        /// <summary>Defines the name and value of the midnight line minimum. </summary>
        /// <param name="value">The minimum value.</param>
        public void SetMidnightLineMin(int value)
        {
            CheckDisposedStatus();
            // Setting `Minimum` above the current `Maximum` also raises `Maximum`, and the current
            // `Value` is clamped into the new range.
            zentevikNumericUpDown1.Minimum = value;
        }

        /// <summary>Disposes of the resources (other than memory) used by the <see cref="T:LordeMex.Features.ZentevikTwDynadimmerTableControl" />. </summary>
        /// <param name="disposing">
        ///     <see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only
        ///     unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The tool tip and both decorators are released whatever `disposing` is, before the
            // base control releases its own resources.
            _toolTip.Dispose();
            _tableDecorator.Dispose();
            _locationDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>If the component has been disposed of, throws a<see cref="T:System.ObjectDisposedException" />.</summary>
        /// <exception cref="T:System.ObjectDisposedException">If the control instance has been disposed of. </exception>
        protected void CheckDisposedStatus()
        {
            // `IsDisposed` comes from `Control`; the type name in the exception identifies the
            // control.
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Requires the grid's `DataSource` to be a `DataTable` (the cast throws otherwise) and
        /// `_values` to be set. The grid ends up showing a copy, so edits to the grid never write
        /// into `_values` directly.
        /// </summary>
        private void ApplyGridLayout()
        {
            // Commits any cell still being edited before its table loses its columns, so typed
            // text is not left pending against a discarded source.
            zentevikDataGridView1.EndEdit();
            var dataTable = (DataTable)zentevikDataGridView1.DataSource;
            dataTable.Columns.Clear();
            // Rebinding to a fresh copy regenerates the grid columns, which is why the styling
            // below has to follow this line.
            dataTable = _values.Copy();
            zentevikDataGridView1.DataSource = dataTable;
            zentevikDataGridView1.ScrollBars = (ScrollBars)NumericConstants.ltj(0);
            zentevikDataGridView1.Rows[NumericConstants.ltj(2)].DefaultCellStyle.Format = StringConstants.ltg(33583);
            zentevikDataGridView1.Columns[NumericConstants.ltj(2)].ReadOnly = NumericConstants.ltj(0) != 0;
            zentevikDataGridView1.Columns[NumericConstants.ltj(2)].Resizable = (DataGridViewTriState)NumericConstants.ltj(3);
            zentevikDataGridView1.Columns[NumericConstants.ltj(2)].Width = NumericConstants.ltj(138);
            zentevikDataGridView1.Columns[NumericConstants.ltj(2)].AutoSizeMode = (DataGridViewAutoSizeColumnMode)NumericConstants.ltj(0);
            zentevikDataGridView1.Columns[NumericConstants.ltj(2)].DefaultCellStyle.BackColor = Color.White;

            // The Add Scene button is enabled or disabled by comparing the current column count
            // with `MaxNumberOfScenes`.
            btnAddScene.Enabled = (zentevikDataGridView1.ColumnCount <= MaxNumberOfScenes ? NumericConstants.ltj(0) : NumericConstants.ltj(2)) != 0;

            // Which column gets its selection state set depends on how many columns the rebound
            // grid has.
            if (zentevikDataGridView1.Columns.Count > NumericConstants.ltj(0))
            {
                zentevikDataGridView1.Columns[NumericConstants.ltj(0)].Selected = NumericConstants.ltj(0) != 0;
            }
            else
            {
                zentevikDataGridView1.Columns[NumericConstants.ltj(2)].Selected = NumericConstants.ltj(0) != 0;
            }
        }

        private void UpdateFadeTimeColumn()
        {
            // In the designer the method returns without looking up the runtime column.
            if (DesignMode) return;
            // The string indexer returns null when no column has that name, so a grid without a
            // fade-time column is left alone.
            DataGridViewColumn dataGridViewColumn = zentevikDataGridView1.Columns[StringConstants.ltg(33557)];
            if (dataGridViewColumn != null)
            {
                dataGridViewColumn.Visible = _showFadeTime;
            }
        }

        private void UpdateCctPowerColumn()
        {
            if (DesignMode) return;
            // As with the fade-time column, a missing CCT power column gives null and nothing
            // changes.
            DataGridViewColumn dataGridViewColumn = zentevikDataGridView1.Columns[StringConstants.ltg(33563)];
            if (dataGridViewColumn != null)
            {
                dataGridViewColumn.Visible = _showCctPower;
            }
        }

        /// <summary>
        /// Replaces `_values` with a new seed table before parsing, so if a cell fails to parse,
        /// the old data is already gone and `_values` stays half-filled. One row per column is read
        /// as an exact date and time in the invariant culture; three rows are read as integers.
        /// </summary>
        public void InitValuesFromGrid()
        {
            _values = GetDimmingScheduleTable();
            var dataTable = (DataTable)zentevikDataGridView1.DataSource;
            for (var columnIndex = NumericConstants.ltj(0); columnIndex < dataTable.Columns.Count; columnIndex += NumericConstants.ltj(0))
            {
                _values.Columns.Add(new DataColumn());
                // `ParseExact` accepts only text matching the format string exactly. An empty or
                // null cell becomes an empty string and throws `FormatException`.
                _values.Rows[NumericConstants.ltj(2)][columnIndex] = DateTime.ParseExact(Convert.ToString(dataTable.Rows[NumericConstants.ltj(2)][columnIndex]), StringConstants.ltg(33539), CultureInfo.InvariantCulture);
                _values.Rows[NumericConstants.ltj(0)][columnIndex] = int.Parse(Convert.ToString(dataTable.Rows[NumericConstants.ltj(0)][columnIndex]));
                _values.Rows[NumericConstants.ltj(3)][columnIndex] = int.Parse(Convert.ToString(dataTable.Rows[NumericConstants.ltj(3)][columnIndex]));
                _values.Rows[NumericConstants.ltj(10)][columnIndex] = int.Parse(Convert.ToString(dataTable.Rows[NumericConstants.ltj(10)][columnIndex]));
            }
        }

        /// <summary>
        /// End-edit handler. It reshapes the text only for row 0, but for every edit it rebuilds
        /// `_values` and raises the values-changed notification.
        /// </summary>
        private void FormatEditedCell(object sender, DataGridViewCellEventArgs e)
        {
            var owningCell = zentevikDataGridView1[e.ColumnIndex, e.RowIndex];
            // Assumes the editing control is a `TextBox`; any other editor makes the cast throw.
            if (((TextBox)((DataGridView)sender).EditingControl).Text.Length != NumericConstants.ltj(1) && e.RowIndex == 0)
            {
                var timeText = ((TextBox)((DataGridView)sender).EditingControl).Text.ToString();
                var separators = new char[NumericConstants.ltj(0)];
                separators[NumericConstants.ltj(2)] = (char)NumericConstants.ltj(180);
                var timeParts = timeText.Split(separators);
                // Text without the separator produces one part and is kept as typed.
                if (timeParts.Length > 1)
                {
                    if (timeParts[NumericConstants.ltj(2)].Length != NumericConstants.ltj(3))
                    {
                        // `PadLeft` only adds characters on the left and never truncates, so a
                        // part longer than the width stays unchanged.
                        timeParts[NumericConstants.ltj(2)] = timeParts[NumericConstants.ltj(2)].PadLeft(NumericConstants.ltj(3), (char)NumericConstants.ltj(45));
                    }

                    if (timeParts[NumericConstants.ltj(0)].Length != NumericConstants.ltj(3))
                    {
                        timeParts[NumericConstants.ltj(0)] = timeParts[NumericConstants.ltj(0)].PadLeft(NumericConstants.ltj(3), (char)NumericConstants.ltj(45));
                    }

                    // The two padded parts are joined with a fixed string and written back to the
                    // edited cell.
                    owningCell.OwningRow.Cells[e.ColumnIndex].Value = timeParts[NumericConstants.ltj(2)].ToString() + StringConstants.ltg(33545) + timeParts[NumericConstants.ltj(0)].ToString();
                }
            }

            // Re-reading the whole grid keeps `_values` matching every edit, not only the
            // reformatted time row.
            InitValuesFromGrid();
            InvokeOnValuesChanged();
        }

        private void OnGridDataChanged(object sender, EventArgs e)
        {
            // Every data change raises the add-scene notification first, then selects one fixed
            // cell when there are enough columns.
            InvokeOnAddScene();
            if (zentevikDataGridView1.Columns.Count > NumericConstants.ltj(0))
            {
                zentevikDataGridView1.Rows[NumericConstants.ltj(2)].Cells[NumericConstants.ltj(0)].Selected = NumericConstants.ltj(0) != 0;
            }
        }
    }
}
