/*
 * Handles user input and teardown for the wired-mode settings control. Text boxes pass through a
 * key filter and an integer validation step. The change handlers then copy the parsed value into a
 * backing field and call InvokeValuesChanged so listeners see the new state. SetRetentionTimes
 * refills the retention combo box from caller-supplied labels. BuildModeBasedLinkingTable lays out
 * one label and combo box per mode and records each combo box by mode number, and Dispose releases
 * every decorator field before handing off to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredModeControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// The dictionary must hold all three retention keys used below, otherwise its indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public void SetRetentionTimes(Dictionary<int, string> retentionTimes)
        {
            // Throws ObjectDisposedException before any work is handed to
            // Utility.Threading.ExecuteAction.
            EnsureNotDisposed();
            Utility.Threading.ExecuteAction(() =>
                              	{
									// Clearing first makes repeated calls replace the list instead
									// of appending to it. The add order fixes the indexes: 0 is
									// infinite, 1 is the 2s entry and 2 is the 10s entry.
									cboRetentionTime.Items.Clear();

									cboRetentionTime.Items.Add(retentionTimes[ActiLumeGroupSettings.SettingValues.RetentionTimeInfinite]);
                                    cboRetentionTime.Items.Add(retentionTimes[ActiLumeGroupSettings.SettingValues.RetentionTime2s]);
                                    cboRetentionTime.Items.Add(retentionTimes[ActiLumeGroupSettings.SettingValues.RetentionTime10s]);
								  }, this);
		}

        /// <summary>
        /// Each decorator field is disposed ahead of base.Dispose, whatever the disposing flag
        /// holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _holdTimeDecorator.Dispose();
            _prolongTimeDecorator.Dispose();
            _smartTimeDecorator.Dispose();
            _lightStatusDecorator.Dispose();
            _backgroundLevelDecorator.Dispose();
            _dwellTimeDecorator.Dispose();
            _calibratedSetpointDecorator.Dispose();
            _group1OccupancyModeDecorator.Dispose();
            _group2OccupancyModeDecorator.Dispose();
            _group3OccupancyModeDecorator.Dispose();
            _group4OccupancyModeDecorator.Dispose();
            _group5OccupancyModeDecorator.Dispose();
            _group1DaylightOverrideDecorator.Dispose();
            _group2DaylightOverrideDecorator.Dispose();
            _group3DaylightOverrideDecorator.Dispose();
            _group4DaylightOverrideDecorator.Dispose();
            _group5DaylightOverrideDecorator.Dispose();
            _group1DaylightSwitchingDecorator.Dispose();
            _group2DaylightSwitchingDecorator.Dispose();
            _group3DaylightSwitchingDecorator.Dispose();
            _group4DaylightSwitchingDecorator.Dispose();
            _group5DaylightSwitchingDecorator.Dispose();
            _group1DaylightRegulationDecorator.Dispose();
            _group2DaylightRegulationDecorator.Dispose();
            _group3DaylightRegulationDecorator.Dispose();
            _group4DaylightRegulationDecorator.Dispose();
            _group5DaylightRegulationDecorator.Dispose();
            _group2DaylightOffsetDecorator.Dispose();
            _group3DaylightOffsetDecorator.Dispose();
            _group4DaylightOffsetDecorator.Dispose();
            _group5DaylightOffsetDecorator.Dispose();
            _group1SwitchOnLevelDecorator.Dispose();
            _group2SwitchOnLevelDecorator.Dispose();
            _group3SwitchOnLevelDecorator.Dispose();
            _group4SwitchOnLevelDecorator.Dispose();
            _group5SwitchOnLevelDecorator.Dispose();
            _modeBasedLinkingDecorator.Dispose();
            _groupBasedLinkingDecorator.Dispose();
            _graceTimerDecorator.Dispose();
            _graceFadingDecorator.Dispose();
            _retentionTimeDecorator.Dispose();
            base.Dispose(disposing);
        }

        void EnsureNotDisposed()
        {
            // IsDisposed is the WinForms Control property, so this guard trips once the control
            // has been disposed.
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        void UpdateTableEnabled()
        {
            // Toggling the table's Enabled flag affects every child control at once, because
            // WinForms treats the children of a disabled parent as disabled.
            tableLayoutPanel.Enabled = _configuringAllowed;
        }

        void OnModeChanged(object sender, EventArgs e)
        {
            // Control states are refreshed before listeners are notified, so anything they read
            // already reflects the new mode.
            UpdateControlStates();
            InvokeValuesChanged();
        }

        /// <summary>
        /// Never sets e.Cancel, so focus can always leave the box. Text that int.TryParse rejects
        /// is overwritten with "0", which leaves text that int.Parse can read. Examples are "1-2",
        /// "-", empty text, or "99999999999", which is beyond int range.
        /// </summary>
        void ValidateIntegerTextBox(object sender, CancelEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb == null) return;
            int val;
            if (!int.TryParse(tb.Text, out val))
            {
                tb.Text = "0";
            }
        }

        void FilterDigitKeyPress(object sender, KeyPressEventArgs e)
        {
            // Validate on the container forces validation of the active control, so pressing Enter
            // cleans the text at once without moving focus.
            if (e.KeyChar == (char)Keys.Enter)
            {
                Validate();
            }
            // Enter is not a digit, so it is also swallowed after triggering validation. Minus is
            // accepted at any position, so "5-" can be typed and only becomes "0" on validation.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != '-' && e.KeyChar != '\b';
        }

        void OnProlongTimeInfiniteChanged(object sender, EventArgs e)
        {
            // Only the text box is disabled while infinite is checked; _prolongTime keeps its last
            // parsed value.
            tbProlongTime.Enabled = !chkProlongTimeInfinite.Checked;
            InvokeValuesChanged();
        }

        void HoldTimeChanged(object sender, EventArgs e)
        {
            // Like the other handlers of this shape, it uses int.Parse, which throws
            // FormatException on non-integer text and OverflowException beyond int range. It
            // relies on the text having been kept numeric.
            _holdTime = int.Parse(tbHoldTime.Text); InvokeValuesChanged();
        }

        void ProlongTimeChanged(object sender, EventArgs e)
        {
            _prolongTime = int.Parse(tbProlongTime.Text); InvokeValuesChanged();
        }

        void SmartTimeChanged(object sender, EventArgs e)
        {
            _smartTime = int.Parse(tbSmartTime.Text); InvokeValuesChanged();
        }

        void BackgroundLevelChanged(object sender, EventArgs e)
        {
            _backgroundLevel = int.Parse(tbBackgroundLevel.Text); InvokeValuesChanged();
        }

        void DwellTimeChanged(object sender, EventArgs e)
        {
            _dwellTime = int.Parse(tbDwellTime.Text); InvokeValuesChanged();
        }

        void CalibratedSetpointChanged(object sender, EventArgs e)
        {
            _calibratedSetpoint = int.Parse(tbCalibratedSetpoint.Text); InvokeValuesChanged();
        }

        void DaylightRegulationCutoffChanged(object sender, EventArgs e)
        {
            // byte.TryParse accepts only 0 to 255, so a negative or larger value that passed the
            // integer check leaves the previous cutoff in place.
            byte cutoff;
            if (byte.TryParse(tbDaylightRegulationCutoff.Text, out cutoff)) { _daylightRegulationCutoff = cutoff; InvokeValuesChanged(); }
        }

        void Group1SwitchOnLevelChanged(object sender, EventArgs e)
        {
            _group1SwitchOnLevel = int.Parse(tbGroup1SwitchOnLevel.Text); InvokeValuesChanged();
        }

        void Group2SwitchOnLevelChanged(object sender, EventArgs e)
        {
            _group2SwitchOnLevel = int.Parse(tbGroup2SwitchOnLevel.Text); InvokeValuesChanged();
        }

        void Group3SwitchOnLevelChanged(object sender, EventArgs e)
        {
            _group3SwitchOnLevel = int.Parse(tbGroup3SwitchOnLevel.Text); InvokeValuesChanged();
        }

        void Group4SwitchOnLevelChanged(object sender, EventArgs e)
        {
            _group4SwitchOnLevel = int.Parse(tbGroup4SwitchOnLevel.Text); InvokeValuesChanged();
        }

        void Group5SwitchOnLevelChanged(object sender, EventArgs e)
        {
            _group5SwitchOnLevel = int.Parse(tbGroup5SwitchOnLevel.Text); InvokeValuesChanged();
        }

        void OnGenericValueChanged(object sender, EventArgs e)
        {
            // Only raises the change notification; unlike the parsing handlers, it stores no
            // backing field.
            InvokeValuesChanged();
        }

        void OnModeLinkingSelectionChanged(object sender, EventArgs e)
        {
            InvokeValuesChanged();
        }

        void BuildModeBasedLinkingTable()
        {
            // Layout starts at column 1, so column 0 is never filled here. Each mode takes a label
            // in currentColumn and its combo box in currentColumn + 1.
            int currentColumn = 1;
            int currentRow = 0;
            for(var j = 0; j < _actiLumeWiredModesList.Count; ++j)
            {
                // Int32.Parse throws FormatException if an entry in the list is not numeric.
                int mode = Int32.Parse(_actiLumeWiredModesList[j]);
                // Modes inside the inclusive range from ValueLookup.Get(22) to
                // ValueLookup.Get(196) get no row and no dictionary entry.
                if (mode >= ValueLookup.Get(22) && mode <= ValueLookup.Get(196))
                {
                    continue;
                }

                // Add label area
	            var label = new ZentevikLabel();
                label.Text = @"" + mode;
                label.Dock = System.Windows.Forms.DockStyle.Fill;

	            // Instantiate combobox
                var combobox = new ComboBox();
                combobox.Dock = System.Windows.Forms.DockStyle.Fill;
                combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                combobox.SelectedIndexChanged += OnModeLinkingSelectionChanged;

                // Start the next column pair
				if (j % ValueLookup.Get(11) == 0 && j != 0) 
                {
                    currentColumn += ValueLookup.Get(10);
                    currentRow = 0;
                }

                tableModeBasedLinking.Controls.Add(label, currentColumn, currentRow);

                // Put combobox in cell
                tableModeBasedLinking.Controls.Add(combobox, currentColumn + 1, currentRow);

                // Add combobox to dictionary
                _modeBasedLinkingComboBoxes.Add(mode, combobox);
                // The row advances only for placed modes, so skipped entries leave no gaps within
                // a column.
                ++currentRow;
            }
        }
    }
}
