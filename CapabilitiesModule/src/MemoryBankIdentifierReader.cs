using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// @brief Reads the memory bank of a given identifier from the node.
/// </summary>
internal class MemoryBankReader : MemoryBankReaderBase
{
    #region Private Members

    /// <summary>
    /// @brief Constructs a memory bank identifier reader.
    /// </summary>
    /// <param name="mb">The memory bank.</param>
    /// <param name="subMb">The submb</param>
    internal MemoryBankReader(int mb, int subMb)
    {
        _memoryBankId = (ushort)MemoryAddresses.MakeMemoryBank(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }
    #endregion
    /******************/
    /***** PUBLIC *****/
    /******************/
    #region Public Methods

    /// <summary>
    /// @brief Gets the memory bank id being read.
    /// </summary>
    internal override ushort MemoryBankId
    {
        get { return _memoryBankId; }
    }

    /// <summary>
    /// @brief Gets the memory bank version being read.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
    }

    /// <summary>
    /// @brief Gets the content version read from the memory bank.
    /// </summary>
    protected int ContentVersion
    {
        get { return _memoryBankContentVersion; }
    }

    /// <summary>
    /// @brief Reads the version of the memory bank from the node.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    /// <param name="commManager">The comm manager to read with.</param>
    internal override void StartReading(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _cancellationToken = cancellationToken;
        _commManager = commManager;
        _node = node;

        // Reset so that a cancelled or failed read reports 0 rather than values left over from an
        // earlier run.
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;


        // Need to read two sets of things.
        // 1. The ##SYS (Memory Map) system configuration key to see how many memory banks there are.
        // 2. The ##ID (Memory Bank ID) system configuration key for each memory bank.
        _keysToRead.Clear();


        if (_cancellationToken.IsCancellationRequested)
        {
            // If cancelled, just raise the event. Need to check because the below code actually queues up a request to do the read.
            base.ReadMemoryBankVersion();
            return;
        }

        CommunicationMessage memoryMapID = new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)MemoryAddresses.MEMORY_MAP
        };


        // Bank MB_401 takes its ID from the version 3.1 address, and every other bank uses
        // MEMORY_BANK_ID.
        CommunicationMessage memoryBankID = _memoryBankId == (byte)MemoryBanks.MB_401 ? new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)MemoryAddresses.MEMORY_BANK_ID_VER_3_1
        } : new CommunicationMessage
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte)MemoryAddresses.MEMORY_BANK_ID


        };

        // The memory map read goes first and the bank ID read second; each read is issued only
        // from the previous read's callback, so the reads never overlap.
        _keysToRead.Enqueue(memoryMapID);
        _keysToRead.Enqueue(memoryBankID);

        ReadNextKey();
    }

    #endregion

    /*******************/
    /***** PRIVATE *****/
    /*******************/
    #region Private Methods

    /// <summary>
    /// @brief Pops the next memory bank key to read from the list, and performs the read.
    /// </summary>
    private void ReadNextKey()
    {
        if (!ShouldContinue())
            return;

        if (_keysToRead.Count > 0)
        {
            CommunicationMessage nextRead = _keysToRead.Dequeue();
            // Reads a single byte, which HandleReadResult stores from Data[0].
            _commManager.DataContainerRead(nextRead.Node, nextRead.DC, (byte)nextRead.Addr, sizeof(byte), HandleReadResult, null);
        }
        else
        {
            // We should now know all our necessary information
            base.ReadMemoryBankVersion();
        }
    }

    /// <summary>
    /// @brief Inspects the results of the read and stores memory banks if possible.
    /// </summary>
    /// <param name="message">The result of the read.</param>
    private void HandleReadResult(CommunicationMessage message)
    {
        if (!ShouldContinue())
            return;

        // A failed read leaves its field at the 0 set in StartReading.
        if (message.Result != Result.OK)
        {
            // If a read fails, skip it and move on to the next key
            ReadNextKey();
            return;
        }

        if (message.Addr == MemoryAddresses.MEMORY_MAP)
        {
            // Store the last allowable memory bank id.
            _memoryBankLastAddressableLocation = message.Data[0];
        }
        else if (message.Addr == MemoryAddresses.MEMORY_BANK_ID)
        {
            _memoryBankContentVersion = message.Data[0];
        }
        else if (message.Addr == MemoryAddresses.MEMORY_BANK_ID_VER_3_1)
        {
            _memoryBankContentVersion = message.Data[0];
        }

        // Now check for more
        ReadNextKey();
    }

    /// <summary>
    /// @brief Checks whether we should continue; when cancelled, clears pending reads and reports completion.
    /// </summary>
    /// <returns>true if we should keep going, false if we should bail.</returns>
    private bool ShouldContinue()
    {
        if (!_cancellationToken.IsCancellationRequested) return true;

        // Pending reads are dropped so that no further request is issued after cancellation is
        // seen.
        _keysToRead.Clear();
        base.ReadMemoryBankVersion();
        return false;
    }
    #endregion
}

/// <summary>
/// @brief Reports the content version as the memory bank version.
/// </summary>
internal class ContentVersionMemoryBankReader : MemoryBankReader
{
    /// <summary>
    /// @brief Constructs a content version memory bank reader.
    /// </summary>
    /// <param name="mb">The mb</param>
    /// <param name="subMb">The sub mb</param>
    internal ContentVersionMemoryBankReader(int mb, int subMb) : base(mb, subMb)
    {
    }

    /// <summary>
    /// @brief Gets the memory bank version.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion
    {
        get
        {
            // The content version is passed in the slot that the base reader fills with the last
            // addressable location, and the second value is always 0.
            return new MemoryBankVersion(ContentVersion, 0);
        }
    }
}

/// <summary>
/// @brief Runs several memory bank readers and collects their results.
/// </summary>
internal class CompositeMemoryBankReader : MemoryBankReaderBase
{
    #region Private Members

    /// <summary>
    /// @brief Constructs the memory bank iterator.
    /// </summary>
    /// <param name="readers">The readers to run.</param>
    internal CompositeMemoryBankReader(params MemoryBankReaderBase[] readers)
    {
        _readerList = new List<MemoryBankReaderBase>();
        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

        _readerList.AddRange(readers);

        // Collect each reader's result as it completes
        _readerList.ForEach((r) => r.ReadComplete += OnReaderReadComplete);
    }
    #endregion
    /******************/
    /***** PUBLIC *****/
    /******************/
    #region Public Methods

    /// <summary>
    /// @brief Gets the last memory bank id read.
    /// </summary>
    internal override ushort MemoryBankId
    {
        // Valid only while _readersRead is below the number of stored entries, which holds during
        // a reader's completion handler.
        get { return _memoryBanksRead[_readersRead].Item1; }
    }

    /// <summary>
    /// @brief Gets the version of the last memory bank read.
    /// </summary>
    internal override MemoryBankVersion MemoryBankVersion
    {
        get { return _memoryBanksRead[_readersRead].Item2; }
    }

    /// <summary>
    /// @brief Gets an ordered list of all the memory banks read.
    /// </summary>
    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
    {
        get { return _memoryBanksRead; }
    }

    /// <summary>
    /// @brief Starts the iteration process.
    /// </summary>
    internal override void StartReading(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        // Clearing and rewinding lets the same composite be run again and start from the first
        // reader.
        _memoryBanksRead.Clear();
        _readersRead = 0;

        // All readers are started together on the same node and comm manager, and each reports
        // back through its own ReadComplete event.
        _readerList.ForEach((r) => r.StartReading(node, commManager, cancellationToken));
    }
    #endregion

    /*******************/
    /***** PRIVATE *****/
    /*******************/
    #region Private Methods

    /// <summary>
    /// @brief Stores the result of the reader that just completed.
    /// </summary>
    private void OnReaderReadComplete(object sender, EventArgs eventArgs)
    {
        // The result is taken from the reader that raised the event, so entries are stored in
        // completion order and each matches the reader it came from.
        MemoryBankReaderBase reader = (MemoryBankReaderBase)sender;
        lock (_memoryBanksRead)
        {
            _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId,
                reader.MemoryBankVersion));

            // Completion is raised before the increment so that, while handlers run, _readersRead
            // still indexes the last stored entry, which is the entry the MemoryBankId and
            // MemoryBankVersion getters return.
            if (_memoryBanksRead.Count.Equals(_readerList.Count))
                base.ReadMemoryBankVersion();

            _readersRead++;
        }
    }
    #endregion
}
