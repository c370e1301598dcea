/*
 * Wraps a device for export, holding its export support status, selection flag, export progress
 * state, exported feature data and a failure flag. Each of the three state properties raises its
 * own event through a private helper, so listeners can react to changes. Selection and export
 * state notify only on an actual change, while support state notifies on every assignment.
 */
using System;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.Collections.Generic;

namespace FeaturesHandler.Export
{
    public class ExportDevice : IExportDevice
    {
        private ExportSupportedState _supportedState;
        private ExportProcessState _state;

        private bool _selected;

        public ExportDevice(IDevice dev)
        {
            Device = dev;
        }

        public IDevice Device { get; }

        public event EventHandler ExportStateChanged;

        public event EventHandler SupportedStateChanged;

        public event EventHandler SelectedChanged;

        public ExportSupportedState SupportedState
        {
            get { return _supportedState; }
            set
            {
                // Unlike Selected and ExportState, there is no equality check here, so assigning
                // the same value still raises SupportedStateChanged.
                _supportedState = value;
                OnSupportedStateChanged();
            }
        }

        /// <summary>
        /// True only once support has been resolved to Supported or NotSupported; any other enum
        /// value counts as not yet initialized.
        /// </summary>
        public bool Initialized =>
            (_supportedState == ExportSupportedState.Supported)
            || (_supportedState == ExportSupportedState.NotSupported);

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value) { _selected = value; }
                else return;
                OnSelectedChanged();
            }
        }

        public ExportProcessState ExportState
        {
            get { return _state; }
            set
            {
                if (_state != value) { _state = value; }
                else return;
                OnExportStateChanged();
            }
        }

        public bool IsInUpdateMode
        {
            get
            {
                // Only nodes of type DeviceNode carry an update-mode flag; any other node type
                // reports false.
                if (Device.Node is DeviceNode dn)
                    return dn.IsInUpdateMode;
                return false;
            }
        }

        public IEnumerable<SerializedFeatureItemData> ExportData { get; set; }

        public bool DeviceFailed { get; set; } = false;

        private void OnExportStateChanged()
        {
            ExportStateChanged?.Invoke(this, new EventArgs());
        }

        private void OnSupportedStateChanged()
        {
            SupportedStateChanged?.Invoke(this, new EventArgs());
        }

        private void OnSelectedChanged()
        {
            SelectedChanged?.Invoke(this, new EventArgs());
        }
    }
}
