using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeviceLayerInterface;
using LordeMex;
using SoftwareUpdateInterface;
using Utility;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    /// <summary>
    /// Lists the devices found on the network with their update support state; the user ticks
    /// the devices to update. A tick is written to the device's Selected.
    /// </summary>
    internal class SelectedDevicesControl : UserControl
    {
        private readonly IDeviceLayer _devLayer;
        private readonly ISoftwareUpdateExecutor _executor;

        private ZentevikGroupBox grpDevices;
        private ZentevikLabel lblAvailableDevices;
        private ZentevikLabel lblSelected;
        private ZentevikDataGridView dgvDevices;

        internal SelectedDevicesControl(IDeviceLayer devLayer, ISoftwareUpdateExecutor executor)
        {
            _devLayer = devLayer;
            _executor = executor;
            InitializeComponent();
            _executor.ViewModel.ViewModelChanged += ViewModelOnViewModelChanged;
            _executor.ViewModel.DeviceSelectionChanged += ViewModelOnDeviceSelectionChanged;
        }

        internal void CheckAvailableDevices()
        {
            lblAvailableDevices.Text = string.Format("{0}: {1}", SoftwareUpdateFormStrings.DevicesFoundText, _devLayer.GetPhysicalDevices().Count);
            lblSelected.Text = SoftwareUpdateFormStrings.CheckAvailableDevicesText;
            dgvDevices.Rows.Clear();

            // Devices from an earlier scan are cleared first so they are not listed twice.
            _executor.ClearDevices();
            foreach (IDevice device in _devLayer.GetPhysicalDevices())
            {
                _executor.AddDevice(device);
            }
        }

        protected override void Dispose(bool disposing)
        {
            _executor.ViewModel.ViewModelChanged -= ViewModelOnViewModelChanged;
            _executor.ViewModel.DeviceSelectionChanged -= ViewModelOnDeviceSelectionChanged;
            base.Dispose(disposing);
        }

        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            // The list is shown once every device has been checked.
            if (_executor.ViewModel.Devices.Any() && _executor.ViewModel.Devices.All(x => x.Initialized))
            {
                Threading.ExecuteAction(DisplayDevices, this);
            }
        }

        private void ViewModelOnDeviceSelectionChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(UpdateSelectedLabel, this);
        }

        private void DisplayDevices()
        {
            dgvDevices.CellValueChanged -= DgvDevicesCellValueChanged;
            dgvDevices.Rows.Clear();
            foreach (IUpdateDevice updateDevice in _executor.ViewModel.Devices)
            {
                string name = updateDevice.CurrentFlashNumber != 0
                    ? string.Format("{0} {1}", updateDevice.Device.DisplayName, SoftwareUpdateFormStrings.StillInUpdateMode)
                    : string.Format("{0} {1}", updateDevice.Device.DisplayName, updateDevice.Device.Version);
                int index = dgvDevices.Rows.Add(updateDevice.Selected, updateDevice.Device.Node.Address.ToString(), name, SoftwareUpdateEnumsToString.GetSupportedStateString(updateDevice.SupportedState, updateDevice.UpdateProcessFailureReason));
                DataGridViewRow row = dgvDevices.Rows[index];
                row.Tag = updateDevice;
                // Devices that cannot be updated cannot be ticked.
                row.Cells[0].ReadOnly = updateDevice.SupportedState == UpdateSupportedState.NotSupported || updateDevice.SupportedState == UpdateSupportedState.Unreachable;
            }

            dgvDevices.CellValueChanged += DgvDevicesCellValueChanged;
            UpdateSelectedLabel();
        }

        private void UpdateSelectedLabel()
        {
            int selectedCount = _executor.ViewModel.Devices.Count(x => x.Selected);
            int forcedCount = _executor.ViewModel.Devices.Count(x => x.Selected && x.SupportedState == UpdateSupportedState.DeviceRequiresForcedProcedure);
            lblSelected.Text = selectedCount == 0 ? SoftwareUpdateFormStrings.NoDeviceSelected : string.Format(SoftwareUpdateFormStrings.DevicesSelectedText, selectedCount, forcedCount);
        }

        private void DgvDevicesCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Commits a tick at once, so CellValueChanged runs on the click.
            dgvDevices.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void DgvDevicesCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 0)
            {
                return;
            }

            DataGridViewRow row = dgvDevices.Rows[e.RowIndex];
            ((IUpdateDevice)row.Tag).Selected = (bool)row.Cells[0].Value;
        }

        private void InitializeComponent()
        {
            grpDevices = new ZentevikGroupBox();
            lblAvailableDevices = new ZentevikLabel();
            lblSelected = new ZentevikLabel();
            dgvDevices = new ZentevikDataGridView();
            grpDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvDevices).BeginInit();
            SuspendLayout();
            //
            // grpDevices
            //
            grpDevices.Controls.Add(dgvDevices);
            grpDevices.Controls.Add(lblSelected);
            grpDevices.Controls.Add(lblAvailableDevices);
            grpDevices.Dock = DockStyle.Fill;
            grpDevices.Font = new Font("Verdana", 8F, FontStyle.Bold);
            grpDevices.Name = "grpDevices";
            grpDevices.TabStop = false;
            grpDevices.Text = "Devices";
            grpDevices.WidgetStatus = BorderStatus.Normal;
            //
            // lblAvailableDevices
            //
            lblAvailableDevices.Dock = DockStyle.Top;
            lblAvailableDevices.Font = new Font("Verdana", 8F);
            lblAvailableDevices.Name = "lblAvailableDevices";
            lblAvailableDevices.Size = new Size(723, 22);
            lblAvailableDevices.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblSelected
            //
            lblSelected.Dock = DockStyle.Bottom;
            lblSelected.Font = new Font("Verdana", 8F);
            lblSelected.Name = "lblSelected";
            lblSelected.Size = new Size(723, 22);
            lblSelected.TextAlign = ContentAlignment.MiddleLeft;
            //
            // dgvDevices
            //
            dgvDevices.AllowUserToAddRows = false;
            dgvDevices.AllowUserToDeleteRows = false;
            dgvDevices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvDevices.Columns.Add(new DataGridViewCheckBoxColumn { FillWeight = 10F });
            dgvDevices.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = SoftwareUpdateFormStrings.UidText, ReadOnly = true });
            dgvDevices.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = SoftwareUpdateFormStrings.DeviceNameText, ReadOnly = true });
            dgvDevices.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true });
            dgvDevices.Dock = DockStyle.Fill;
            dgvDevices.Font = new Font("Verdana", 8F);
            dgvDevices.Name = "dgvDevices";
            dgvDevices.RowHeadersVisible = false;
            dgvDevices.CellContentClick += DgvDevicesCellContentClick;
            //
            // SelectedDevicesControl
            //
            Controls.Add(grpDevices);
            Name = "SelectedDevicesControl";
            Size = new Size(729, 395);
            grpDevices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvDevices).EndInit();
            ResumeLayout(false);
        }
    }
}
