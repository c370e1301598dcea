using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Reader for memory-mapped properties.
/// </summary>
internal class PropertiesLoader
{
    #region PrivateFields

    private readonly NodePropertyReader _propertiesReader;
    private readonly CapabilitiesMode _mode;
    private DeviceLayerInterface.DeviceProperties _deviceProperties;
    private CancellationToken _cancellationToken;

    #endregion

    #region EventHandler

    /// <summary>
    /// Event for when the properties are read for the device
    /// </summary>
    internal event EventHandler<EventArgs> PropertiesReady;

    #endregion

    #region Constructor/Destructors
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="node">Device Node</param>
    /// <param name="commManager">CommManager object</param>
    /// <param name="memoryBankVersions">Valid Memory bank versions for a device</param>
    /// <param name="cancellationToken">Token to cancel this read operation</param>
    /// <param name="mode">Identifies how capabilities should be fetched for an instrument.</param>
    /// <param name="propertiesToFilter">List of Properties to filter</param>
    internal PropertiesLoader(
        NetworkNode node,
        ICommunicationManager commManager,
        Dictionary<CapabilityKey, int> memoryBankVersions,
        CancellationToken cancellationToken,
        CapabilitiesMode mode = CapabilitiesMode.Default,
        List<ConfigParameter> propertiesToFilter = null)
    {
        _mode = mode;
        // Assigned through the property so the setter also forwards it to the reader. The reader
        // is still null here, so forwarding is skipped and the reader gets the token from its
        // constructor on the next line.
        CancellationToken = cancellationToken;
        _propertiesReader = new NodePropertyReader(node, commManager, memoryBankVersions, cancellationToken, propertiesToFilter);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets and sets the cancellation token.
    /// </summary>
    internal CancellationToken CancellationToken
    {
        // The getter is private, so outside code can only replace the token.
        private get
        {
            return _cancellationToken;
        }
        set
        {
            _cancellationToken = value;
            SetCancellationTokenOnReader();
        }
    }

    #endregion

    #region InternalMethods

    /// <summary>
    /// Read Properties
    /// </summary>
    /// <param name="deviceProperties">Device properties</param>
    internal void Initialize(DeviceLayerInterface.DeviceProperties deviceProperties)
    {
        _deviceProperties = deviceProperties;
        // Subscribe before ReadAll so a completion raised during ReadAll is not missed. Each call
        // adds one subscription.
        _propertiesReader.PropertiesReadCompleted += UpdateCapabilitiesCache;
        _propertiesReader.ReadAll();
    }

    #endregion
    
    #region PrivateMethods

    /// <summary>
    /// Update the device capabilities cache after read operation gets completed
    /// for a device and read finished event has been raised.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="eventArgs">Event Arguments</param>
    void UpdateCapabilitiesCache(object sender, EventArgs eventArgs)
    {
        // Unsubscribe first so a later completion from the same reader does not decode into the
        // same record again.
        _propertiesReader.PropertiesReadCompleted -= UpdateCapabilitiesCache;

        Dictionary<ConfigParameter, List<byte>> capabilityResult = _propertiesReader.Properties;
        // Writes the decoded values into the record passed to Initialize before listeners are
        // told.
        PropertyDecoder.ApplyDeviceProperties(capabilityResult, _deviceProperties, _mode);
        raiseReadCompletedEvent();
    }

    private void raiseReadCompletedEvent()
    {
        // Copying to a local means a handler removed on another thread between the check and the
        // call cannot cause a null invocation.
        EventHandler<EventArgs> propertiesRead = PropertiesReady;

        if (propertiesRead == null)
            return;

        propertiesRead(this, EventArgs.Empty);
    }
    
    private void SetCancellationTokenOnReader()
    {
        // The reader is null when the constructor assigns the token, because that assignment runs
        // before the reader is created.
        if (_propertiesReader != null)
        {
            _propertiesReader.CancelToken = this.CancellationToken;
        }
    }

    #endregion
}
