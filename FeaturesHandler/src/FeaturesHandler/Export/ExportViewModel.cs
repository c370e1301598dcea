/*
 * Keeps a list of export devices and relays each device's supported-state and selection events as
 * its own ViewModelChanged and DeviceSelectionChanged events. Adding a device raises
 * ViewModelChanged at once; clearing unsubscribes every device, empties the list, then raises it
 * again.
 */
using System;
using System.Collections.Generic;

namespace FeaturesHandler.Export
{
    public class ExportViewModel : IExportViewModel
    {
        private readonly List<IExportDevice> _devices = new List<IExportDevice>();

        public event EventHandler ViewModelChanged;

        public event EventHandler DeviceSelectionChanged;

        public IEnumerable<IExportDevice> Devices => _devices;

        public void AddSelectedDevice(IExportDevice dev)
        {
            _devices.Add(dev);
            // Adding the same device twice subscribes it twice, so each of its events is relayed
            // twice.
            dev.SupportedStateChanged += SetSupported;
            dev.SelectedChanged += RaiseDeviceSelectionChanged;
            SetSupported(this, EventArgs.Empty);
        }

        public void ClearSelectedDevices()
        {
            foreach (IExportDevice dev in _devices)
            {
                // Handlers must be detached before Clear, or removed devices would keep raising
                // this view model's events.
                dev.SupportedStateChanged -= SetSupported;
                dev.SelectedChanged -= RaiseDeviceSelectionChanged;
            }

            _devices.Clear();
            SetSupported();
        }

        private void SetSupported(object sender, EventArgs eventArgs)
        {
            SetSupported();
        }

        private void RaiseDeviceSelectionChanged(object sender, EventArgs args)
        {
            RaiseDeviceSelectionChanged();
        }

        private void SetSupported()
        {
            // With no subscribers the event is null, and invoking it would throw a
            // NullReferenceException.
            if (ViewModelChanged == null) return;
            ViewModelChanged(this, new EventArgs());
        }

        private void RaiseDeviceSelectionChanged()
        {
            if (DeviceSelectionChanged == null) return;
            DeviceSelectionChanged(this, new EventArgs());
        }
    }
}
