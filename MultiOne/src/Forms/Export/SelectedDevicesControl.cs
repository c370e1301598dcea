using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeviceLayerInterface;
using FeaturesHandler.Export;
using LordeMex;
using Utility;

namespace MultiOne.Forms.Export
{
    /// <summary>
    /// First export stage: lists the devices found on the network and whether each can be
    /// exported; the user ticks the devices to export. A tick is written to the device's Selected.
    /// </summary>
    internal class SelectedDevicesControl : UserControl
    {
        private readonly IDeviceLayer _devLayer;
        private readonly IExportHandler _exportHandler;
        private readonly IExportViewModel _viewModel;

        private ZentevikGroupBox grpDevices;
        private ZentevikLabel lblAvailableDevices;
        private ZentevikLabel lblSelected;
        private ZentevikDataGridView dgvDevices;

        /// <summary>
        /// The only caller passes false for the last argument; what true would change is not
        /// known, so it changes nothing here.
        /// </summary>
        internal SelectedDevicesControl(IDeviceLayer devLayer, IExportHandler exportHandler, IExportViewModel viewModel, bool unknownFlag)
        {
            _devLayer = devLayer;
            _exportHandler = exportHandler;
            _viewModel = viewModel;
            InitializeComponent();
            _viewModel.ViewModelChanged += ViewModelOnViewModelChanged;
            _viewModel.DeviceSelectionChanged += ViewModelOnDeviceSelectionChanged;
        }

        internal void CheckAvailableDevices()
        {
            lblAvailableDevices.Text = string.Format("{0}: {1}", ExportStrings.DevicesFoundText, _devLayer.GetPhysicalDevices().Count);
            lblSelected.Text = ExportStrings.CheckAvailableDevicesText;
            dgvDevices.Rows.Clear();

            // Devices from an earlier scan are cleared first so they are not listed twice. The
            // handler decides each device's support state and pre-selection.
            _exportHandler.ClearDevices();
            foreach (IDevice device in _devLayer.GetPhysicalDevices())
            {
                _exportHandler.AddDevice(device);
            }
        }

        protected override void Dispose(bool disposing)
        {
            _viewModel.ViewModelChanged -= ViewModelOnViewModelChanged;
            _viewModel.DeviceSelectionChanged -= ViewModelOnDeviceSelectionChanged;
            base.Dispose(disposing);
        }

        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(DisplayDevices, this);
        }

        private void ViewModelOnDeviceSelectionChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(UpdateSelectedLabel, this);
        }

        private static bool IsExportable(IExportDevice exportDevice)
        {
            return exportDevice.SupportedState == ExportSupportedState.Ok || exportDevice.SupportedState == ExportSupportedState.Supported;
        }

        private void DisplayDevices()
        {
            dgvDevices.CellValueChanged -= DgvDevicesCellValueChanged;
            dgvDevices.Rows.Clear();
            foreach (IExportDevice exportDevice in _viewModel.Devices)
            {
                int index = dgvDevices.Rows.Add(exportDevice.Selected, exportDevice.Device.Node.Address.ToString(), exportDevice.Device.DisplayName,
                    exportDevice.Device.Version, IsExportable(exportDevice) ? ExportStrings.Yes : ExportStrings.No);
                DataGridViewRow row = dgvDevices.Rows[index];
                row.Tag = exportDevice;
                // Devices that cannot be exported cannot be ticked.
                row.Cells[0].ReadOnly = !IsExportable(exportDevice);
            }

            dgvDevices.CellValueChanged += DgvDevicesCellValueChanged;
            UpdateSelectedLabel();
        }

        private void UpdateSelectedLabel()
        {
            int selectedCount = _viewModel.Devices.Count(x => x.Selected);
            lblSelected.Text = string.Format("{0}: {1}", ExportStrings.DevicesSelectedText, selectedCount);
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
            ((IExportDevice)row.Tag).Selected = (bool)row.Cells[0].Value;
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
            grpDevices.Text = ExportStrings.DeviceText;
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
            dgvDevices.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = ExportStrings.CheckboxColumn, FillWeight = 10F });
            dgvDevices.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = ExportStrings.UidText, ReadOnly = true });
            dgvDevices.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = ExportStrings.DeviceNameText, ReadOnly = true });
            dgvDevices.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = ExportStrings.VersionText, ReadOnly = true });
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
