using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace DeviceLayerInterface {
    /// <summary>
    /// A device on a network node: its identification, properties and features, and the
    /// initialization and finalization of the communication with it.
    /// </summary>
    public interface IDevice {
        event EventHandler<StatusEventArgs> CommInitializationDone;
        event EventHandler<StatusEventArgs> CommFinalizationDone;
        event EventHandler DeviceInitializedEvent;
        event EventHandler FinalizeMemorybankWriteDone;
        event EventHandler AccessLevelSet;
        event EventHandler<DataChangedEventArgs> DiagnosticsReadDone;

        NetworkNode Node { get; }
        IDeviceProperties DeviceProperties { get; }
        List<IFeatureSettings> Features { get; }
        string DisplayName { get; }
        string Version { get; }
        string TwelveNC { get; }
        string MbContent { get; }
        string DiagnosticsFileContent { get; }
        bool IsVirtualDevice { get; }
        bool AbortInitializationSupported { get; }
        DeviceInitStatus InitStatus { get; }

        /// <summary>
        /// The access level a firmware update of this device uses; null when the device has none.
        /// </summary>
        AccessLevel FirmwareUpdateAccessLevel { get; }

        /// <summary>
        /// The access level the user set for a firmware update of a device without its own one.
        /// </summary>
        AccessLevel CustomAccessLevel { get; set; }

        /// <summary>
        /// The id of the script that handles the feature on this device.
        /// </summary>
        string GetFeatureScriptId(string featureId, int? featureIdExtension = null);
        bool HasFeature(string featureId, int? featureIdExtension = null);
        void LoadDeviceValues(bool isAborted);
        void AbortLoadDevices();
        void SetDeviceNode(DeviceNode node);

        void InitializeCommunication(ReadWriteStatus status, List<ushort> featuresToWrite = null, List<ushort> writableMemoryBanks = null);
        void FinalizeCommunication();
        bool InitializationRequiresUserAction(out string header, out string text);
        bool InitializationRequired();
        void AbortInitialization();
        bool FinalizeMemorybankWriteRequired();
        void FinalizeMemorybankWrite();

        void SetAccessLevelsInAccessControl();
        void SetDefaultAccessLevel();

        /// <summary>
        /// The values the device's diagnostics file (DiagnosticsFileContent) describes, not yet read.
        /// </summary>
        IList<DiagnosticsLegacyValue> GetDiagnosticsStructure();

        /// <summary>
        /// Reads the driver values of the given values from the device, then raises DiagnosticsReadDone.
        /// </summary>
        void LoadDiagnosticsValues(IList<DiagnosticsLegacyValue> diagnosticsValues);
    }
}
