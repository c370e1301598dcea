/*
 * Reads memory bank version numbers from one network node, one data container at a time.
 * BuildReadQueue picks the capability keys for a mode that apply to the node's luminaire kinds and
 * protocol support. It queues one read message per key and starts the chain. QueueRead sends the
 * next read with DataChangedHandler as callback, and that handler records the version and calls
 * QueueRead again, so only one request is outstanding at a time. When the queue runs empty, or the
 * cancellation token is set, BankVersionsRead is raised and BankVersions holds the results
 * gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Each instance is tied to one node and one communication manager. Subscribe to BankVersionsRead
/// before calling BuildReadQueue, since an empty queue raises the event during that call.
/// </summary>
internal class MemoryBankVersionReader
{
    #region Fields

    /// <summary>
    /// MemoryBank address for version.
    /// </summary>
    private const byte MEMORYBANK_VERSION_ADDRESS = 0x03;

    /// <summary>
    /// The network node
    /// </summary>
    private readonly NetworkNode _node;

    /// <summary>
    /// The communication manager
    /// </summary>
    private readonly ICommunicationManager _commManager;

    /// <summary>
    /// Data Containers to read.
    /// </summary>
    private readonly Queue<CommunicationMessage> _keysToRead;

    #endregion Fields

    #region Events

    /// <summary>
    /// Triggered when all registered Memory Bank Versions
    /// have been read.
    /// </summary>
    internal event EventHandler BankVersionsRead;
    #endregion Events

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryBankVersionReader" /> class.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="commManager">The communication manager.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    internal MemoryBankVersionReader(NetworkNode node, ICommunicationManager commManager,
                                     CancellationToken cancellationToken)
    {
        this._node = node;
        this._commManager = commManager;
        // The token can be replaced later through the CancelToken setter, and each step reads its
        // current value.
        this.CancelToken = cancellationToken;
        this._keysToRead = new Queue<CommunicationMessage>();
    }
    #endregion Constructor

    #region Properties
    /// <summary>
    /// Sets the cancellation token.
    /// </summary>
    /// <value>The cancellation token.</value>
    internal CancellationToken CancelToken { private get; set; }
    /// <summary>
    /// The memory bank versions read
    /// </summary>
    internal Dictionary<CapabilityKey, int> BankVersions { get; private set; }
    #endregion Properties

    #region Methods
    /// <summary>
    /// Builds the queue of values to read from the node and starts reading.
    /// </summary>
    /// <param name="mode">The mode.</param>
    internal void BuildReadQueue(CapabilitiesModule.CapabilitiesMode mode)
    {
        // A new dictionary is created on every build, so results from an earlier run are dropped,
        // while code holding the old reference keeps the old results.
        this.BankVersions = new Dictionary<CapabilityKey, int>();

        // This default list is used for nodes that are not a DeviceNode, and it is replaced below
        // by one kind per device type.
        List<LuminaireKind> luminaireKinds = new List<LuminaireKind> { (LuminaireKind)ConstantTable.Get(47) };
        ProtocolSupport protocolSupport = DeviceMatchFactory.Create(_node.Type);
        DeviceNode deviceNode = _node as DeviceNode;
        if (deviceNode != null)
        {
            // For a DeviceNode the default is removed, so a device node with no device types
            // leaves the list empty.
            luminaireKinds.Clear();
            foreach (DeviceType device in deviceNode.DeviceType)
            {
                luminaireKinds.Add(DeviceMatchFactory.Create(device));
            }
        }
        // Leftover messages from an earlier or cancelled run are dropped before the queue is
        // refilled.
        this._keysToRead.Clear();
        foreach (CapabilityKey capability in MemoryBankAddresses.GetKeysForMode(mode))
        {
            // A key is queued only if it passes both the luminaire-kind check and the
            // protocol-support check.
            if (!capability.AppliesTo(luminaireKinds))
                continue;

            if (!capability.AppliesTo(protocolSupport))
                continue;

            this._keysToRead.Enqueue(new CommunicationMessage
            {
                Node = this._node,
                DC = capability.Address
            });
        }
        // Starts the request chain, and if nothing was queued this raises BankVersionsRead at
        // once.
        QueueRead();
    }

    /// <summary>
    /// Requests the next queued value, or reports completion when the queue is empty.
    /// </summary>
    private void QueueRead()
    {
        // Checked before each request, so cancellation takes effect between reads rather than
        // during one.
        if (StopIfCancelled())
            return;
        if (!this._keysToRead.Any())
        {
            CommunicationFinished();
            return;
        }
        CommunicationMessage message = this._keysToRead.Dequeue();
        // The reply arrives in DataChangedHandler, which continues the chain.
        this._commManager.DataContainerRead(message.Node, message.DC,
            (byte)ConstantTable.Get(14), (byte)ConstantTable.Get(5), this.DataChangedHandler, null);
    }

    /// <summary>
    /// Handles the data change event triggered from DataCollector.
    /// </summary>
    /// <param name="message">The message.</param>
    private void DataChangedHandler(CommunicationMessage message)
    {
        if (StopIfCancelled())
            return;
        // Only a result equal to ConstantTable.Get(5) is stored, and any other result skips this
        // entry but still goes on to the next read.
        Result result = message.Result;
        if ((int)result == ConstantTable.Get(5))
        {
            ushort address = message.DC;
            CapabilityKey key;
            // Maps the container address back to its version key, and any address not listed here
            // falls to VersionKeyOther.
            if (address == ConstantTable.Get(145))
                key = MemoryBankAddresses.VersionKey145;
            else if (address == ConstantTable.Get(144))
                key = MemoryBankAddresses.VersionKey144;
            else if (address == ConstantTable.Get(146))
                key = MemoryBankAddresses.VersionKey146;
            else if (address == ConstantTable.Get(159))
                key = MemoryBankAddresses.VersionKey159;
            else if (address == ConstantTable.Get(158))
                key = MemoryBankAddresses.VersionKey158;
            else if (address == ConstantTable.Get(143))
                key = MemoryBankAddresses.VersionKey143;
            else if (address == ConstantTable.Get(160))
                key = MemoryBankAddresses.VersionKey160;
            else if (address == ConstantTable.Get(148))
                key = MemoryBankAddresses.VersionKey148;
            else if (address == ConstantTable.Get(161))
                key = MemoryBankAddresses.VersionKey161;
            else if (address == ConstantTable.Get(13))
                key = MemoryBankAddresses.VersionKey13;
            else if (address == ConstantTable.Get(154))
                key = MemoryBankAddresses.VersionKey154;
            else if (address == ConstantTable.Get(153))
                key = MemoryBankAddresses.VersionKey153;
            else if (address == ConstantTable.Get(142))
                key = MemoryBankAddresses.VersionKey142;
            else if (address == ConstantTable.Get(151))
                key = MemoryBankAddresses.VersionKey151;
            else if (address == ConstantTable.Get(150))
                key = MemoryBankAddresses.VersionKey150;
            else if (address == ConstantTable.Get(152))
                key = MemoryBankAddresses.VersionKey152;
            else if (address == ConstantTable.Get(147))
                key = MemoryBankAddresses.VersionKey147;
            else if (address == ConstantTable.Get(157))
                key = MemoryBankAddresses.VersionKey157;
            else if (address == ConstantTable.Get(149))
                key = MemoryBankAddresses.VersionKey149;
            else if (address == ConstantTable.Get(163))
                key = MemoryBankAddresses.VersionKey163;
            else if (address == ConstantTable.Get(156))
                key = MemoryBankAddresses.VersionKey156;
            else if (address == ConstantTable.Get(164))
                key = MemoryBankAddresses.VersionKey164;
            else
                key = MemoryBankAddresses.VersionKeyOther;
            // Dictionary.Add throws when the key already exists, so each key, VersionKeyOther
            // included, may be produced at most once per build. The stored version is the byte at
            // index ConstantTable.Get(2) of the reply data.
            BankVersions.Add(key, message.Data[ConstantTable.Get(2)]);
        }
        // Runs whether or not the read succeeded, so one failed container does not stop the rest.
        QueueRead();
    }

    /// <summary>
    /// Clears the queue and reports completion when cancellation was requested.
    /// </summary>
    /// <returns>Whether reading must stop.</returns>
    private bool StopIfCancelled()
    {
        CancellationToken token = CancelToken;
        // Without cancellation, the result is whether ConstantTable.Get(2) is nonzero.
        if (!token.IsCancellationRequested)
            return ConstantTable.Get(2) != 0;
        // On cancellation the pending reads are discarded and completion is raised, so subscribers
        // are notified even when reading stops early. BankVersions keeps whatever was read before
        // that point.
        this._keysToRead.Clear();
        CommunicationFinished();
        return ConstantTable.Get(5) != 0;
    }

    /// <summary>
    /// Communications the finished.
    /// </summary>
    private void CommunicationFinished()
    {
        // Copying the delegate to a local keeps the null check and the call on the same delegate
        // if a subscriber detaches in between.
        EventHandler handler = BankVersionsRead;
        if (handler == null)
            return;
        handler(this, new EventArgs());
    }
    #endregion Methods
}
