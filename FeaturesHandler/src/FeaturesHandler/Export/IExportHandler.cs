using System;
using System.Threading;
using DeviceLayerInterface;

namespace FeaturesHandler.Export
{
    /// <summary>
    /// Reads the selected devices of an export; ActionFinished tells when it is done.
    /// </summary>
    public interface IExportHandler
    {
        event EventHandler ActionFinished;

        bool IsExporting { get; }

        void Export(UpdateDeviceLabelDelegate updateDeviceLabel, CancellationToken cancellationToken);

        void AddDevice(IDevice device);

        void ClearDevices();
    }
}
