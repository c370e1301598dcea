/*
 * Shows the software update device list. CheckAvailableDevices loads every physical device from
 * the device layer into the update handler. While the handler's view model still has devices that
 * are not initialized, the control shows a progress label in place of the grid. Once every device
 * reports Initialized, the grid is rebuilt with one row per device, ticked only where an update is
 * possible, and sorted by status. Selection flows both ways: checkbox edits in the grid set
 * Selected on the model device with the same UID, and the model's DeviceSelectionChanged event
 * refreshes the header select-all box and the count labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevLayer;
using FeaturesHandler.SoftwareUpdate;
using LordeMex;
using Utility;

namespace MultiOne.Forms.SoftwareUpdate
{
    internal partial class SelectedDevicesControl : UserControl
    {
        private readonly IDeviceLayer _devLayer;
        /// <summary>
        /// The select-all box is not part of the designer layout. InitDataGridViewHeaderCheckBox
        /// places it over the header of the checkbox column and adds it to the grid's own controls.
        /// </summary>
        private readonly ZentevikCheckBox _selectAllCheckBox = new ZentevikCheckBox();
        private readonly ISoftwareUpdateHandler _handler;
        /// <summary>
        /// Backing value for InitializedDevicesCount. Only ModelOnViewModelChanged assigns it, and
        /// only while some devices are still uninitialized, so at that moment it is less than the
        /// device count.
        /// </summary>
        private int _initializedDevicesCount;

        internal SelectedDevicesControl(IDeviceLayer devLayer, ISoftwareUpdateHandler updateHandler)
        {
            _devLayer = devLayer;
            _handler = updateHandler;

            InitializeComponent();

            // Both subscriptions are removed again in Dispose. Without that, the view model would
            // keep this control alive and keep calling into it.
            _handler.ViewModel.ViewModelChanged += ModelOnViewModelChanged;
            _handler.ViewModel.DeviceSelectionChanged += ModelOnDeviceSelectionChanged;

            InitDataGridViewHeaderCheckBox();

            DisplayCheckDevicesText();
        }

        private int InitializedDevicesCount
        {
            get
            {
                CheckDisposedStatus();

                return _initializedDevicesCount;
            }

            set
            {
                CheckDisposedStatus();

                if (_initializedDevicesCount != value)
                {
                    _initializedDevicesCount = value;

                    // Redraws the progress text only when the count actually changes, so repeated
                    // model notifications with the same count do no UI work.
                    Threading.ExecuteAction(DisplayCheckDevicesText, this);
                }
            }
        }

        /// <summary>
        /// Takes the device list from the device layer twice: once for the "found" count and once
        /// to fill the handler. Clearing the handler first keeps a second call from adding
        /// duplicate devices. Their UIDs must be unique for DgvSelectedDevicesCellValueChanged to
        /// work.
        /// </summary>
        internal void CheckAvailableDevices()
        {
            CheckDisposedStatus();

            lblAvailableDevices.Text = string.Format(SoftwareUpdateStrings.DevicesFoundText, _devLayer.GetPhysicalDevices().Count);

            lblSelected.Visible = false;
            lblForced.Visible = false;

            DisplayCheckDevicesText();

            _handler.ClearDevices();
            foreach (IDevice device in _devLayer.GetPhysicalDevices())
            {
                _handler.AddDevice(device);
            }

            // Runs again after the handler is refilled, so the progress text reflects the new
            // device list rather than the old one.
            DisplayCheckDevicesText();
        }

        protected override void Dispose(bool disposing)
        {
            _handler.ViewModel.ViewModelChanged -= ModelOnViewModelChanged; ;
            _handler.ViewModel.DeviceSelectionChanged -= ModelOnDeviceSelectionChanged;

            _selectAllCheckBox.CheckChangedEvent -= SelectAllCheckBoxOnCheckChangedEvent;

            base.Dispose(disposing);
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Replaces the grid with the progress label. It runs from the constructor, from
        /// CheckAvailableDevices and whenever InitializedDevicesCount changes.
        /// </summary>
        private void DisplayCheckDevicesText()
        {
            pnlOverview.Visible = false;
            lblChecking.Visible = true;

            string uid = string.Empty;
            if (_handler.ViewModel.Devices.Any())
            {
                // The initialized count doubles as an index into the device list, so it must stay
                // below the number of devices. For example, with 3 devices and 1 initialized, the
                // label shows the UID of the device at index 1 and a count of 1.
                uid = _handler.ViewModel.Devices.ElementAt(InitializedDevicesCount).Device.Node.Address.ToString();
            }

            lblChecking.Text = string.Format(SoftwareUpdateStrings.CheckAvailableDevicesText, uid, InitializedDevicesCount, _devLayer.GetPhysicalDevices().Count);
        }

        private void DisplayAllDevices()
        {
            lblChecking.Visible = false;
            pnlOverview.Visible = true;

            dgvSelectedDevices.Rows.Clear();
            foreach (IUpdateDevice updateDevice in _handler.ViewModel.Devices)
            {
                string deviceString;
                // A nonzero CurrentFlashNumber puts the update-mode text after the name in place
                // of the version.
                if (updateDevice.CurrentFlashNumber != 0)
                {
                    deviceString = string.Format("{0} {1}", updateDevice.Device.DisplayName, SoftwareUpdateStrings.StillInUpdateMode);
                }
                else
                {
                    deviceString = string.Format("{0} {1}", updateDevice.Device.DisplayName, updateDevice.Device.Version);
                }
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgvSelectedDevices);
                row.SetValues(updateDevice.Selected, updateDevice.Device.Node.Address.ToString(), deviceString, SoftwareUpdateEnumsToString.GetSupportedStateString(updateDevice.SupportedState, updateDevice.UpdateProcessFailureReason));
                // Devices with an invalid EPT file or unsupported by purpose cannot be ticked by
                // the user. The select-all handler also skips them because their cells are
                // read-only.
                row.Cells[0].ReadOnly = updateDevice.SupportedState == UpdateSupportedState.InvalidEptFile || updateDevice.SupportedState == UpdateSupportedState.UnsupportedByPurpose;
                // This overrides the Selected value written by SetValues: only UpdatePossible
                // devices start ticked. The model's Selected is set to the same value.
                updateDevice.Selected = updateDevice.SupportedState == UpdateSupportedState.UpdatePossible;
                row.Cells[0].Value = updateDevice.Selected;
                row.Cells[3].Style.ForeColor = GetSupportedStateColor(updateDevice.SupportedState);

                dgvSelectedDevices.Rows.Add(row);
            }
            // Sorting happens after all rows are added, so the comparer sees the final status
            // strings in column 3.
            dgvSelectedDevices.Sort(new SupportedStateComaprer(SortOrder.Ascending));

            // Re-adding the grid also removes anything else that was put into the panel.
            pnlOverview.Controls.Clear();
            pnlOverview.Controls.Add(dgvSelectedDevices);

            // Both refreshes run last because they read the Selected values that the loop just
            // assigned.
            UpdateSelectAllCheckBox();
            UpdateSelectedLabel();
        }

        private void UpdateSelectedLabel()
        {
            // The count covers only devices that are both selected and losing configuration. For
            // example, with 5 selected of which 2 lose configuration, the selected text gets a
            // trailing comma and the orange label reports 2. With none, the orange label is
            // emptied but stays visible.
            int forcedCount = _handler.ViewModel.Devices.Count(x => x.SupportedState.Equals(UpdateSupportedState.LosesConfiguration) && x.Selected);

            if (forcedCount > 0)
            {
                lblSelected.Text = string.Format("{0},", string.Format(SoftwareUpdateStrings.DevicesSelectedText, _handler.ViewModel.Devices.Count(x => x.Selected)));
                lblForced.Text = string.Format("{0}", string.Format(SoftwareUpdateStrings.DevicesSelectedForcedText, forcedCount));
            }
            else
            {
                lblSelected.Text = string.Format(SoftwareUpdateStrings.DevicesSelectedText, _handler.ViewModel.Devices.Count(x => x.Selected));
                lblForced.Text = string.Empty;
            }

            lblSelected.Visible = true;
            lblForced.Visible = true;
        }

        private void UpdateSelectAllCheckBox()
        {
            // Unsubscribing while Checked is set means updating the header from the model does not
            // loop back into SelectAllCheckBoxOnCheckChangedEvent, which would rewrite every row.
            _selectAllCheckBox.CheckChangedEvent -= SelectAllCheckBoxOnCheckChangedEvent;

            List<IUpdateDevice> onlyUpdateableDevices = _handler.ViewModel.Devices.Where(x => x.SupportedState != UpdateSupportedState.UnsupportedByPurpose).ToList();

            // The Any check is needed because All returns true for an empty list. Without it, the
            // box would appear ticked when no updateable devices exist.
            _selectAllCheckBox.Checked = onlyUpdateableDevices.All(x => x.Selected) && onlyUpdateableDevices.Any();

            _selectAllCheckBox.CheckChangedEvent += SelectAllCheckBoxOnCheckChangedEvent;
        }

        private Color GetSupportedStateColor(UpdateSupportedState state)
        {
            switch (state)
            {
                case UpdateSupportedState.InvalidEptFile:
                    return ColorScheme.ZentevikLabelColors.ForeColorBlue;

                case UpdateSupportedState.UnsupportedByPurpose:
                    return ColorScheme.ZentevikLabelColors.ForeColorRed;

                case UpdateSupportedState.LosesConfiguration:
                    return ColorScheme.ZentevikLabelColors.ForeColorOrange;

                default:
                    return ColorScheme.ZentevikDataGridViewColors.TextColor;
            }
        }

        private void InitDataGridViewHeaderCheckBox()
        {
            // X and Y are both overwritten with 2, so the box always sits at 2,2 inside the grid.
            // That falls within the 20-pixel frozen checkbox column header.
            Rectangle headerRectangle = dgvSelectedDevices.GetCellDisplayRectangle(0, -1, true);
            headerRectangle.Y = 2;
            headerRectangle.X = 2;
            _selectAllCheckBox.Style = ZentevikCheckBox.DisplayStyle.CheckBoxWithoutIcon;
            _selectAllCheckBox.Name = "selectAllCheckBox";
            _selectAllCheckBox.Size = new Size(18, 18);
            _selectAllCheckBox.Location = headerRectangle.Location;
            _selectAllCheckBox.CheckChangedEvent += SelectAllCheckBoxOnCheckChangedEvent;
            dgvSelectedDevices.Controls.Add(_selectAllCheckBox);
        }

        /// <summary>
        /// Does nothing while the model has no devices. Otherwise it shows the full grid once every
        /// device is initialized, or updates the progress count until then.
        /// </summary>
        private void ModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            if (_handler.ViewModel.Devices.Any())
            {
                if (_handler.ViewModel.Devices.All(x => x.Initialized))
                {
                    Threading.ExecuteAction(DisplayAllDevices, this);
                }
                else
                {
                    InitializedDevicesCount = _handler.ViewModel.Devices.Count(x => x.Initialized);
                }
            }
        }

        private void ModelOnDeviceSelectionChanged(object sender, EventArgs eventArgs)
        {
            // These run one after the other, so the label always reads the same selection state
            // that the header box was set from.
            Threading.ExecuteAction(UpdateSelectAllCheckBox, this);

            Threading.ExecuteAction(UpdateSelectedLabel, this);
        }

        private void SelectAllCheckBoxOnCheckChangedEvent(object sender, EventArgs eventArgs)
        {
            // Without this the code below will trigger the model to change its values and notify us about it,
            // which will cause another round of checks causing delays.
            _handler.ViewModel.DeviceSelectionChanged -= ModelOnDeviceSelectionChanged;

            // Each write to an editable cell raises CellValueChanged, which copies the new value
            // into the matching model device. Read-only rows keep their current value.
            foreach (DataGridViewRow row in dgvSelectedDevices.Rows)
            {
                if (!row.Cells[0].ReadOnly)
                {
                    row.Cells[0].Value = _selectAllCheckBox.Checked;
                }
            }
            // The label is refreshed once here because the model's selection notifications are
            // switched off for the duration of the loop.
            UpdateSelectedLabel();

            _handler.ViewModel.DeviceSelectionChanged += ModelOnDeviceSelectionChanged;
        }

        private void DgvSelectedDevicesCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A checkbox cell normally holds its new value until the cell loses focus. Committing
            // here raises CellValueChanged immediately, so the model and the header box follow
            // each click.
            dgvSelectedDevices.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dgvSelectedDevices.EndEdit();

            UpdateSelectAllCheckBox();
        }

        private void DgvSelectedDevicesCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header row. The handler always reads column 0 as a bool and column 1
            // as the UID, whichever column changed. Single throws unless exactly one model device
            // has that UID.
            if (e.RowIndex == -1)
            {
                return;
            }

            // Get the current row
            int rowIndex = e.RowIndex;

            // Get the value of the changed cell
            bool value = (bool)dgvSelectedDevices.Rows[rowIndex].Cells[0].Value;

            // Get the uid of the device in the current row
            string uid = (string)dgvSelectedDevices.Rows[rowIndex].Cells[1].Value;

            // Update the model, find the device with the correct uid, and set its selected state
            _handler.ViewModel.Devices.Single(x => x.Device.Node.Address.ToString().Equals(uid)).Selected = value;
        }

        /// <summary>
        /// Sorts grid rows by the displayed status text, not by the enum value. It therefore
        /// depends on GetSupportedStateString returning exactly these resource strings.
        /// </summary>
        private class SupportedStateComaprer : IComparer
        {
            private readonly int _sortOrderModifier;

            internal SupportedStateComaprer(SortOrder order)
            {
                // Ascending keeps the comparison result as it is; any other order negates it.
                _sortOrderModifier = order == SortOrder.Ascending ? 1 : -1;
            }

            public int Compare(object x, object y)
            {
                DataGridViewRow rowX = x as DataGridViewRow;
                DataGridViewRow rowY = y as DataGridViewRow;

                if (rowX == null || rowY == null)
                {
                    throw new ArgumentException();
                }

                string supportedStateX = rowX.Cells[3].Value as string;
                string supportedStateY = rowY.Cells[3].Value as string;

                int compareResult = 0;

                // The ranking is "not reachable", then "loses configuration", then "yes", then
                // every other status. Any two other strings count as equal. For example, x = "yes"
                // and y = "not reachable" give 1, so the unreachable row sorts first.
                if (supportedStateX == supportedStateY)
                {
                    compareResult = 0;
                }
                else if (supportedStateX == Forms.SoftwareUpdate.SoftwareUpdateStrings.NotReachable)
                {
                    compareResult = -1;
                }
                else if (supportedStateY == Forms.SoftwareUpdate.SoftwareUpdateStrings.NotReachable)
                {
                    compareResult = 1;
                }
                else if (supportedStateX == Forms.SoftwareUpdate.SoftwareUpdateStrings.LosesConfiguration)
                {
                    compareResult = -1;
                }
                else if (supportedStateY == Forms.SoftwareUpdate.SoftwareUpdateStrings.LosesConfiguration)
                {
                    compareResult = 1;
                }
                else if (supportedStateX == Forms.SoftwareUpdate.SoftwareUpdateStrings.Yes)
                {
                    compareResult = -1;
                }
                else if (supportedStateY == Forms.SoftwareUpdate.SoftwareUpdateStrings.Yes)
                {
                    compareResult = 1;
                }

                // Only the status ranking is flipped for a descending order. The UID tie-break
                // below always sorts ascending.
                compareResult *= _sortOrderModifier;

                // Rows with the same rank are ordered by UID, using culture-aware comparison in
                // the current culture.
                if (compareResult == 0)
                {
                    string uidX = rowX.Cells[1].Value as string;
                    string uidY = rowY.Cells[1].Value as string;
                    compareResult = string.Compare(uidX, uidY, false, CultureInfo.CurrentCulture);
                }

                return compareResult;
            }
        }
    }
}
