/*
 * Reads version information of memory banks through a communication manager, one byte per
 * location. SingleBankReader queues two one-byte reads for its bank and sends them one at a time.
 * Each reply stores its byte and triggers the next read, and base.StartRead is called when the
 * queue empties or cancellation is seen. FixedVersionBankReader reuses that sequence but reports
 * the values in a different shape. CompositeBankReader starts several readers and collects an id
 * and version pair from each as its ReadCompleted handler runs, calling base.StartRead once all
 * have reported.
 */
using CapabilitiesModule;
using System;
using System.Collections.Generic;

/// <summary>
/// Reads the last addressable location and the content version of a single memory bank
/// </summary>
internal class SingleBankReader : MemoryBankReader
{
    #region Members

    /// <summary>
    /// Built from the bank and sub-bank numbers by BankAddressing.mf and sent as DC on every read.
    /// </summary>
    private ushort _memoryBankId;
    private Queue<CommLayerInterface.CommunicationMessage> _keysToRead;
    private System.Threading.CancellationToken _cancellationToken;
    private NetworkLayout.NetworkNode _node;
    private CommLayer.ICommunicationManager _commManager;
    /// <summary>
    /// Both hold Data[0] of a reply, so 0 to 255, and stay 0 when a read fails or is cancelled
    /// because ReadMemoryBank resets them first.
    /// </summary>
    private int _memoryBankLastAddressableLocation;
    private int _memoryBankContentVersion;

    #endregion

    #region Constructors

    internal SingleBankReader(int mb, int subMb)
    {
        _memoryBankId = BankAddressing.mf(mb, subMb);
        _keysToRead = new Queue<CommLayerInterface.CommunicationMessage>();
    }

    #endregion

    #region Properties

    internal override ushort MemoryBankId { get { return _memoryBankId; } }

    internal override MemoryBankVersion MemoryBankVersionInfo { get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); } }

    protected int ContentVersion { get { return _memoryBankContentVersion; } }

    #endregion

    #region Public Methods

    internal override void ReadMemoryBank(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;

        _node = node;
        _commManager = commManager;

        _memoryBankContentVersion = 0;
        _memoryBankLastAddressableLocation = 0;

        _keysToRead.Clear();

        // A token that is already cancelled skips all reads and goes straight to StartRead with
        // both values at 0.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.StartRead();
            return;
        }

        // Add read operations in the same order
        // we will process the results

        CommLayerInterface.CommunicationMessage keyOne = new CommLayerInterface.CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (byte)BankAddressing.aet };
        // Bank ProtocolConstants.aaw(136) reads its version from location aev, and every other
        // bank reads it from aeu.
        CommLayerInterface.CommunicationMessage capVersionKey = (_memoryBankId != ProtocolConstants.aaw(136)) ?
            new CommLayerInterface.CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (byte)BankAddressing.aeu } :
            new CommLayerInterface.CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (byte)BankAddressing.aev };

        _keysToRead.Enqueue(keyOne);
        _keysToRead.Enqueue(capVersionKey);
        CommunicationMessagesProcessing();
    }

    private void CommunicationMessagesProcessing()
    {
        if (IsCancelled())
        {
            return;
        }
        if (_keysToRead.Count > 0)
        {
            CommLayerInterface.CommunicationMessage key = _keysToRead.Dequeue();
            // The callback is the message overload below, which calls back into this method, so
            // each read is sent only after the previous one has answered.
            _commManager.DataContainerRead(key.Node, key.DC, key.Addr, (byte)1, CommunicationMessagesProcessing, null);
            return;
        }
        base.StartRead();
    }

    private void CommunicationMessagesProcessing(CommLayerInterface.CommunicationMessage message)
    {
        if (IsCancelled())
        {
            return;
        }
        // Only Result 1 stores the byte; any other result leaves the field unchanged and the chain
        // still moves on.
        if ((int)message.Result == 1)
        {
            if (message.Addr == BankAddressing.aet) { _memoryBankLastAddressableLocation = message.Data[0]; }
            else if (message.Addr == BankAddressing.aeu) { _memoryBankContentVersion = message.Data[0]; }
            else if (message.Addr == BankAddressing.aev) { _memoryBankContentVersion = message.Data[0]; }
        }
        CommunicationMessagesProcessing();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Runs at the start of each step, and the caller returns without sending another read, so a
    /// cancelled chain ends here with StartRead called once.
    /// </summary>
    private bool IsCancelled()
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            _keysToRead.Clear();
            base.StartRead();
            return true;
        }
        return false;
    }

    #endregion
}

/// <summary>
/// Reads a single memory bank and reports its content version with a zero second part
/// </summary>
internal class FixedVersionBankReader : SingleBankReader
{
    #region Constructors

    internal FixedVersionBankReader(int mb, int subMb) : base(mb, subMb) { }

    #endregion

    #region Properties

    /// <summary>
    /// Example: last addressable 5 and content version 3 give (3, 0) here, where SingleBankReader
    /// gives (5, 3).
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersionInfo { get { return new MemoryBankVersion(ContentVersion, 0); } }

    #endregion
}

/// <summary>
/// Runs a group of memory bank readers and collects their results
/// </summary>
internal class CompositeBankReader : MemoryBankReader
{
    #region Members

    private List<MemoryBankReader> _readerList;
    private List<Tuple<ushort, MemoryBankVersion>> _memoryBanksRead;
    /// <summary>
    /// Index into _memoryBanksRead used by MemoryBankId and MemoryBankVersionInfo, raised after
    /// each completion.
    /// </summary>
    private int _readersRead;

    #endregion

    #region Constructors

    internal CompositeBankReader(params MemoryBankReader[] readers)
    {
        _readerList = new List<MemoryBankReader>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

        _readerList.AddRange(readers);
        _readerList.ForEach(RegisterReader);
    }

    #endregion

    #region Properties

    internal override ushort MemoryBankId { get { return _memoryBanksRead[_readersRead].Item1; } }

    internal override MemoryBankVersion MemoryBankVersionInfo { get { return _memoryBanksRead[_readersRead].Item2; } }

    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead { get { return _memoryBanksRead; } }

    #endregion

    #region Public Methods

    internal override void ReadMemoryBank(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken)
    {
        _readersRead = 0;
        _memoryBanksRead.Clear();
        // All children are started before any result arrives; with no readers nothing starts and
        // StartRead is never reached.
        _readerList.ForEach(r => r.ReadMemoryBank(node, commManager, cancellationToken));
    }

    #endregion

    #region Private Methods

    private void ReadCompleted(object sender, EventArgs eventArgs)
    {
        // Results are taken from the sender, so readers may complete in any order.
        var reader = (MemoryBankReader)sender;
        _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId, reader.MemoryBankVersionInfo));

        // StartRead runs while _readersRead still equals the index of the entry just added, so
        // MemoryBankId and MemoryBankVersionInfo read that entry; with three readers, the third
        // completion sees index 2.
        if (_memoryBanksRead.Count.Equals(_readerList.Count))
        {
            base.StartRead();
        }

        _readersRead ++;
    }

    private void RegisterReader(MemoryBankReader r)
    {
        // Subscribed once in the constructor, so the same handler serves every later
        // ReadMemoryBank call.
        r.ReadCompleted += ReadCompleted;
    }
    #endregion
}
