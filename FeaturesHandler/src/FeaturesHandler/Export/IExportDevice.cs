using System;
using System.Collections.Generic;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.Export
{
    /// <summary>
    /// A device offered for export, with its selection, support and export state and the data read
    /// from it.
    /// </summary>
    public interface IExportDevice
    {
        IDevice Device { get; }

        event EventHandler SupportedStateChanged;

        event EventHandler SelectedChanged;

        ExportSupportedState SupportedState { get; set; }

        bool Selected { get; set; }

        ExportProcessState ExportState { get; set; }

        bool IsInUpdateMode { get; }

        IEnumerable<SerializedFeatureItemData> ExportData { get; set; }

        bool DeviceFailed { get; set; }
    }
}
