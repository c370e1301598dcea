/*
 * Keeps two dimming-schedule grids, one per channel, in step with their backing tables `_values`
 * and `_valuesTwo`. Data flows both ways. `InitializeChannel1`/`InitializeChannel2` bind a fresh
 * copy of a backing table to its grid. After each cell edit, the `CellEndEdit` handlers normalise
 * a typed scene time, rebuild the backing table from the whole grid, then raise the channel's
 * change notification. The public setters first call `CheckDisposedStatus`, so they throw once the
 * control is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ResourceLookup = DynadimmerDualChannel.Common.Resources.ResourceManager;
using DualChannelStrings = DynadimmerDualChannel.Common.Resources.DynadimmerDualChannelResources;

namespace LordeMex.Features
{
	/// <summary>
	/// Base Dynadimmer dual channel control.
	/// </summary>
	public partial class ZentevikDynadimmerDualChannelControl : UserControl, IDynadimmerDualChannelCommon
	{
        public void SetMidnightCountries(Dictionary<string, int> value)
		{
			CheckDisposedStatus();

            // The entry for the resource's Language string is inserted first, with value 0.
            // `ToDictionary` then throws `ArgumentException` if `value` holds that same key, so
            // callers must not pass it.
            _settings.MidnightCountries.Clear();
            _settings.MidnightCountries.Add(ResourceLookup.GetStringForProperty(DualChannelStrings.Language), 0);
            _settings.MidnightCountries = _settings.MidnightCountries.Concat(value).ToDictionary(d => d.Key, d => d.Value);
		}

		public void SetMidnightLineMax(int value)
		{
			CheckDisposedStatus();
			// A WinForms `NumericUpDown` also lowers `Minimum` when `Maximum` is set below it, so
			// the order of the min/max setter calls matters.
			zentevikNumericUpDown1.Maximum = value;
		}

		public void SetMidnightLineMin(int value)
		{
			CheckDisposedStatus();
			zentevikNumericUpDown1.Minimum = value;
		}

		protected override void Dispose(bool disposing)
		{
			// These members are disposed on every call, whatever `disposing` is, before the base
			// class releases the control.
			_toolTip.Dispose();
			_locationDecorator.Dispose();
			_tableDecorator.Dispose();
			_tableDecorator2.Dispose();
			_combodecorators.ForEach(d => d.Dispose());
			_combodecorators.Clear();
			base.Dispose(disposing);
		}
		
		protected void CheckDisposedStatus()
		{
			if (IsDisposed)
			{
				// `GetType()` reports the runtime type, so a derived control throws with its own
				// name.
				throw new ObjectDisposedException(GetType().Name);
			}
		}
		#region Private Methods
		
		/// <summary>
		/// Initialize Form values.
		/// </summary>
		private void InitializeChannel1()
		{
			// `EndEdit` commits any pending cell edit before the bound table is replaced.
			zentevikDataGridView1Channel1.EndEdit();
			var dataTable = (DataTable)zentevikDataGridView1Channel1.DataSource;
			dataTable.Columns.Clear();
			// The grid is bound to a copy, so grid edits reach `_values` only through
			// `InitValuesFromGridChannelOne`.
			dataTable = _values.Copy();
			zentevikDataGridView1Channel1.DataSource = dataTable;
			// Row 0 holds the scene times; rows 1 and 2 are read as integers when the values are
			// rebuilt.
			zentevikDataGridView1Channel1.Rows[0].DefaultCellStyle.Format = ResourceLookup.GetStringForProperty(DualChannelStrings.Format_NoLeadingZeroesHHmm);
			// Column 0 is the fixed, read-only label column; scene columns start at index 1.
			zentevikDataGridView1Channel1.Columns[0].ReadOnly = true;
			zentevikDataGridView1Channel1.Columns[0].Resizable = DataGridViewTriState.False;
			zentevikDataGridView1Channel1.Columns[0].Width = 138;
			zentevikDataGridView1Channel1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			zentevikDataGridView1Channel1.Columns[0].DefaultCellStyle.BackColor = Color.White;
			// For example, with `MaxNumberOfScenes` of 10, the button stays enabled at 10 columns
			// (nine scenes) and turns off at 11.
			btnAddSceneChannel1.Enabled = zentevikDataGridView1Channel1.ColumnCount <= MaxNumberOfScenes;
			if (zentevikDataGridView1Channel1.Columns.Count > 1)
			{
				zentevikDataGridView1Channel1.Columns[1].Selected = true;
			}
			else
			{
				zentevikDataGridView1Channel1.Columns[0].Selected = true;
			}
		}

		/// <summary>
		/// Initialize Channel 2.
		/// </summary>
		private void InitializeChannel2()
		{
			zentevikDataGridView2Channel2.EndEdit();
			var dataTable = (DataTable)zentevikDataGridView2Channel2.DataSource;
			dataTable.Columns.Clear();
			dataTable = _valuesTwo.Copy();
			zentevikDataGridView2Channel2.DataSource = dataTable;
			zentevikDataGridView2Channel2.Rows[0].DefaultCellStyle.Format = ResourceLookup.GetStringForProperty(DualChannelStrings.Format_NoLeadingZeroesHHmm);
			zentevikDataGridView2Channel2.Columns[0].ReadOnly = true;
			zentevikDataGridView2Channel2.Columns[0].Resizable = DataGridViewTriState.False;
			zentevikDataGridView2Channel2.Columns[0].Width = 138;
			zentevikDataGridView2Channel2.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			zentevikDataGridView2Channel2.Columns[0].DefaultCellStyle.BackColor = Color.White;
			btnAddSceneChannel2.Enabled = zentevikDataGridView2Channel2.ColumnCount <= MaxNumberOfScenes;
			if (zentevikDataGridView2Channel2.Columns.Count > 1)
			{
				zentevikDataGridView2Channel2.Columns[1].Selected = true;
			}
			else
			{
				zentevikDataGridView2Channel2.Columns[0].Selected = true;
			}
			// Only channel 2 hides its scroll bars.
			zentevikDataGridView2Channel2.ScrollBars = ScrollBars.None;
		}
		
		private void SetTimeFadeVisibility()
        {
            // Skipped in the designer, where resource-named columns may not exist.
            if (DesignMode != false) return;
            // The string indexer returns null when no column has that name, hence the check.
            var cc = zentevikDataGridView1Channel1.Columns[ResourceLookup.GetStringForProperty(DualChannelStrings.FadeInTime)];
            if (cc != null)
            {
                cc.Visible = _showFadeTime;
            }
        }

		private void SetTimeFadeVisibility2()
        {
            if (DesignMode != false) return;
            // Channel 2 uses its own column name but shares `_showFadeTime` with channel 1.
            var cc = zentevikDataGridView2Channel2.Columns[ResourceLookup.GetStringForProperty(DualChannelStrings.FadeInTimeTwo)];
            if (cc != null)
            {
                cc.Visible = _showFadeTime;
            }
        }
		
		public void InitValuesFromGridChannelOne()
		{
			// Clearing the old table empties it for any other holder before `_values` is replaced.
			_values.Clear();
			_values = GetDimmingScheduleTable();
			var dataTable = (DataTable)zentevikDataGridView1Channel1.DataSource;
			for (var i = 1; i < dataTable.Columns.Count; i++)
			{
				// Each pass adds one column before writing index `i`, so grid column `i` maps to
				// table column `i` when the fresh table starts with one column.
				_values.Columns.Add(new DataColumn());
				// `ParseExact` throws `FormatException` on a time that does not match the format.
				// Rows 1 and 2 throw on non-integer text. A failure leaves `_values` partly
				// rebuilt.
				_values.Rows[0][i] = DateTime.ParseExact(Convert.ToString(dataTable.Rows[0][i]), ResourceLookup.GetStringForProperty(DualChannelStrings.Format_NoLeadingZeroesHhmm), CultureInfo.InvariantCulture);
				_values.Rows[1][i] = int.Parse(Convert.ToString(dataTable.Rows[1][i]));
				_values.Rows[2][i] = int.Parse(Convert.ToString(dataTable.Rows[2][i]));
			}
		}

		public void InitValuesFromGridChannelTwo()
		{
			// Same rebuild as channel 1, writing into `_valuesTwo` from the channel 2 grid.
			_valuesTwo.Clear();
			_valuesTwo = GetDimmingScheduleTable();
			var dataTable = (DataTable)zentevikDataGridView2Channel2.DataSource;
			for (var i = 1; i < dataTable.Columns.Count; i++)
			{
				_valuesTwo.Columns.Add(new DataColumn());
				_valuesTwo.Rows[0][i] = DateTime.ParseExact(Convert.ToString(dataTable.Rows[0][i]), ResourceLookup.GetStringForProperty(DualChannelStrings.Format_NoLeadingZeroesHhmm), CultureInfo.InvariantCulture);
				_valuesTwo.Rows[1][i] = int.Parse(Convert.ToString(dataTable.Rows[1][i]));
				_valuesTwo.Rows[2][i] = int.Parse(Convert.ToString(dataTable.Rows[2][i]));
			}
		}
		
		void DataGridView1CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridViewCell = zentevikDataGridView1Channel1[e.ColumnIndex, e.RowIndex];
            // The cast assumes the editing control is a `TextBox`; any other control throws
            // `InvalidCastException`.
            var length = ((TextBox)((DataGridView)sender).EditingControl).Text.Length;
            var value = ((TextBox)((DataGridView)sender).EditingControl).Text;
            switch (e.RowIndex)
            {
                // Only row 0 (the scene time) is normalised, and only when the typed text is not
                // already five characters long, e.g. "9:5" becomes "09" and "05". Text without a
                // ':' is taken as an hour with empty minutes, which the padding turns into "00".
                case 0 when length != 5:
                    {
                        // Add zero padding, e.g. convert "9" to "09".
                        var times = value.Split(new[] { ':' });
                        if (times.Length < 2)
                        {
                            times = new[] { times[0], string.Empty };
                        }
                        if (times[0].Length < 2)
                        {
                            times[0] = times[0].PadLeft(2, '0');
                        }

                        if (times[1].Length < 2)
                        {
                            times[1] = times[1].PadLeft(2, '0');
                        }

                        // For example, "7:3" splits to "7" and "3", pads to "07" and "03", and is
                        // joined with the resource separator.
                        dataGridViewCell.OwningRow.Cells[e.ColumnIndex].Value = times[0] + ResourceLookup.GetStringForProperty(DualChannelStrings.TimeSplitter) + times[1];
                        break;
                    }
            }

            // Every edit, in any row, rebuilds the whole backing table, then notifies listeners; a
            // time that still fails to parse throws here.
            InitValuesFromGridChannelOne();
            OnChannel1ValuesChanged();
        }

        void DataGridView2CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridViewCell = zentevikDataGridView2Channel2[e.ColumnIndex, e.RowIndex];
            var length = ((TextBox)((DataGridView)sender).EditingControl).Text.Length;
            var value = ((TextBox)((DataGridView)sender).EditingControl).Text;
            switch (e.RowIndex)
            {
                // Same normalisation as channel 1. For example, "930" has no ':' and becomes
                // "930", the separator, and "00", since only strings shorter than two characters
                // are padded.
                case 0 when length != 5:
                    {
                        // Add zero padding, e.g. convert "9" to "09".
                        var times = value.Split(new[] { ':' });
                        if (times.Length < 2)
                        {
                            times = new[] { times[0], string.Empty };
                        }
                        if (times[0].Length < 2)
                        {
                            times[0] = times[0].PadLeft(2, '0');
                        }

                        if (times[1].Length < 2)
                        {
                            times[1] = times[1].PadLeft(2, '0');
                        }

                        dataGridViewCell.OwningRow.Cells[e.ColumnIndex].Value = times[0] + ResourceLookup.GetStringForProperty(DualChannelStrings.TimeSplitter) + times[1];
                        break;
                    }
            }

            // Rebuilds `_valuesTwo` before notifying, so handlers read the edited values.
            InitValuesFromGridChannelTwo();
            OnChannel2ValuesChanged();
        }

		void DataGridView1AddScene(object sender, EventArgs e)
		{
			AddSceneChannel1();
			// When at least one scene column exists, the first scene's time cell is selected so
			// editing starts there.
			if (zentevikDataGridView1Channel1.Columns.Count > 1)
			{
				zentevikDataGridView1Channel1.Rows[0].Cells[1].Selected = true;
			}
		}

		void DataGridView2AddScene(object sender, EventArgs e)
		{
			AddSceneChannel2();
			if (zentevikDataGridView2Channel2.Columns.Count > 1)
			{
				// The same selection applies to channel 2 after its scene is added.
				zentevikDataGridView2Channel2.Rows[0].Cells[1].Selected = true;
			}
		}
		#endregion
	}
}
