using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace DevLayer
{
    /// <summary>
    /// A device on a network node. Its features come from the local database, looked up by the
    /// 12NC and version its identification read (a virtual device: the 12NC of its database row).
    /// A device the database does not know has no features and its node is marked NotSupported.
    /// </summary>
    public class Device : IDevice, ICloneable
    {
        private DeviceNode _node;
        private string _name;
        // Script id per feature, keyed by ScriptKey(featureId, featureIdExtension).
        private Dictionary<string, string> _scriptIds = new Dictionary<string, string>();

        /// <summary>
        /// The comm manager, memory bank loader and application type are not kept: the features
        /// come from the database, and reading them sends nothing to the device.
        /// </summary>
        public Device(DeviceNode node, ICommunicationManager commManager, IMemoryBankLoader memBankLoader, ApplicationProfile applicationType, bool isVirtualDevice, string mbContent)
        {
            _node = node;
            IsVirtualDevice = isVirtualDevice;
            MbContent = mbContent;
            DeviceProperties = new DeviceProperties();
            Features = new List<IFeatureSettings>();
            InitStatus = DeviceInitStatus.Initializing;
        }

        public event EventHandler<StatusEventArgs> CommInitializationDone;
        public event EventHandler<StatusEventArgs> CommFinalizationDone;
        public event EventHandler DeviceInitializedEvent;
        public event EventHandler FinalizeMemorybankWriteDone;
        public event EventHandler AccessLevelSet;
        public event EventHandler<DataChangedEventArgs> DiagnosticsReadDone;

        public NetworkNode Node => _node;
        public IDeviceProperties DeviceProperties { get; }
        public List<IFeatureSettings> Features { get; private set; }

        /// <summary>
        /// The name the database gives the device, else the name its identification read.
        /// </summary>
        public string DisplayName => _name ?? _node.Name;
        public string Version => _node.Version;

        /// <summary>
        /// The 12NC as its identification read it, or null when none was read.
        /// </summary>
        public string TwelveNC => _node.NodeInfo?.TwelveNumberedCode == null ? null : _node.NodeInfo.GetDisplayableTwelveNumberedCode();
        public string MbContent { get; }
        public string DiagnosticsFileContent { get; }
        public bool IsVirtualDevice { get; }
        // Loading and initialization finish within the call, so there is nothing to abort.
        public bool AbortInitializationSupported => false;
        public DeviceInitStatus InitStatus { get; private set; }

        // Nothing this device reads (database or identification) gives a firmware update level,
        // so it stays null and a firmware update uses CustomAccessLevel.
        public AccessLevel FirmwareUpdateAccessLevel { get; }
        public AccessLevel CustomAccessLevel { get; set; }

        public string GetFeatureScriptId(string featureId, int? featureIdExtension = null)
        {
            _scriptIds.TryGetValue(ScriptKey(featureId, featureIdExtension), out string scriptId);
            return scriptId;
        }

        public bool HasFeature(string featureId, int? featureIdExtension = null)
        {
            return Features.Any(feature => feature.FeatureId == featureId && feature.FeatureIdExtension == featureIdExtension);
        }

        /// <summary>
        /// Reads the features from the database, unless loading was aborted, then raises
        /// DeviceInitializedEvent. DatabaseException when the database cannot be read.
        /// </summary>
        public void LoadDeviceValues(bool isAborted)
        {
            InitStatus = DeviceInitStatus.Initializing;
            Features = new List<IFeatureSettings>();
            _scriptIds = new Dictionary<string, string>();
            if (!isAborted)
            {
                ReadFeatures(SqliteDatabaseHandler.Instance);
            }

            InitStatus = DeviceInitStatus.Ready;
            DeviceInitializedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void AbortLoadDevices()
        {
            // LoadDeviceValues finishes within its call, so no loading is left to abort.
        }

        public void SetDeviceNode(DeviceNode node)
        {
            _node = node;
        }

        public void InitializeCommunication(ReadWriteStatus status, List<ushort> featuresToWrite = null, List<ushort> writableMemoryBanks = null)
        {
            CommInitializationDone?.Invoke(this, new StatusEventArgs(true));
        }

        public void FinalizeCommunication()
        {
            CommFinalizationDone?.Invoke(this, new StatusEventArgs(true));
        }

        public bool InitializationRequiresUserAction(out string header, out string text)
        {
            header = null;
            text = null;
            return false;
        }

        public bool InitializationRequired()
        {
            return false;
        }

        public void AbortInitialization()
        {
            // InitializeCommunication finishes within its call, so no initialization is left to abort.
        }

        public bool FinalizeMemorybankWriteRequired()
        {
            return false;
        }

        public void FinalizeMemorybankWrite()
        {
            FinalizeMemorybankWriteDone?.Invoke(this, EventArgs.Empty);
        }

        public void SetAccessLevelsInAccessControl()
        {
            AccessLevelSet?.Invoke(this, EventArgs.Empty);
        }

        public void SetDefaultAccessLevel()
        {
            AccessLevelSet?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// DiagnosticsFileContent stays null on this device, so its diagnostics file describes no values.
        /// </summary>
        public IList<DiagnosticsLegacyValue> GetDiagnosticsStructure()
        {
            return new List<DiagnosticsLegacyValue>();
        }

        /// <summary>
        /// This device sends nothing, so no value is read: the read is Ok only when there is
        /// nothing to read, else NotProcessed and the values keep their driver values.
        /// </summary>
        public void LoadDiagnosticsValues(IList<DiagnosticsLegacyValue> diagnosticsValues)
        {
            var message = new CommunicationMessage { Node = Node, Result = diagnosticsValues.Count == 0 ? Result.Ok : Result.NotProcessed };
            DiagnosticsReadDone?.Invoke(this, new DataChangedEventArgs(message));
        }

        /// <summary>
        /// A copy with its own feature list and no event subscribers.
        /// </summary>
        public object Clone()
        {
            var device = (Device)MemberwiseClone();
            device.Features = Features.Select(feature => (IFeatureSettings)new FeatureSettings(feature)).ToList();
            device._scriptIds = new Dictionary<string, string>(_scriptIds);
            device.CommInitializationDone = null;
            device.CommFinalizationDone = null;
            device.DeviceInitializedEvent = null;
            device.FinalizeMemorybankWriteDone = null;
            device.AccessLevelSet = null;
            device.DiagnosticsReadDone = null;
            return device;
        }

        private void ReadFeatures(ISqliteDatabaseHandler database)
        {
            string twelveNc = TwelveNC ?? (IsVirtualDevice ? VirtualDeviceTwelveNc(database) : null);
            _name = database.GetDeviceName(twelveNc, Version);
            if (_name == null)
            {
                _node.SupportStatus = SupportStatus.NotSupported;
                return;
            }

            _node.SupportStatus = SupportStatus.Supported;
            foreach (DataRow row in database.GetDeviceFeatures(twelveNc, Version).Rows)
            {
                int? extension = row["FEATURE_ID_EXTENSION"] is DBNull ? null : Convert.ToInt32(row["FEATURE_ID_EXTENSION"]);
                var feature = new FeatureSettings((string)row["FEATURE_ID"], Convert.ToInt32(row["FEATURE_VERSION"]), extension);
                Features.Add(feature);
                if (!(row["SCRIPT_ID"] is DBNull))
                {
                    _scriptIds[ScriptKey(feature.FeatureId, extension)] = (string)row["SCRIPT_ID"];
                }
            }
        }

        /// <summary>
        /// A virtual device reads no identification: the database row it was picked from (its
        /// name and version) gives its 12NC.
        /// </summary>
        private string VirtualDeviceTwelveNc(ISqliteDatabaseHandler database)
        {
            return database.GetDevices().Rows.Cast<DataRow>()
                .Where(row => (string)row["NAME"] == _node.Name && (string)row["VERSION"] == Version)
                .Select(row => (string)row["TWELVE_NC"])
                .FirstOrDefault();
        }

        private static string ScriptKey(string featureId, int? featureIdExtension)
        {
            return featureId + "/" + featureIdExtension;
        }
    }
}
