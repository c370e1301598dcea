using System;
using System.Threading;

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
    }
}
