using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// What the pieces of <see cref="ZentevikDynadimmerDualChannelControl"/> call and none holds:
    /// the event fields, the midnight line range and countries, the show/enable states, the loading
    /// of the two schedules and the handlers its designer attaches. Each channel works as the
    /// Dynadimmer table control's one schedule does: one row per scene with the columns of
    /// <see cref="ZentevikDynadimmerTableControl.GetDimmingScheduleTable"/>.
    /// </summary>
    public partial class ZentevikDynadimmerDualChannelControl
    {
        private EventHandler valuesChangedHandler;
        private EventHandler valuesChangedScheduleTwoHandler;
        private EventHandler featureEnabledChangedHandler;
        private EventHandler<EventArgs> midnightLineChangedHandler;
        private EventHandler timeBasedChangedHandler;
        private EventHandler overrideChangedHandler;

        public void SetMidnightCountries(Dictionary<string, int> value)
        {
            CheckDisposedStatus();
            LocationVm.Scores.Clear();
            LocationVm.Scores.Add(StringConstants.ltg(37734), 0);
            LocationVm.Scores = LocationVm.Scores.Concat(value).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        public void SetMidnightLineMax(int value)
        {
            CheckDisposedStatus();
            zentevikNumericUpDown1.Maximum = value;
        }

        public void SetMidnightLineMin(int value)
        {
            CheckDisposedStatus();
            zentevikNumericUpDown1.Minimum = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
                _tableDecorator.Dispose();
                _tableDecorator2.Dispose();
                _locationDecorator.Dispose();
            }
            base.Dispose(disposing);
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// The enable switch shows while ShowEnabled.
        /// </summary>
        private void SetStatus()
        {
            chkEnabled.Visible = _showEnabled;
        }

        /// <summary>
        /// The enable switch follows EnablingAllowed, the rest ConfiguringAllowed; the midnight
        /// line applies only to a schedule that is not time based.
        /// </summary>
        private void UpdateControls()
        {
            chkEnabled.Enabled = _enablingAllowed;
            chkTimeBased.Enabled = _configuringAllowed;
            chkOverride.Enabled = _configuringAllowed;
            foreach (ZentevikGroupBox groupBox in _comboView)
            {
                groupBox.Enabled = _configuringAllowed;
            }
            locationGroupBox.Enabled = _configuringAllowed && !chkTimeBased.Checked;
        }

        /// <summary>
        /// The time-based switch shows while ShowTimeBased; the override switch where the device
        /// has one that the interface selection does not handle, and the note where it does.
        /// </summary>
        private void HandleAlternateUiUpdate()
        {
            chkTimeBased.Visible = _showTimeBased;
            chkOverride.Visible = _dynadimOverride && !_overrideHandledByInterfaceSelection;
            tlpOverrideNote.Visible = _dynadimOverride && _overrideHandledByInterfaceSelection;
            UpdateControls();
        }

        private void ShowFadeTimeSettings()
        {
            if (_showFadeTime)
                SetFadeTimeVisible(true);
        }

        private void HideFadeTimeSettings()
        {
            if (!_showFadeTime)
                SetFadeTimeVisible(false);
        }

        private void SetFadeTimeVisible(bool visible)
        {
            foreach (var grid in new[] { zentevikDataGridView1Channel1, zentevikDataGridView2Channel2 })
            {
                var fadeColumn = grid.Columns[ZentevikDynadimmerTableControl.SCENE_FADE_TIME];
                if (fadeColumn != null)
                    fadeColumn.Visible = visible;
            }
        }

        private void LoadSchedule() => LoadSchedule(zentevikDataGridView1Channel1, _values, btnAddSceneChannel1);

        private void LoadScheduleTwo() => LoadSchedule(zentevikDataGridView2Channel2, _valuesTwo, btnAddSceneChannel2);

        /// <summary>
        /// The grid shows a copy of the schedule; its edits reach the schedule through
        /// <see cref="ReadSchedule"/>.
        /// </summary>
        private void LoadSchedule(ZentevikDataGridView grid, DataTable values, ZentevikButton addScene)
        {
            grid.EndEdit();
            grid.DataSource = values.Copy();
            addScene.Enabled = grid.Rows.Count < MaxNumberOfScenes;
            ShowFadeTimeSettings();
            HideFadeTimeSettings();
        }

        /// <summary>
        /// The scenes as the grid's cells hold them (an edited cell may not have reached the bound
        /// table yet), in the bound table's columns.
        /// </summary>
        private static DataTable ReadSchedule(ZentevikDataGridView grid)
        {
            var table = ((DataTable)grid.DataSource).Clone();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (!row.IsNewRow)
                    table.Rows.Add(row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray());
            }
            return table;
        }

        private void OnMidnightLineChanged()
        {
            midnightLineChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void zentevikNumericUpDown1_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(zentevikNumericUpDown1.Text))
            {
                zentevikNumericUpDown1.Text = LocationVm.Width.ToString(CultureInfo.InvariantCulture);
            }
            MidnightLine = (int)zentevikNumericUpDown1.Value;
        }

        /// <summary>
        /// As in the Dynadimmer table: the location dialog works on a copy, which is taken over on
        /// OK when the dialog calculated a midnight line.
        /// </summary>
        private void btnCustomCalculation_Click(object sender, EventArgs e)
        {
            using (var locationForm = new LocationSelectorForm(new LocationViewModel(LocationVm)))
            {
                var result = locationForm.ShowDialog();
                if (result == DialogResult.OK && locationForm.ViewModel.IsEnabled)
                {
                    LocationVm = locationForm.ViewModel;
                    LocationVm.IsEnabled = false;
                }
                else if (result == DialogResult.Cancel)
                {
                    LocationVm.IsVisible = locationForm.ViewModel.IsVisible;
                    LocationVm.IsEnabled = false;
                }
            }
        }

        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e)
        {
            featureEnabledChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void chkOverride_CheckChangedEvent(object sender, EventArgs e)
        {
            overrideChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void ZentevikCheckBoxTimeBased_CheckChangedEvent(object sender, EventArgs e)
        {
            UpdateControls();
            timeBasedChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void btnNewScheduleChannel1_Click(object sender, EventArgs e) => NewScheduleEvent?.Invoke(this, EventArgs.Empty);

        private void btnNewScheduleChannel2_Click(object sender, EventArgs e) => NewScheduleTwoEvent?.Invoke(this, EventArgs.Empty);

        private void btnAddSceneChannel1_Click(object sender, EventArgs e) => AddSceneEvent?.Invoke(this, EventArgs.Empty);

        private void btnAddSceneChannel2_Click(object sender, EventArgs e) => AddSceneTwoEvent?.Invoke(this, EventArgs.Empty);

        private void btnDeleteSceneChannel1_Click(object sender, EventArgs e)
        {
            _values = DeleteSelectedScenes(zentevikDataGridView1Channel1, btnAddSceneChannel1);
            valuesChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void btnDeleteSceneChannel2_Click(object sender, EventArgs e)
        {
            _valuesTwo = DeleteSelectedScenes(zentevikDataGridView2Channel2, btnAddSceneChannel2);
            valuesChangedScheduleTwoHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The selected scenes leave the grid; the last remaining one is selected.
        /// </summary>
        private DataTable DeleteSelectedScenes(ZentevikDataGridView grid, ZentevikButton addScene)
        {
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                grid.Rows.Remove(row);
            }
            addScene.Enabled = grid.Rows.Count < MaxNumberOfScenes;
            if (grid.Rows.Count > 0 && grid.SelectedRows.Count == 0)
            {
                grid.Rows[grid.Rows.Count - 1].Selected = true;
            }
            return ReadSchedule(grid);
        }

        private void ZentevikDataGridView1Channel1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            _values = ReadSchedule(zentevikDataGridView1Channel1);
            valuesChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void ZentevikDataGridView2Channel2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            _valuesTwo = ReadSchedule(zentevikDataGridView2Channel2);
            valuesChangedScheduleTwoHandler?.Invoke(this, EventArgs.Empty);
        }

        private void ZentevikDataGridView1Channel1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) => KeepValidCell(zentevikDataGridView1Channel1, e);

        private void ZentevikDataGridView2Channel2_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) => KeepValidCell(zentevikDataGridView2Channel2, e);

        /// <summary>
        /// As in the Dynadimmer table: text that is no time (first column) or no whole number is
        /// replaced by the stored value.
        /// </summary>
        private static void KeepValidCell(ZentevikDataGridView grid, DataGridViewCellValidatingEventArgs e)
        {
            if (grid.EditingControl == null)
                return;
            var text = Convert.ToString(e.FormattedValue);
            if (e.ColumnIndex == 0 ? !DateTime.TryParse(text, out _) : !int.TryParse(text, out _))
            {
                var stored = grid[e.ColumnIndex, e.RowIndex].Value;
                grid.EditingControl.Text = e.ColumnIndex == 0 ? ((DateTime)stored).ToString("t") : stored.ToString();
            }
        }

        private void ZentevikDataGridView1Channel1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) => FilterKeys(e);

        private void ZentevikDataGridView2Channel2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) => FilterKeys(e);

        private void FilterKeys(DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= SceneCellKeyPress;
            e.Control.KeyPress += SceneCellKeyPress;
        }

        /// <summary>
        /// As in the Dynadimmer table: only digits and backspace, and ':' in a time.
        /// </summary>
        private void SceneCellKeyPress(object sender, KeyPressEventArgs e)
        {
            var grid = ((Control)sender).Parent?.Parent as DataGridView;
            var timeColumn = grid?.CurrentCell != null && grid.CurrentCell.ColumnIndex == 0;
            e.Handled = !(char.IsDigit(e.KeyChar) || e.KeyChar == '\b' || (timeColumn && e.KeyChar == ':'));
        }

        private void ZentevikDataGridView1Channel1_SelectionChanged(object sender, EventArgs e)
        {
            btnDeleteSceneChannel1.Enabled = zentevikDataGridView1Channel1.SelectedRows.Count > 0;
        }

        private void ZentevikDataGridView2Channel2_SelectionChanged(object sender, EventArgs e)
        {
            btnDeleteSceneChannel2.Enabled = zentevikDataGridView2Channel2.SelectedRows.Count > 0;
        }

        private void ZentevikDynadimmerChannelControl_Load(object sender, EventArgs e)
        {
            SetStatus();
            HandleAlternateUiUpdate();
        }
    }
}
