using System;
using System.Collections.Generic;
using NetworkLayout;
using Utility;
using Utility.EventArgs;

namespace CommLayerInterface
{
    /// <summary>
    /// Class providing information of feature execution
    /// </summary>
    /// <seealso cref="IEquatable{FeatureResult}" />
    public class FeatureResult : IEquatable<FeatureResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureResult"/> class.
        /// </summary>
        /// <param name="featureSettings">The feature settings.</param>
        /// <param name="featureScript">The feature script.</param>
        public FeatureResult(IFeatureSettings featureSettings, string featureScript)
        {
            // Both values are stored as given; Equals later calls methods on them, so neither
            // should be null if instances get compared.
            FeatureSettings = featureSettings;
            FeatureScript = featureScript;
        }

        /// <summary>
        /// Gets the feature settings.
        /// </summary>
        /// <value>
        /// The feature settings.
        /// </value>
        public IFeatureSettings FeatureSettings { get; private set; }

        /// <summary>
        /// Gets the feature script.
        /// </summary>
        /// <value>
        /// The feature script.
        /// </value>
        public string FeatureScript { get; private set; }

        /// <summary>
        /// Compares the settings with their own Equals and the script with an exact, case-sensitive
        /// ordinal match.
        /// </summary>
        public bool Equals(FeatureResult other)
        {
            if (other is null)
            {
                return false;
            }

            // Throws if this instance's FeatureSettings or FeatureScript is null.
            return FeatureSettings.Equals(other.FeatureSettings) && FeatureScript.Equals(other.FeatureScript, StringComparison.Ordinal);
        }

        /// <summary>
        /// A constant hash keeps equal results hashing alike whatever the settings hash, but every
        /// instance lands in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return 1;
        }
    }

    /// <summary>
    /// Class providing interface with Connection status
    /// </summary>
    public class ConnectionStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStatus"/> class.
        /// </summary>
        /// <param name="status">The interface connection status.</param>
        /// <param name="connectedInterface">The connected interface.</param>
        /// <param name="connectedPort">The connected port.</param>
        public ConnectionStatus(InterfaceConnectionStatus status, string connectedInterface, string connectedPort)
        {
            // Stores the status together with the interface name and port so a handler can tell
            // which connection changed.
            InterfaceConnectionStatus = status;
            ConnectedInterface = connectedInterface;
            ConnectedPort = connectedPort;
        }

        /// <summary>
        /// Gets the interface connection status.
        /// </summary>
        /// <value>
        /// The connection status of the interface.
        /// </value>
        public InterfaceConnectionStatus InterfaceConnectionStatus { get; }

        /// <summary>
        /// Gets the name of the connected interface
        /// </summary>
        /// <value>
        /// The name of the connected interface.
        /// </value>
        public string ConnectedInterface { get; }

        /// <summary>
        /// Gets the com port name of the connected interface
        /// </summary>
        /// <value>
        /// The com port name of the connected interface.
        /// </value>
        public string ConnectedPort { get; }
    }

    /// <summary>
    /// Class ConnectionEventArgs provides data for the interface Connect/Disconnect events
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="connectionStatus">The connection status.</param>
        public ConnectionEventArgs(InterfaceConnectionStatus connectionStatus)
        {
            // Only the status enum is carried; interface and port details are in ConnectionStatus.
            ConnectionStatus = connectionStatus;
        }

        /// <summary>
        /// Gets the interface connection status.
        /// </summary>
        /// <value>
        /// The connection status.
        /// </value>
        public InterfaceConnectionStatus ConnectionStatus { get; }
    }
    
    /// <summary>
    /// Both properties are settable and have no constructor, so the sender fills them in after
    /// creation.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public string Message { get; set; }

        public DateTime TimeStamp { get; set; }
    }

    /// <summary>
    /// Provides information about the capabilities of the provided virtual device
    /// </summary>
    public class VirtualDeviceProperties
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualDeviceProperties"/> class.
        /// </summary>
        /// <param name="readDc">if set to <c>true</c> provided virtual device supports for reading dataContainers.</param>
        /// <param name="writeDc">if set to <c>true</c> provided virtual device supports for writing dataContainers.</param>
        /// <param name="readDiag">if set to <c>true</c> provided virtual device supports for reading diagnostics.</param>
        /// <param name="readFeatures">if set to <c>true</c> provided virtual device supports for reading features.</param>
        /// <param name="readEne">if set to <c>true</c> provided virtual device supports for reading the energy meter.</param>
        /// <param name="readInst">if set to <c>true</c> provided virtual device supports for reading installer data.</param>
        public VirtualDeviceProperties(bool readDc, bool writeDc, bool readDiag, bool readFeatures, bool readEne, bool readInst)
        {
            // Constructor parameters arrive in a different order from the assignments; callers
            // pass them by position, so keep the order in the signature.
            CanReadFeatures = readFeatures;
            CanReadDataContainers = readDc;
            CanWriteDataContainers = writeDc;
            CanReadDiagnostics = readDiag;
            CanReadEnergyMeter = readEne;
            CanReadInstaller = readInst;
        }

        /// <summary>
        /// Gets a value indicating whether the virtual device can read data container values.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can read data container values; otherwise, <c>false</c>.
        /// </value>
        public bool CanReadDataContainers { get; }
        
        /// <summary>
        /// Gets the can write data containers.
        /// </summary>
        /// <value>
        /// The can write data containers.
        /// </value>
        public bool CanWriteDataContainers { get; }

        /// <summary>
        /// Gets the can read diagnostics.
        /// </summary>
        /// <value>
        /// The can read diagnostics.
        /// </value>
        public bool CanReadDiagnostics { get; }

        /// <summary>
        /// Gets the can read energy meter.
        /// </summary>
        /// <value>
        /// The can read energy meter.
        /// </value>
        public bool CanReadEnergyMeter { get; }
        
        /// <summary>
        /// Gets a value indicating whether the virtual device can read features.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can read features; otherwise, <c>false</c>.
        /// </value>
        public bool CanReadFeatures { get; }

        /// <summary>
        /// Gets the can read installer.
        /// </summary>
        /// <value>
        /// The can read installer.
        /// </value>
        public bool CanReadInstaller { get; }
    }

    /// <summary>
    /// Class providing information about commissiong result event 
    /// Eventhandler-Eventname: CommissioningResult
    /// </summary>
    /// <seealso cref="EventArgs" />
    /// <seealso cref="Commissioning.CommissioningResult" />
    public class CommissioningResultEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommissioningResultEventArgs" /> class.
        /// </summary>
        /// <param name="commissionedDevices">The commissioned devices.</param>
        /// <param name="resultStatus">The result status.</param>
        public CommissioningResultEventArgs(List<byte> commissionedDevices, CommissioningStatus resultStatus)
        {
            // The list is kept by reference, so later changes by the sender are visible to
            // handlers.
            CommissionedDevices = commissionedDevices;
            ResultStatus = resultStatus;
        }

        /// <summary>
        /// Gets a list of commissioned device addresses.
        /// </summary>
        /// <value>
        /// The short addresses of the commissioned devices.
        /// </value>
        public List<byte> CommissionedDevices { get; }

        /// <summary>
        /// Gets the result of the commissioning.
        /// </summary>
        /// <value>
        /// The result of the commissioning.
        /// </value>
        public CommissioningStatus ResultStatus { get; }
    }

    /// <summary>
    /// General EventArgs class for result events containing only a boolean result.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class BooleanResultEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanResultEventArgs"/> class.
        /// </summary>
        /// <param name="success">if set to <c>true</c> indicates the success of the command.</param>
        public BooleanResultEventArgs(bool success)
        {
            // Base for the scan result events, which add their own payload to this flag.
            Success = success;
        }
        /// <summary>
        /// Gets a value indicating whether the requested operation was successfully executed or not.
        /// </summary>
        /// <value>
        ///   The success.
        /// </value>
        public bool Success { get; }
    }

    /// <summary>
    /// Class providing information of scan by short-address result.
    /// Eventhandler-Eventname: ScanByShortAddressResult
    /// </summary>
    /// <seealso cref="BooleanResultEventArgs" />
    public class ScanByShortAddressEventArgs : BooleanResultEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanByShortAddressEventArgs"/> class.
        /// </summary>
        /// <param name="discoveredDevices">The discovered devices.</param>
        /// <param name="success">The result of the scan.</param>
        public ScanByShortAddressEventArgs(DiscoveredDevices discoveredDevices, bool success)
            : base(success)
        {
            // A failed scan can still carry a device set; DiscoveredDevices.None gives an empty
            // one.
            DiscoveredDevices = discoveredDevices;
        }

        /// <summary>
        /// Gets a list of the discovered short addresses and the number of addressable and uncommissioned devices of each.
        /// </summary>
        /// <value>
        /// A list with all short addresses of discovered devices and their number of addressable and uncommissioned devices.
        /// </value>
        public DiscoveredDevices DiscoveredDevices { get; }
    }

    /// <summary>
    /// Class providing information of scan by Random Address result
    /// Eventhandler-Eventname: ScanByRandomAddressResult
    /// </summary>
    /// <seealso cref="BooleanResultEventArgs" />
    public class ScanByRandomAddressEventArgs : BooleanResultEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanByRandomAddressEventArgs"/> class.
        /// </summary>
        /// <param name="numberOfDevices">The number of discovered devices.</param>
        /// <param name="success">The result of the scan.</param>
        public ScanByRandomAddressEventArgs(NumberOfDevices numberOfDevices, bool success)
            : base(success)
        {
            NumberOfDevices = numberOfDevices;
        }

        /// <summary>
        /// Gets a the number of addressable and unforeseen devices.
        /// </summary>
        /// <value>
        /// The number of addressable and unforeseen devices.
        /// </value>
        public NumberOfDevices NumberOfDevices { get; }
    }

    /// <summary>
    /// Class providing information of scan by random address and commission result.
    /// Eventhandler-Eventname: ScanByRandomAddressAndCommissionResult
    /// </summary>
    /// <seealso cref="BooleanResultEventArgs" />
    public class ScanByRandomAddressAndCommissionEventArgs : BooleanResultEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanByRandomAddressAndCommissionEventArgs"/> class.
        /// </summary>
        /// <param name="shortAddresses">The available short addresses.</param>
        /// <param name="success">The result of the scan.</param>
        public ScanByRandomAddressAndCommissionEventArgs(Dictionary<byte, bool> shortAddresses, bool success)
            : base(success)
        {
            // Maps each short address to whether a device was found on it.
            ShortAddresses = shortAddresses;
        }

        /// <summary>
        /// Gets a dictionary of all addresses (1-63) with true if there is a device assigned to this address.
        /// </summary>
        /// <value>
        /// A dictionary of all addresses (1-63) with true when there is a device assigned to this address.
        /// </value>
        public Dictionary<byte, bool> ShortAddresses { get; }
    }

    /// <summary>
    /// Class providing information of scan single device and commission result.
    /// Eventhandler-Eventname: ScanSingleDeviceAndCommissionResult
    /// </summary>
    /// <seealso cref="BooleanResultEventArgs" />
    public class ScanSingleDeviceAndCommissionEventArgs : BooleanResultEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanSingleDeviceAndCommissionEventArgs"/> class.
        /// </summary>
        /// <param name="shortAddress">The found short address.</param>
        /// <param name="success">The result of the scan.</param>
        public ScanSingleDeviceAndCommissionEventArgs(byte? shortAddress, bool success)
            : base(success)
        {
            // Null when no address was found, for example when the scan did not succeed.
            ShortAddress = shortAddress;
        }

        /// <summary>
        /// Gets the found short address.
        /// </summary>
        /// <value>
        /// null or the found short address empty.
        /// </value>
        public byte? ShortAddress { get; }
    }
    
    /// <summary>
    /// Class representing a list of the discovered short addresses and the number of addressable and uncommissioned devices of each.
    /// </summary>
    public class DiscoveredDevices
    {
        /// <summary>
        /// Both arguments are stored as given, without copying.
        /// </summary>
        public DiscoveredDevices(Dictionary<byte, NumberOfDevices> devicesByShortAddress, NumberOfDevices uncommissionedDevices)
        {
            DevicesByShortAddress = devicesByShortAddress;
            UncommissionedDevices = uncommissionedDevices;
        }

        /// <summary>
        /// Builds a new empty instance on every call, so a caller that fills the returned
        /// dictionary cannot affect later callers.
        /// </summary>
        public static DiscoveredDevices None
        {
            get
            {
                // Empty map plus NumberOfDevices.None for the devices without a short address.
                return new DiscoveredDevices(new Dictionary<byte, NumberOfDevices>(), NumberOfDevices.None);
            }
        }

        public Dictionary<byte, NumberOfDevices> DevicesByShortAddress { get; }
        public NumberOfDevices UncommissionedDevices { get; }
    }

    /// <summary>
    /// Class providing information of NetworkStatusHandler
    /// Eventhandler-Eventname: NetworkStatus
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class NetworkStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkStatusEventArgs"/> class.
        /// </summary>
        /// <param name="result">The result of the StatusResultEventArgs.</param>
        /// <remarks>the network status Ok(1) or Error(0) or NoStatusAvailable(2)</remarks>
        public NetworkStatusEventArgs(Result result)
        {
            // Result carries the network status value as listed in the remarks.
            Result = result;
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        /// <remarks>the network status Ok(1) or Error(0) or NoStatusAvailable(2)</remarks>
        public Result Result { get; }
    }

    /// <summary>
    /// Class providing information of status event
    /// Eventhandler-Eventname: Status
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusEventArgs"/> class.
        /// Provides with network status information
        /// </summary>
        /// <param name="result">True for success and false for failure status</param>
        /// <param name="cancelled">True cancelled, false otherwise</param>
        public StatusEventArgs(bool result, bool cancelled = false)
        {
            // Cancelled defaults to false so plain success or failure reports need only one
            // argument.
            Result = result;
            Cancelled = cancelled;
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public bool Result { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StatusEventArgs"/> was cancelled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if cancelled; otherwise, <c>false</c>.
        /// </value>
        public bool Cancelled { get; set; }
    }

    /// <summary>
    /// Class providing information of status result with string
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class StringEventArgs : StatusEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringEventArgs"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="result">The result.</param>
        public StringEventArgs(string value, bool result) : base(result, false)
        {
            // Never reports cancellation, since the base always receives false.
            Value = value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }
    }

    /// <summary>
    /// Class providing information of DeviceInfoHandler
    /// Eventhandler-Eventname: DeviceInfo
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class DeviceInfoEventArgs : StatusEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="result">The result.</param>
        /// <param name="modelIdentifier">The model identifier.</param>
        public DeviceInfoEventArgs(DeviceInfo type, bool result, string modelIdentifier) : base(result, false)
        {
            // Never reports cancellation; Result is the base success flag.
            Type = type;
            ModelIdentifier = modelIdentifier;
        }

        /// <summary>
        /// Gets or sets the Deviceinfo type.
        /// </summary>
        /// <value>
        /// The Deviceinfo type.
        /// </value>
        /// <remarks> the device type DALI(0) or OWP(1) or None(2)</remarks>
        public DeviceInfo Type { get; set; }

        /// <summary>
        /// Gets or sets the model identifier.
        /// </summary>
        /// <value>
        /// The model identifier.
        /// </value>
        public string ModelIdentifier { get; set; }
    }

    /// <summary>
    /// Class providing information of InitializeFinalizeStatusHandler
    /// Eventhandler-Eventname: InitializeFinalizeStatus
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class InitializeFinalizeStatusEventArgs : OwpInitializeEventArgs
    {
        #region Private Fields

        /// <summary>
        /// Backing field so the setter can keep the base Result in step.
        /// </summary>
        private StatusResultValue _statusResult;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InitializeFinalizeStatusEventArgs"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="memorybankIds"> memory bank ids.</param>
        /// /// <param name="cancelled">True cancelled, false otherwise</param>
        public InitializeFinalizeStatusEventArgs(StatusResultValue result, List<ushort> memorybankIds, bool cancelled = false)
            : base(result.Equals(StatusResultValue.InitializeSuccessful), null, cancelled)
        {
            // Goes through the setter, which sets Result again to the same value the base
            // constructor already got.
            StatusResult = result;
            MemoryBankIds = memorybankIds;
        }

        /// <summary>
        /// Setting the status also sets Result, which is true only for InitializeSuccessful, so the
        /// two cannot drift apart.
        /// </summary>
        public StatusResultValue StatusResult
        {
            get => _statusResult;

            set
            {
                _statusResult = value;

                // Every status other than InitializeSuccessful, including finalize results, yields
                // Result false.
                Result = value.Equals(StatusResultValue.InitializeSuccessful);
            }
        }

        /// <summary>
        /// Gets or sets the memory bank ids.
        /// </summary>
        /// <value>
        /// The memory bank ids.
        /// </value>
        /// /// <remarks> the OWP memory bank ids of the connected device </remarks>
        public List<ushort> MemoryBankIds { get; set; }

        #endregion Public Constructors
    }

    /// <summary>
    /// Progress report while a discovery is running, with the running count of devices found.
    /// </summary>
    public class DiscoverStatusEventArgs : EventArgs
    {
        public DiscoverStatusEventArgs(string statusMessage, int numberOfDevicesFound)
        {
            StatusMessage = statusMessage;
            NumberOfDevicesFound = numberOfDevicesFound;
        }

        public string StatusMessage { get; }
        public int NumberOfDevicesFound { get; }
    }

    /// <summary>
    /// Final outcome of a discovery, sent once it ends.
    /// </summary>
    public class DiscoverResultEventArgs : EventArgs
    {
        public DiscoverResultEventArgs(Status status)
        {
            Status = status;
        }

        public Status Status { get; }
    }

    /// <summary>
    /// Progress report while identification is running, with the running count of devices found.
    /// </summary>
    public class IdentifyStatusEventArgs : EventArgs
    {
        public IdentifyStatusEventArgs(string statusMessage, int numberOfDevicesFound)
        {
            StatusMessage = statusMessage;
            NumberOfDevicesFound = numberOfDevicesFound;
        }

        public string StatusMessage { get; }
        public int NumberOfDevicesFound { get; }
    }

    /// <summary>
    /// Final outcome of identification.
    /// </summary>
    public class IdentifyResultEventArgs : EventArgs
    {
        public IdentifyResultEventArgs(Status status)
        {
            Status = status;
        }

        public Status Status { get; }
    }

    /// <summary>
    /// Progress is passed through unchecked; no range is enforced here.
    /// </summary>
    public class FirmwareUpdateProgressEventArgs : EventArgs
    {
        public FirmwareUpdateProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; }
    }

    /// <summary>
    /// Reports which step of adding to the network was reached and whether it succeeded; the base
    /// receives null for both other values.
    /// </summary>
    public class AddedToNetworkEventArgs : ResultEventArgs
    {
        public AddedToNetworkEventArgs(bool result, AddedToNetworkStep step) : base(result, null, null)
        {
            CurrentStep = step;
        }


        public AddedToNetworkStep CurrentStep { get; }
    }

    /// <summary>
    /// One sniffed bus frame; every field except ErrorCode is text and is set after construction.
    /// </summary>
    public class SniffingDataEventArgs : EventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the time stamp.
        /// The RS-485 frame time stamp in yyyy-MM-ddTHH:mm:ss.ffff format.
        /// </summary>
        /// <value>
        /// The time stamp.
        /// </value>
        public string TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the RS-485 Data of the Frame.
        /// </summary>
        /// <value>
        /// The Frame's byte.
        /// </value>
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// 0 for success, greater than zero for errors.
        /// </summary>
        /// <value>
        /// The error code.
        /// </value>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the flag for the device answer of the frame.
        /// </summary>
        /// <value>
        /// The Answer Flag.
        /// </value>
        public string IsAnswer { get; set; }

        /// <summary>
        /// Gets or sets the time stamp.
        /// The DSI Frame time stamp in yyyy-MM-ddTHH:mm:ss.ffff format.
        /// </summary>
        /// <value>
        /// The Frame time stamp.
        /// </value>
        public string FrameTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the command identifier.
        /// </summary>
        /// <value>
        /// The command identifier.
        /// </value>
        public string CommandId { get; set; }

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        public string CommandName { get; set; }

        /// <summary>
        /// Gets or sets the type of the command.
        /// </summary>
        /// <value>
        /// The type of the command.
        /// </value>
        public string CommandType { get; set; }

        /// <summary>
        /// Gets or sets the command address.
        /// </summary>
        /// <value>
        /// The command address.
        /// </value>
        /// <remarks>Field shortAddress will not exist when broadcast command</remarks>
        public string CommandAddress { get; set; }

        #endregion Public Properties
    }
    
    /// <summary>
    /// The Light Control Commands.
    /// </summary>
    public class LightControl
    {
        #region Public Properties

        /// <summary>
        /// Gets the up.
        /// </summary>
        /// <value>The up.</value>
        public int Up { get; set; }

        /// <summary>
        /// Gets the down.
        /// </summary>
        /// <value>The down.</value>
        public int Down { get; set; }

        /// <summary>
        /// Gets the max.
        /// </summary>
        /// <value>The max.</value>
        public int Max { get; set; }

        /// <summary>
        /// Gets the min.
        /// </summary>
        /// <value>The min.</value>
        public int Min { get; set; }

        /// <summary>
        /// Gets the on.
        /// </summary>
        /// <value>The on.</value>
        public int On { get; set; }

        /// <summary>
        /// The power command to be sent when the devices needs to be switched off.
        /// This will also used for "Subnet off" (broadcast off) to all connected devices.
        /// </summary>
        /// <value><c>off</c>.</value>
        public int Off { get; set; }

        /// <summary>
        /// Gets the direct arc power.
        /// </summary>
        /// <value>The direct arc power.</value>
        public int DirectArcPower { get; set; }

        /// <summary>
        /// Gets the query actual level.
        /// </summary>
        /// <value>The query actual level.</value>
        public int QueryActualLevel { get; set; }

        #endregion Public Properties
    }
}
