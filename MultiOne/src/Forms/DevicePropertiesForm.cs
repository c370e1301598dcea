using System;
using System.Windows.Forms;
using DeviceLayerInterface;

namespace MultiOne.Forms
{
    /// <summary>
    /// Device properties panel: name, address, version, 12NC and state of the selected device,
    /// refreshed whenever another device is selected.
    /// </summary>
    internal class DevicePropertiesForm : ParentUserForm
    {
        private readonly ListView _propertiesView = new ListView();

        internal DevicePropertiesForm(FormData formData)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Device properties";
            _propertiesView.View = View.Details;
            _propertiesView.FullRowSelect = true;
            _propertiesView.Dock = DockStyle.Fill;
            _propertiesView.Columns.Add("Property", 120);
            _propertiesView.Columns.Add("Value", 200);
            Controls.Add(_propertiesView);

            _devLayer.DeviceSelectedEvent += DevLayerOnDeviceSelectedEvent;
            ShowDevice(_devLayer.SelectedDevice);
        }

        protected override void Dispose(bool disposing)
        {
            _devLayer.DeviceSelectedEvent -= DevLayerOnDeviceSelectedEvent;
            base.Dispose(disposing);
        }

        private void DevLayerOnDeviceSelectedEvent(object sender, DeviceEventArgs e)
        {
            Utility.Threading.ExecuteAction(() => ShowDevice(_devLayer.SelectedDevice), this);
        }

        private void ShowDevice(IDevice device)
        {
            _propertiesView.Items.Clear();
            if (device == null)
            {
                return;
            }

            AddProperty("Name", device.DisplayName);
            AddProperty("Address", device.Node?.Address?.ToString());
            AddProperty("Version", device.Version);
            AddProperty("12NC", device.TwelveNC);
            AddProperty("Virtual device", device.IsVirtualDevice ? Strings.Yes : Strings.No);
            AddProperty("Status", device.InitStatus.ToString());
        }

        private void AddProperty(string name, string value)
        {
            _propertiesView.Items.Add(new ListViewItem(new[] { name, value ?? string.Empty }));
        }
    }
}
