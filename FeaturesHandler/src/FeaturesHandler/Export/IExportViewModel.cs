using System;
using System.Collections.Generic;

namespace FeaturesHandler.Export
{
    /// <summary>
    /// The devices of an export and the events that tell the view to refresh.
    /// </summary>
    public interface IExportViewModel
    {
        event EventHandler ViewModelChanged;

        event EventHandler DeviceSelectionChanged;

        IEnumerable<IExportDevice> Devices { get; }

        void AddSelectedDevice(IExportDevice dev);

        void ClearSelectedDevices();
    }
}
