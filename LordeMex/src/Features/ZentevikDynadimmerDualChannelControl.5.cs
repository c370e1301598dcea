/*
 * Event handlers and raise helpers for a user control that edits two channels of scenes, one grid
 * per channel. In each grid, every column after column 0 is one scene, row 0 holds a date/time
 * value and the other rows hold integers. Grid edits are filtered keystroke by keystroke and
 * checked on validation, and the add and delete buttons change the scene columns. Most actions end
 * by invoking one of the delegate fields (diw through djf) so the hosting code can respond. The
 * control also hooks the parent form's FormClosing while it is parented and opens a modal preview
 * dialog that can replace dualCmdFromControl.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using LordeMex.Properties;
using Zentevik.Light.Features.Language;
using Zentevik.Light.Features.LanguageIds;

namespace LordeMex.Features
{
    public partial class ZentevikDynadimmerDualChannelControl : UserControl, IDynadimmerDualChannelCommon
    {
        /// <summary>
        /// Removes the selected scene columns from channel one's bound DataTable, then reloads
        /// values from the grid, notifies listeners through dja and moves the selection to a nearby
        /// scene column.
        /// </summary>
        private void OnDeleteRowClickedChannelOne(object sender, EventArgs e)
        {
            zentevikDataGridView1Channel1.EndEdit();

            // Stays 0 if no selected cell is past column 0; in that case cell 0 of row 0 ends up
            // selected.
            int curColIndex = 0;
            foreach (DataGridViewCell selectedCell in zentevikDataGridView1Channel1.SelectedCells)
            {
                // Column 0 is never removed, so the first column always survives a delete.
                if (selectedCell.ColumnIndex > 0)
                {
                    curColIndex = selectedCell.ColumnIndex;
                    ((DataTable)zentevikDataGridView1Channel1.DataSource).Columns.RemoveAt(selectedCell.ColumnIndex);
                }
            }

            // don't allow over than maximum number
            btnAddSceneChannel1.Enabled = zentevikDataGridView1Channel1.Rows.Count < MaxNumberOfScenes;

            // Values are re-read after the columns are gone, so they match the shrunken table.
            InitValuesFromGridChannelOne();

            // Listeners are notified only after the grid and values are updated.
            OnDeleteNewSceneButtonClickedChannelOne();
            // set last counter cell should change to be current cell
            if (curColIndex == zentevikDataGridView1Channel1.Columns.Count)
            {
                // The removed column was the last one, so its index now equals the column count.
                // Example: with columns 0 to 3, deleting 3 leaves Count 3, and cell 2 is selected.
                zentevikDataGridView1Channel1.Rows[0].Cells[curColIndex - 1].Selected = true;
            }
            else
            {
                // The same index now holds the column that followed the deleted one. Example:
                // deleting column 1 of 0 to 3 selects the former column 2.
                zentevikDataGridView1Channel1.Rows[0].Cells[curColIndex].Selected = true;
            }
        }

        /// <summary>
        /// Same steps as the channel-one delete, applied to the channel-two grid, button and djb.
        /// </summary>
        private void OnDeleteRowClickedChannelTwo(object sender, EventArgs e)
        {
            zentevikDataGridView2Channel2.EndEdit();

            int curColIndex = 0;
            foreach (DataGridViewCell selectedCell in zentevikDataGridView2Channel2.SelectedCells)
            {
                if (selectedCell.ColumnIndex > 0)
                {
                    curColIndex = selectedCell.ColumnIndex;
                    ((DataTable)zentevikDataGridView2Channel2.DataSource).Columns.RemoveAt(selectedCell.ColumnIndex);
                }
            }

            // don't allow over than maximum number
            btnAddSceneChannel2.Enabled = zentevikDataGridView2Channel2.Rows.Count < MaxNumberOfScenes;

            InitValuesFromGridChannelTwo();

            OnDeleteNewSceneButtonClickedChannelTwo();
            // set last counter cell should change to be current cell
            if (curColIndex == zentevikDataGridView2Channel2.Columns.Count)
            {
                zentevikDataGridView2Channel2.Rows[0].Cells[curColIndex - 1].Selected = true;
            }
            else
            {
                zentevikDataGridView2Channel2.Rows[0].Cells[curColIndex].Selected = true;
            }
        }

        /// <summary>
        /// Enables channel one's delete button only when a cell is selected and the first selected
        /// cell is outside column 0, matching the delete handler's rule that column 0 stays.
        /// </summary>
        private void ZentevikDataGridView1Channel1OnRowChanged(object sender, EventArgs e)
        {
            btnDeleteSceneChannel1.Enabled = ((zentevikDataGridView1Channel1.SelectedCells.Count <= 0) || (zentevikDataGridView1Channel1.SelectedCells[0].ColumnIndex <= 0)) ? false : true;
        }

        private void ZentevikDataGridView2Channel2OnRowChanged(object sender, EventArgs e)
        {
            btnDeleteSceneChannel2.Enabled = ((zentevikDataGridView2Channel2.SelectedCells.Count <= 0) || (zentevikDataGridView2Channel2.SelectedCells[0].ColumnIndex <= 0)) ? false : true;
        }

        /// <summary>
        /// Checks a channel-one cell edit: row 0 must parse as a DateTime in the current culture,
        /// and other rows as an int. On failure, the editor text is reset to the cell's stored
        /// value. e.Cancel is not set, so the edit is not blocked.
        /// </summary>
        private void ZentevikDataGridView1Channel1OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int curColIndex = e.ColumnIndex;
            if (curColIndex > 0)
            {
                // Column 0 is skipped entirely, and only the scene columns are checked.
                if (e.RowIndex == 0)
                {
                    DateTime dtTime;
                    if (DateTime.TryParse(Convert.ToString(e.FormattedValue), out dtTime) == false)
                    {
                        zentevikDataGridView1Channel1.EditingControl.Text = zentevikDataGridView1Channel1[e.ColumnIndex, e.RowIndex].Value.ToString();
                        return;
                    }
                }
                else
                {
                    int tempIntValue;
                    if (int.TryParse(Convert.ToString(e.FormattedValue), out tempIntValue) == false)
                    {
                        zentevikDataGridView1Channel1.EditingControl.Text = zentevikDataGridView1Channel1[e.ColumnIndex, e.RowIndex].Value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as channel one, applied to the channel-two grid.
        /// </summary>
        private void ZentevikDataGridView2Channel2OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int curColIndex = e.ColumnIndex;
            if (curColIndex > 0)
            {
                if (e.RowIndex == 0)
                {
                    DateTime dtTime;
                    if (DateTime.TryParse(Convert.ToString(e.FormattedValue), out dtTime) == false)
                    {
                        zentevikDataGridView2Channel2.EditingControl.Text = zentevikDataGridView2Channel2[e.ColumnIndex, e.RowIndex].Value.ToString();
                        return;
                    }
                }
                else
                {
                    int tempIntValue;
                    if (int.TryParse(Convert.ToString(e.FormattedValue), out tempIntValue) == false)
                    {
                        zentevikDataGridView2Channel2.EditingControl.Text = zentevikDataGridView2Channel2[e.ColumnIndex, e.RowIndex].Value.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Asks listeners (diy) to add a scene, then selects the first scene column, wherever the
        /// new one was placed.
        /// </summary>
        private void OnAddNewSceneButtonClickedChannelOne(object sender, EventArgs e)
        {
            OnNewSceneRequestedChannelOne();

            // A count of 1 means only column 0 exists, so there is no scene cell to select.
            if (zentevikDataGridView1Channel1.Columns.Count > 1)
            {
                zentevikDataGridView1Channel1.Rows[0].Cells[1].Selected = true;
            }
        }

        private void OnAddNewSceneButtonClickedChannelTwo(object sender, EventArgs e)
        {
            OnNewSceneRequestedChannelTwo();

            if (zentevikDataGridView2Channel2.Columns.Count > 1)
            {
                zentevikDataGridView2Channel2.Rows[0].Cells[1].Selected = true;
            }
        }

        /// <summary>
        /// Shows the preview dialog for the current dual command and merges its outcome back.
        /// Results other than OK and Cancel change nothing after the dialog closes.
        /// </summary>
        private void OnPreviewClicked(object sender, EventArgs e)
        {
            ZentevikDynadimmerDualPreviewForm previewForm = new ZentevikDynadimmerDualPreviewForm(dualCmdFromControl);
            try
            {
                // Any numeric entry other than the translated midnight text turns on next-day
                // light time before the preview opens.
                if (zentevikNumericUpDown1.Text != Translations.MIDNIGHT_LINE)
                {
                    dualCmdFromControl.useNextDayLightTime = true;
                }

                DialogResult res = previewForm.ShowDialog();

                if (res == DialogResult.OK)
                {
                    // An OK result replaces the whole command with the dialog's copy, but only
                    // when that copy has night-light time set. The flag is then cleared on the
                    // adopted object.
                    if (previewForm.dualToCpy.useNightLightTime)
                    {
                        dualCmdFromControl = previewForm.dualToCpy;
                        dualCmdFromControl.useNightLightTime = false;
                    }
                }
                else if (res == DialogResult.Cancel)
                {
                    // On Cancel, only the next-day flag is taken from the dialog, and night-light
                    // time is cleared.
                    dualCmdFromControl.useNextDayLightTime = previewForm.dualToCpy.useNextDayLightTime;
                    dualCmdFromControl.useNightLightTime = false;
                }
            }
            finally { if (previewForm != null) ((IDisposable)previewForm).Dispose(); }
        }

        /// <summary>
        /// Calls djm first and only then raises dje, so listeners see whatever djm changed.
        /// </summary>
        private void OnContentChanged(object sender, EventArgs e)
        {
            djm();
            OnContentValuesChanged();
        }

        /// <summary>
        /// The grid can show the same editing control more than once. Removing the handler before
        /// adding it keeps exactly one subscription, so each keystroke is filtered once.
        /// </summary>
        private void ChannelOneParmsGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(ChannelOneDateEntry_KeyPress);
            e.Control.KeyPress += new KeyPressEventHandler(ChannelOneDateEntry_KeyPress);
        }

        private void ChannelTwoParmsGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(ChannelTwoDateEntry_KeyPress);
            e.Control.KeyPress += new KeyPressEventHandler(ChannelTwoDateEntry_KeyPress);
        }

        /// <summary>
        /// Each raise helper copies its delegate field into a local before the null check, so the
        /// invocation uses the same value that was checked. With no subscribers, the helper returns
        /// without doing anything.
        /// </summary>
        private void ChannelOneValuesChanged()
        {
            EventHandler<EventArgs> handler = djd;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnNewSceneRequestedChannelOne()
        {
            EventHandler handler = diy;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnNewSceneRequestedChannelTwo()
        {
            EventHandler handler = diz;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnNightLightToggleButtonClicked()
        {
            EventHandler handler = diw;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnNightLightToggleButtonClickedChannelTwo()
        {
            EventHandler handler = dix;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnDeleteNewSceneButtonClickedChannelOne()
        {
            EventHandler handler = dja;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnDeleteNewSceneButtonClickedChannelTwo()
        {
            EventHandler handler = djb;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        private void OnPreviewButtonClicked()
        {
            EventHandler handler = djc;
            if (handler == null) return;
            handler(this, new EventArgs());
        }

        private void OnContentValuesChanged()
        {
            EventHandler handler = dje;
            if (handler == null) return;
            handler(this, new EventArgs());
        }

        private void OnEnabledChanged()
        {
            EventHandler handler = djf;
            if (handler == null) return;
            handler(this, new EventArgs());
        }

        private void PreviewButtonOnClick(object sender, EventArgs e)
        {
            OnPreviewButtonClicked();
        }

        /// <summary>
        /// Filters keystrokes in channel one's cell editor. Only digits and backspace (8) pass, and
        /// a slash (47) passes only in row 0 when the text has none yet. Any other key, such as a
        /// colon (58), is swallowed.
        /// </summary>
        private void ChannelOneDateEntry_KeyPress(object sender, KeyPressEventArgs e)
        {
            char charEntered = e.KeyChar;
            // A colon is still swallowed by the next step, but it first triggers form validation
            // of the edit.
            if (charEntered == 58)
            {
                Validate();
            }

            // Example: '5' passes. For 'a', Handled becomes true and the character is dropped.
            e.Handled = !Char.IsDigit(e.KeyChar) && (e.KeyChar != 8);

            // This allows a single slash in the date row. A second one is rejected because the
            // edited text already contains "/".
            if ((this.zentevikDataGridView1Channel1.CurrentCell != null) && (this.zentevikDataGridView1Channel1.CurrentCell.RowIndex == 0) && (e.KeyChar == 47))
            {
                e.Handled = zentevikDataGridView1Channel1.CurrentCell.EditedFormattedValue.ToString().Contains("/");
            }

            // These while loops each run at most once and act as nested ifs. Enter (13) on an
            // empty TextBox editor fills it with a translated text.
            while (e.KeyChar == 13)
            {
                TextBox textBox = sender as TextBox;
                while (!object.Equals(textBox, null))
                {
                    while (string.IsNullOrEmpty(textBox.Text))
                    {
                        textBox.Text = Translations.NUMBERS_ONLY;
                        break;
                    }

                    break;
                }

                break;
            }
        }

        /// <summary>
        /// Same filtering as channel one against the channel-two grid. The only difference is that
        /// an empty editor is filled with a different translated text when Enter is pressed.
        /// </summary>
        private void ChannelTwoDateEntry_KeyPress(object sender, KeyPressEventArgs e)
        {
            char charEntered = e.KeyChar;
            if (charEntered == 58)
            {
                Validate();
            }

            e.Handled = !Char.IsDigit(e.KeyChar) && (e.KeyChar != 8);

            if ((this.zentevikDataGridView2Channel2.CurrentCell != null) && (this.zentevikDataGridView2Channel2.CurrentCell.RowIndex == 0) && (e.KeyChar == 47))
            {
                e.Handled = zentevikDataGridView2Channel2.CurrentCell.EditedFormattedValue.ToString().Contains("/");
            }

            while (e.KeyChar == 13)
            {
                TextBox textBox = sender as TextBox;
                while (!object.Equals(textBox, null))
                {
                    while (string.IsNullOrEmpty(textBox.Text))
                    {
                        textBox.Text = Translations.LANGUAGE_CURRENT018;
                        break;
                    }

                    break;
                }

                break;
            }
        }

        /// <summary>
        /// Detaches this handler when the parent form closes, so the form no longer refers back to
        /// the control.
        /// </summary>
        private void ParentFormOnClosing(object sender, FormClosingEventArgs e)
        {
            RemoveClosingEvent();
        }

        /// <summary>
        /// The while loop runs at most once and acts as a null check on ParentForm.
        /// </summary>
        private void RemoveClosingEvent()
        {
            Form closing = this.ParentForm;
            while (closing != null)
            {
                closing.FormClosing -= new FormClosingEventHandler(ParentFormOnClosing);
                break;
            }
        }

        /// <summary>
        /// Runs when the control's parent changes. It hooks the new parent form's FormClosing (if
        /// there is a form) and selects the first scene cell in each grid.
        /// </summary>
        private void ParentChangedHandler(object sender, EventArgs e)
        {
            Form closing = this.ParentForm;
            while (closing != null)
            {
                while (closing != null)
                {
                    closing.FormClosing += new FormClosingEventHandler(ParentFormOnClosing);
                    break;
                }

                break;
            }

            // Each grid is only touched when it has a scene column beyond column 0.
            if (zentevikDataGridView1Channel1.Columns.Count > 1)
            {
                zentevikDataGridView1Channel1.Rows[0].Cells[1].Selected = true;
            }

            if (zentevikDataGridView2Channel2.Columns.Count > 1)
            {
                zentevikDataGridView2Channel2.Rows[0].Cells[1].Selected = true;
            }
        }

        /// <summary>
        /// Copies the numeric value into MidnightLine as an int; the decimal is truncated.
        /// </summary>
        private void OnNightLightValueChanged(object sender, EventArgs e)
        {
            int value = (int)zentevikNumericUpDown1.Value;
            MidnightLine = value;
            // When night-light time is off, a value change switches to next-day light time with
            // timeOfDay reset to 0.
            if (dualCmdFromControl.useNightLightTime == false)
            {
                dualCmdFromControl.useNextDayLightTime = true;
                dualCmdFromControl.timeOfDay = 0;
            }
        }

        /// <summary>
        /// If the up-down text is cleared, it is refilled from numericUpDownTimeOut using
        /// invariant-culture formatting, so the text does not depend on the user's locale.
        /// </summary>
        private void OnNightLightValiatingChannelTwo(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(zentevikNumericUpDown1.Text))
            {
                zentevikNumericUpDown1.Text = dualCmdFromControl.numericUpDownTimeOut.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void OnChannelOneCheckBoxChanged(object sender, EventArgs e)
        {
            OnEnabledChanged();
        }

        /// <summary>
        /// Applies the two permission fields: _enablingAllowed controls the enable checkbox, and
        /// _configuringAllowed controls every group box in _comboView.
        /// </summary>
        private void UpdateChecboxEnbleStatus()
        {
            chkEnabled.Enabled = this._enablingAllowed;

            foreach (ZentevikGroupBox groupBox in this._comboView)
            {
                groupBox.Enabled = this._configuringAllowed;
            }
        }
    }
}
