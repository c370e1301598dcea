/*
 * Feeds option lists into the control's decorators, releases them on disposal, relays every edit
 * to InvokeValuesChanged and lays out the mode-linking grid. Each public setter first rejects a
 * disposed control, then does its work through Threading.ExecuteAction with this control as the
 * target. The background-level and retention-time setters also call CheckForChanges after
 * assigning their items. Most change handlers only raise the values-changed notification. The
 * group-1 daylight-regulation handler also recomputes which group 2–5 daylight controls are
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        public void SetBackgroundLevels( Dictionary<int, string> backgroundLevels )
        {
            // The check runs on the caller before any action is handed to Threading.ExecuteAction,
            // so a disposed control fails at once rather than inside queued work.
            ThrowIfDisposed();
            Threading.ExecuteAction(
                () =>
                {
                    // The items are assigned before CheckForChanges in the same action, so the
                    // change check sees the new list.
                    _backgroundLevelDecorator.activeTypeItems = backgroundLevels;
                    CheckForChanges();
                },
                this );
        }

        public void SetOccupancyModes( Dictionary<int, string> occupancyModes )
        {
            ThrowIfDisposed();
            // All five groups get the same dictionary instance, each through its own ExecuteAction
            // call; unlike the background-level setter, no CheckForChanges call follows here.
            Threading.ExecuteAction( () => _group1OccupancyModeDecorator.activeTypeItems = occupancyModes, this );
            Threading.ExecuteAction( () => _group2OccupancyModeDecorator.activeTypeItems = occupancyModes, this );
            Threading.ExecuteAction( () => _group3OccupancyModeDecorator.activeTypeItems = occupancyModes, this );
            Threading.ExecuteAction( () => _group4OccupancyModeDecorator.activeTypeItems = occupancyModes, this );
            Threading.ExecuteAction( () => _group5OccupancyModeDecorator.activeTypeItems = occupancyModes, this );
        }

        public void SetDaylightRegulationOffsets( Dictionary<int, string> daylightRegulationOffsets )
        {
            ThrowIfDisposed();
            // Only groups 2 to 5 have a daylight offset decorator; group 1's regulation checkbox
            // governs whether these offsets can be edited (see UpdateDaylightOffsetEnabled).
            Threading.ExecuteAction( () => _group2DaylightOffsetDecorator.activeTypeItems = daylightRegulationOffsets, this );
            Threading.ExecuteAction( () => _group3DaylightOffsetDecorator.activeTypeItems = daylightRegulationOffsets, this );
            Threading.ExecuteAction( () => _group4DaylightOffsetDecorator.activeTypeItems = daylightRegulationOffsets, this );
            Threading.ExecuteAction( () => _group5DaylightOffsetDecorator.activeTypeItems = daylightRegulationOffsets, this );
        }

        public void SetRetentionTimes( Dictionary<int, string> retentionTimes )
        {
            ThrowIfDisposed();
            Threading.ExecuteAction(
                () =>
                {
                    // The times are stored first, and then SetRetentionTimeItems runs in a nested
                    // ExecuteAction that targets the decorator's InputSource rather than this
                    // control.
                    _retentionTimeDecorator.retentionTimes = retentionTimes;
                    Threading.ExecuteAction( () => _retentionTimeDecorator.SetRetentionTimeItems(),
                                          _retentionTimeDecorator.InputSource );
                    // CheckForChanges comes after the nested action is handed to ExecuteAction,
                    // inside the same outer action.
                    CheckForChanges();
                },
                this );
        }


        /// <summary>
        /// Every decorator is disposed whatever the value of disposing, and only then is the base
        /// control disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            _holdTimerDecorator.Dispose();
            _prolongTimerDecorator.Dispose();
            _smartTimerDecorator.Dispose();
            _graceTimerDecorator.Dispose();
            _lightStatusDecorator.Dispose();
            _backgroundLevelDecorator.Dispose();
            _graceFadingDecorator.Dispose();
            _retentionTimeDecorator.Dispose();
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
            _group1ActivateRegulationDecorator.Dispose();
            _group2ActivateRegulationDecorator.Dispose();
            _group3ActivateRegulationDecorator.Dispose();
            _group4ActivateRegulationDecorator.Dispose();
            _group5ActivateRegulationDecorator.Dispose();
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
            _modeBasedLinkingDecorator.Dispose();
            _groupBasedLinkingDecorator.Dispose();
            base.Dispose( disposing );
        }

        private void SetConfigurableState()
        {
            // In Windows Forms, disabling a container disables all of its child controls, so this
            // one flag locks or unlocks every input in the table.
            tableLayoutPanel.Enabled = _configuringAllowed;
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                // The message carries the runtime type name, so a derived class reports its own
                // name.
                throw new ObjectDisposedException( GetType().Name );
            }
        }

        /// <summary>
        /// Each handler from here on, apart from the group-1 daylight-regulation one, only forwards
        /// to InvokeValuesChanged so that every editor raises one shared notification.
        /// </summary>
        private void OnHoldTimerChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnProlongTimerChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnSmartTimerChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGraceTimerChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnLightStatusChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnBackgroundLevelChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGraceFadingChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnRetentionTimeChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGroupOccupancyModeChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGroupDaylightOverrideChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGroupActivateRegulationChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGroup1DaylightRegulationChanged( object sender, EventArgs e )
        {
            // Enablement is updated before the notification, so listeners already see the group
            // 2–5 controls in their new state.
            UpdateDaylightOffsetEnabled();
            InvokeValuesChanged();
        }

        private void OnGroupDaylightSwitchingChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGroupDaylightRegulationChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnModeLinkingSelectionChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        private void OnGroupDaylightOffsetChanged( object sender, EventArgs e )
        {
            InvokeValuesChanged();
        }

        /// <summary>
        /// Builds 63 label and combo pairs, with 11 rows per column pair and the label one column
        /// left of its box, starting at column 1. Counters 0–10 fill columns 1 and 2. Counter 11
        /// moves to columns 3 and 4 at row 0, and so on until counter 55, which starts columns 11
        /// and 12. That last pair holds only the 8 entries for counters 55–62, in rows 0–7.
        /// </summary>
        private void BuildModeBasedLinkingTable()
        {
            int column = 1;
            int row = 0;

            for (int counter = 0; counter < 63; counter++)
            {
                // Outputs are numbered from 1 to 63; the number is both the label text and the key
                // under which the box is stored.
                int output = counter + 1;

                // Concatenating with string.Empty turns the int output number into the label text.
                var lbl = new ZentevikLabel
                {
                    Text = string.Empty + output,
                    Dock = DockStyle.Fill
                };

                var box = new ComboBox
                {
                    Dock = DockStyle.Fill,
                    DropDownStyle = ComboBoxStyle.DropDownList
                };
                // Any selection change in any of the 63 boxes raises the shared values-changed
                // notification.
                box.SelectedIndexChanged += OnModeLinkingSelectionChanged;

                // This is true at counters 11, 22, 33, 44 and 55, so each new column pair starts
                // at row 0; the check for counter 0 keeps the first entry in column 1.
                if (counter % 11 == 0 && counter != 0)
                {
                    column += 2;
                    row = 0;
                }

                tableModeBasedLinking.Controls.Add( lbl, column, row );
                tableModeBasedLinking.Controls.Add( box, column + 1, row );
                // The boxes are kept by output number so that code elsewhere can reach a box by
                // its output without searching the table.
                _linkingBoxes.Add( output, box );
                row++;
            }
        }

        /// <summary>
        /// Works in two steps: first every group 2–5 regulation checkbox and offset box follows
        /// group 1's checkbox. If group 1 is on, each offset box is then narrowed to its own
        /// group's checkbox.
        /// </summary>
        private void UpdateDaylightOffsetEnabled()
        {
            bool value = chkGroup1DaylightRegulation.Checked;

            cboGroup2DaylightOffset.Enabled = value;
            cboGroup3DaylightOffset.Enabled = value;
            cboGroup4DaylightOffset.Enabled = value;
            cboGroup5DaylightOffset.Enabled = value;
            chkGroup2DaylightRegulation.Enabled = value;
            chkGroup3DaylightRegulation.Enabled = value;
            chkGroup4DaylightRegulation.Enabled = value;
            chkGroup5DaylightRegulation.Enabled = value;

            // For example, with group 1 checked and group 3 unchecked, chkGroup3DaylightRegulation
            // stays enabled and cboGroup3DaylightOffset ends disabled. With group 1 unchecked, all
            // eight controls stay disabled whatever their own state.
            if (value)
            {
                cboGroup2DaylightOffset.Enabled = chkGroup2DaylightRegulation.Checked;
                cboGroup3DaylightOffset.Enabled = chkGroup3DaylightRegulation.Checked;
                cboGroup4DaylightOffset.Enabled = chkGroup4DaylightRegulation.Checked;
                cboGroup5DaylightOffset.Enabled = chkGroup5DaylightRegulation.Checked;
            }
        }
    }
}
