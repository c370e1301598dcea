/*
 * Handles the user actions and input checks for the dynadimmer scene grid. Deleting scenes removes
 * columns from the DataTable behind the grid, then re-reads the values and raises RowDeleted. The
 * button, load and value handlers forward to the control's events through small invoke helpers.
 * Grid editors get a KeyPress filter that accepts or rejects each key depending on the row, the
 * current text and the selection. Cell validation puts back the stored value when row 0 text is
 * not a date/time or other rows are not integers. The control subscribes to its parent form's
 * FormClosing when it gets a parent and unsubscribes when that form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
namespace LordeMex.Features
{
	public partial class ZentevikTwDynadimmerTableControl : UserControl, IDynadimmerCommon
	{
		#region OnClick

		/// <summary>
		/// Removes the DataTable column of each selected cell past column 0, so the first column is
		/// never deleted. It then updates the add button, re-reads values from the grid, raises
		/// RowDeleted and selects a row 0 cell near the deleted position.
		/// </summary>
		private void btnDeleteScene_Click(object sender, EventArgs e)
		{
			// Commits the pending cell edit before any column is removed.
			this.zentevikDataGridView1.EndEdit();

			// Ends up holding the last removed column index; it stays 0 when no cell past column 0
			// was selected.
			int colIndex = 0;

			foreach (DataGridViewCell selectedCell in zentevikDataGridView1.SelectedCells)
			{
				if (selectedCell.ColumnIndex > 0)
				{
					colIndex = selectedCell.ColumnIndex;
					((DataTable)zentevikDataGridView1.DataSource).Columns.RemoveAt(selectedCell.ColumnIndex);
				}
			}

			btnAddScene.Enabled = zentevikDataGridView1.Rows.Count < this.MaxNumberOfScenes;
			InitValuesFromGrid();
			InvokeOnRowDeleted();

			// When the removed column was the last one, its index now equals the column count. The
			// previous column is selected instead: with 4 columns, deleting index 3 leaves 3, so
			// index 2 is selected.
			if (colIndex == zentevikDataGridView1.Columns.Count)
			{
				zentevikDataGridView1.Rows[0].Cells[colIndex - 1].Selected = true;
				return;
			}

			zentevikDataGridView1.Rows[0].Cells[colIndex].Selected = true;
		}

		private void zentevikDataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			// Matches the delete handler: Delete is only enabled when the first selected cell lies
			// past column 0.
			btnDeleteScene.Enabled = zentevikDataGridView1.SelectedCells.Count > 0 && zentevikDataGridView1.SelectedCells[0].ColumnIndex > 0;
		}

		/// <summary>
		/// Raises ValueChanged once on load and, if any scene column exists, selects row 0 column
		/// 1.
		/// </summary>
		private void ZentevikTwDynadimmerTableControl_Load(object sender, EventArgs e)
		{
			InvokeOnValueChanged();
			if (zentevikDataGridView1.Columns.Count > 1)
			{
				zentevikDataGridView1.Rows[0].Cells[1].Selected = true;
			}
		}


		#endregion

		private void InitMidnightLineGroup(object sender, EventArgs e)
		{
			// The dialog is built from a new LocationViewModel made from LocationVm. This control's
			// LocationVm changes only through the OK and Retry branches below, or through the mode set
			// just before the dialog is shown.
			using (var previewDialog = new LocationSelectorForm(new LocationViewModel(this.LocationVm)))
			{
				// Any midnight text other than "Var" sets IsVisible before the
				// dialog opens.
				if (zentevikNumericUpDown1.Text != "Var")
				{
					this.LocationVm.IsVisible = true;
				}

				var result = previewDialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					if (previewDialog.ViewModel.IsEnabled)
					{
						// OK adopts the dialog's view model only when it has IsEnabled set, and
						// then clears IsEnabled on the adopted model.
						this.LocationVm = previewDialog.ViewModel;
						this.LocationVm.IsEnabled = false;
					}
				}
				else if (result == DialogResult.Retry)
				{
					// Retry takes over only the mode from the dialog and leaves the other LocationVm
					// fields as they were.
					this.LocationVm.IsVisible = previewDialog.ViewModel.IsVisible;
					this.LocationVm.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// Recomputes the scene values before raising PercentValueValidating, so the handlers see
		/// the updated values.
		/// </summary>
		private void btnReadButton_Click(object sender, EventArgs e)
		{
			UpdateSceneValues();
			InvokeOnPercentValueValidating();
		}

		private void zentevikDataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// Remove an existing event-handler, if present, to avoid 
			// adding multiple handlers when the editing control is reused.
			e.Control.KeyPress -= new KeyPressEventHandler(ValidateNumberEvent);

			// Add the event handler. 
			e.Control.KeyPress += new KeyPressEventHandler(ValidateNumberEvent);
		}


		#region Event Invocations

        /// <summary>
        /// Each invoke helper copies the event delegate into a local before the null check, so a
        /// handler removed between the check and the call cannot cause a null invocation.
        /// </summary>
        private void InvokeOnRowAdded()
		{
			var handler = this.RowAdded;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void InvokeOnRowDeleted()
		{
			var handler = this.RowDeleted;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void InvokeOnReadRequested()
		{
			var handler = this.ReadRequested;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void InvokeOnValueChanged()
		{
			var handler = this.ValueChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void InvokeOnTimeValueValidating()
		{
			var handler = this.TimeValueValidating;

			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void InvokeOnPercentValueValidating()
		{
			var handler = this.PercentValueValidating;

			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void InvokeOnBrightnessValueValidating()
		{
			var handler = this.BrightnessValueValidating;

			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}


		#endregion

		#region Validation
        /// <summary>
        /// KeyPress filter for grid editors: setting e.Handled to true rejects the key. Later
        /// branches override the baseline result, but only for one row index.
        /// </summary>
        private void ValidateNumberEvent(object sender, KeyPressEventArgs e)
        {
            // This key runs the control's validation before any filtering.
            if (e.KeyChar == NumberTable.Get(87))
            {
                this.Validate();
            }

            int backKey = NumberTable.Get(14);
            int signKey = NumberTable.Get(104);
            int maxLength = NumberTable.Get(11);

            // Baseline: only digits and backKey get through.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != backKey;

            if (zentevikDataGridView1.CurrentCell != null)
            {
                // In row 0, key code 45 is accepted unless the edited text already contains a plus
                // sign.
                if (zentevikDataGridView1.CurrentCell.RowIndex == 0 && e.KeyChar == (char)45)
                {
                    e.Handled = zentevikDataGridView1.CurrentCell.EditedFormattedValue.ToString().Contains("+");
                }
            }

            // Key code 21 on an empty TextBox editor fills it with "1".
            if (e.KeyChar == (char)21)
            {
                var uTextBox = sender as TextBox;
                if (uTextBox != null && string.IsNullOrEmpty(uTextBox.Text))
                {
                    uTextBox.Text = @"1";
                }
            }

            // The remaining rules apply only to the row whose index is NumberTable.Get(10), and
            // never to column 0. Other cells keep the result decided so far.
            if (zentevikDataGridView1.CurrentRow.Index != NumberTable.Get(10) || zentevikDataGridView1.CurrentCell.ColumnIndex == 0)
            {
                return;
            }

            string text = zentevikDataGridView1.CurrentCell.EditedFormattedValue.ToString();

            // Once the text is longer than maxLength, only backKey is accepted.
            if (text.Length > maxLength)
            {
                e.Handled = e.KeyChar != backKey;
                return;
            }

            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar == backKey)
                {
                    e.Handled = false;
                    return;
                }

                // With a non-empty selection of at most maxLength characters, signKey is accepted
                // when the text left after cutting that many characters from the front is empty,
                // or matches the two table strings. With nothing selected, it is accepted only
                // into an empty cell.
                if (e.KeyChar == signKey)
                {
                    string selection = ((TextBoxBase)sender).SelectedText;
                    if (selection.Length <= maxLength && selection != string.Empty)
                    {
                        string rest = text.Remove(0, selection.Length);
                        if (rest.Equals(StringTable.Get(33649)) && string.Concat(e.KeyChar.ToString(), rest) == StringTable.Get(33651))
                        {
                            e.Handled = false;
                            return;
                        }

                        if (rest == string.Empty)
                        {
                            e.Handled = false;
                        }

                        return;
                    }

                    if (selection == string.Empty && text.Length < 1)
                    {
                        e.Handled = false;
                    }

                    return;
                }

                // Any other non-digit stays rejected if the text already holds the sign or the key
                // lies outside NumberTable.Get(45) to NumberTable.Get(182).
                if (text.Contains((char)signKey) || e.KeyChar < NumberTable.Get(45) || e.KeyChar > NumberTable.Get(182))
                {
                    return;
                }

                int parsedText;
                // For text that is exactly "1", a key replacing a selection is accepted. With no
                // selection, it is rejected when the appended text still fits maxLength.
                if (int.TryParse(text, out parsedText) && parsedText == 1 && text.Length == 1)
                {
                    string selection = ((TextBoxBase)sender).SelectedText;
                    if (selection.Length <= maxLength && selection != string.Empty)
                    {
                        e.Handled = false;
                        return;
                    }

                    if (selection == string.Empty && string.Concat(text, e.KeyChar.ToString()).Length <= maxLength)
                    {
                        e.Handled = true;
                    }

                    return;
                }

                // Otherwise the key is accepted only when it replaces a selection no longer than
                // NumberTable.Get(10).
                string replacedText = ((TextBoxBase)sender).SelectedText;
                if (replacedText == string.Empty)
                {
                    return;
                }

                if (replacedText.Length <= NumberTable.Get(10))
                {
                    e.Handled = false;
                }

                return;
            }

            // When the text is just the sign character, the only digit accepted is the one equal
            // to NumberTable.Get(147).
            if (text.Contains((char)signKey) && text.Length == 1 && string.Concat(text, e.KeyChar.ToString()).Length <= maxLength)
            {
                e.Handled = e.KeyChar != NumberTable.Get(147);
                return;
            }

            object editedValue = zentevikDataGridView1.CurrentCell.EditedFormattedValue;
            // A digit typed into an empty edited value is accepted.
            if (editedValue.Equals(string.Empty) || editedValue.ToString() == null || editedValue.Equals((char)NumberTable.Get(4)))
            {
                e.Handled = false;
                return;
            }

            // For unsigned text parsing to -1 or more, a digit without a selection is rejected
            // only if appending it would exceed maxLength. For example, with maxLength 3, text
            // "123" would become "1234", which is rejected.
            if (!text.Contains((char)signKey) && int.Parse(text) >= -1)
            {
                string selected = ((TextBoxBase)sender).SelectedText;
                if (selected.Length > maxLength || e.KeyChar == signKey)
                {
                    return;
                }

                if (selected == string.Empty && string.Concat(text, e.KeyChar.ToString()).Length > maxLength)
                {
                    e.Handled = true;
                    return;
                }

                e.Handled = false;
                return;
            }

            // Text containing the table string and shorter than NumberTable.Get(3) accepts the
            // digit.
            if (text.Contains(StringTable.Get(33651)) && text.Length < NumberTable.Get(3))
            {
                e.Handled = false;
                return;
            }

            // When the selection equals that string, the control's text is cleared and a fresh
            // KeyPress with the same character is raised on the control itself. The current event
            // is left as it was.
            if (((TextBoxBase)sender).SelectedText == StringTable.Get(33651))
            {
                this.ResetText();
                this.Text = null;
                this.OnKeyPress(new KeyPressEventArgs(e.KeyChar));
                return;
            }

            // All remaining cases reject the key.
            e.Handled = true;
        }

        /// <summary>
        /// Unsubscribes when the parent form closes, so that form's FormClosing no longer refers to
        /// this control.
        /// </summary>
        private void ZentevikTwDynadimmerTableControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.DetachFormClosingEvent();
        }

        private void DetachFormClosingEvent()
        {
            Form zentevikForm = this.ParentForm;
            if (zentevikForm != null)
            {
                zentevikForm.FormClosing -= new FormClosingEventHandler(this.ZentevikTwDynadimmerTableControl_FormClosing);
            }
        }

        

        /// <summary>
        /// Subscribes to the new parent form's FormClosing and reselects row 0 column 1 when a
        /// scene column exists.
        /// </summary>
        private void ZentevikTwDynadimmerTableControl_ParentChanged(object sender, EventArgs e)
        {
            Form zentevikForm = this.ParentForm;

            if (zentevikForm != null)
            {
                zentevikForm.FormClosing += new FormClosingEventHandler(this.ZentevikTwDynadimmerTableControl_FormClosing);
            }

            if (zentevikDataGridView1.Columns.Count > 1)
            {
                zentevikDataGridView1.Rows[0].Cells[1].Selected = true;
            }
        }



		#endregion

		/// <summary>
		/// Only raises TimeValueValidating; the grid itself is not changed here.
		/// </summary>
		private void btnAddScene_Click(object sender, EventArgs e)
		{
			InvokeOnTimeValueValidating();
		}

		private void zentevikNumericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			// The decimal-to-int cast truncates toward zero, so 2.7 becomes 2.
			this.MidnightLine = (int)zentevikNumericUpDown1.Value;
			// While the blocking flag is set, a change to the value keeps the calculated time.
			// Otherwise the change sets IsVisible and clears Height to 0.
			if (!this.LocationVm.IsEnabled)
			{
				this.LocationVm.IsVisible = true;
				this.LocationVm.Height = 0;
			}
		}

		private void zentevikNumericUpDown1_Validating(object sender, CancelEventArgs e)
		{
			// An emptied box is refilled from the width, formatted with the invariant
			// culture, so it never stays blank.
			if (string.IsNullOrEmpty(zentevikNumericUpDown1.Text))
			{
				zentevikNumericUpDown1.Text = this.LocationVm.Width.ToString(CultureInfo.InvariantCulture);
			}
		}

		private void BrightnessValue_Changed(object sender, EventArgs e)
		{
			// Forwards any brightness change as BrightnessValueValidating.
			InvokeOnBrightnessValueValidating();
		}

		/// <summary>
		/// Checks scene columns only (index above 0). Row 0 must parse as a DateTime and other rows
		/// as an int. On failure, the editor text is set back to the cell's stored value and the
		/// validation is not cancelled.
		/// </summary>
		private void zentevikDataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			int colIndex = e.ColumnIndex;
            int rowColIndex = 0;
			if (colIndex > rowColIndex)
			{
                int rowIndex = e.RowIndex;
				if (rowIndex != 0)
				{
					int value;

					if (int.TryParse(Convert.ToString(e.FormattedValue), out value) == false)
					{
						zentevikDataGridView1.EditingControl.Text = zentevikDataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
					}
				}
				else
				{
					DateTime time;

					if (!DateTime.TryParse(Convert.ToString(e.FormattedValue), out time))
					{
						zentevikDataGridView1.EditingControl.Text = zentevikDataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
					}
				}
			}
		}
	}
}
