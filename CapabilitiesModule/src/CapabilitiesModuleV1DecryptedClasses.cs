using System;
using System.Collections.Generic;

using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using System.Threading;

#region GeneralReaders
internal class MemoryBankReader
    : MemoryBankReaderBase
{
    internal MemoryBankReader(int mb, int subMb
        )
    {
        // This id is sent as the DC of every request made for this bank.
        _memoryBankId = MemoryBankIds.GetTypeFromMB(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    internal override ushort MemoryBankId { get { return _memoryBankId; } }

    internal override MemoryBankVersion BankVersion
    {
        get
        {
            // This uses the protected member fields to set the return versions 
            // directly, since the memory bank version info
            // is pulled from different places.
            return new MemoryBankVersion(_memoryBankLastAddressableLocation,_memoryBankContentVersion);
        }
    }

    protected int ContentVersion
    {
        get 
        {
            return _memoryBankContentVersion;
        }
    }

    internal override void Read(NetworkNode node, ICommunicationManager commManager,
        CancellationToken cancellationToken
        )
    {
        // Set the cancellation token.
        _cancellationToken = cancellationToken;

        // Set the node and communication manager, and reset what was read before.
        _node = node;
        _commManager = commManager;
        // Reset both values so that a request that fails on a repeated Read leaves 0 instead of
        // the previous value.
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;
        _keysToRead.Clear();

        // When cancelled before any request is queued, processing completes right away and the
        // version stays 0, 0.
        if (_cancellationToken.IsCancellationRequested)
        {
            base.StartProcessingRequests();
            return;
        }

        // Set up the communication objects and read them:
        // the last addressable location of the memory bank and
        // the version of the content it describes.
        CommunicationMessage message = new CommunicationMessage() 
        { Node = _node, 
            DC = _memoryBankId, 
            Addr = (byte)MemoryBankIds.LastAddressableLocation
        };

        CommunicationMessage contentMessage;

        // Next, check to see if the object is an IAV
        if (_memoryBankId == ProtocolCodes.GetCode(136))
        {
            // Create the messages 
            contentMessage = new CommunicationMessage()
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBankIds.ObjectStaticMainContent
            };
        }
        else
        {
            // Create the messages 
            contentMessage = new CommunicationMessage()
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBankIds.ObjectContent
            };
        }

        // The last addressable location is queued first and the content version second. Requests
        // go out one at a time, in this order.
        _keysToRead.Enqueue(message);
        _keysToRead.Enqueue(contentMessage);

        StartProcessingRequests();
    }

    private void StartProcessingRequests()
    {
        // Test for cancellation
        if (IsCancelled())
        {
            // IsCancelled has already emptied the queue and completed processing, so nothing is
            // left to do here.
            return;
        }
        // Check whether there are more requests to do,
        // and if there aren't call the end function on the
        // base class
        if (_keysToRead.Count > 0)
        {
            CommunicationMessage message = _keysToRead.Dequeue();

            // Only one request is outstanding at a time. The next one is sent only from
            // ProcessResult, when this one's result arrives.
            _commManager.DataContainerRead(message.Node, message.DC, message.Addr,
                1, ProcessResult, null);
        }
        else
        {
            // Call the base functionality to complete processing
            base.StartProcessingRequests();
        }
    }

    private void ProcessResult(CommunicationMessage message)
    {
        if (IsCancelled())
        {
            // A result that arrives after cancellation is dropped and not stored.
            return;
        }

        // A failed request leaves its value at the 0 set in Read. The remaining requests still
        // run.
        if (message.Result != CommunicationManager.CommunicationResult.Success)
        {
            // Move on to the next request.
            StartProcessingRequests();
            return;
        }

        // Otherwise, if things worked  like we planned, process the result
        // set the appropriate fields.
        if (message.Addr == (byte)MemoryBankIds.LastAddressableLocation)
        {
            // Only the first data byte is used, matching the length of 1 given in the request.
            _memoryBankLastAddressableLocation = message.Data[0];
        }
        else if (message.Addr == (byte)MemoryBankIds.ObjectContent)
        {
            _memoryBankContentVersion = message.Data[0];
        }
        else if (message.Addr == (byte)MemoryBankIds.ObjectStaticMainContent)
        {
            // Only one of the two content addresses is requested for a bank, so both can write the
            // same field.
            _memoryBankContentVersion = message.Data[0];
        }

        StartProcessingRequests();
    }

    // Convenience function for cancellation checks
    private bool IsCancelled()
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            // Drop the pending requests and complete processing.
            _keysToRead.Clear();
            base.StartProcessingRequests();
            return true;
        }
        return false;
    }
}

/// <summary>
/// Subclass for instances where the memorybank version
/// is the same as the content version.
/// </summary>
internal class FixedVersionBankReader
    : MemoryBankReader
{
    #region Constructors
    internal FixedVersionBankReader(int mb, int subMb)
        : base(mb, subMb)
    {
    }
    #endregion

    internal override MemoryBankVersion BankVersion
    {
        get
        {
            // The content version goes in the first position and the second is always 0.
            return new MemoryBankVersion(ContentVersion, 0);
        }
    }
}

/// <summary>
/// This class reads a set of memory banks; the readers for the
/// memory banks are specified while the class is being constructed.
/// </summary>
internal class MemoryBankReaderGroup
    : MemoryBankReaderBase
{

    #region Constructors
    /// <summary>
    /// Constructor will initialize member structures
    /// </summary>
    internal MemoryBankReaderGroup(params MemoryBankReaderBase[] readers)
    {
        _readerList = new List<MemoryBankReaderBase>();

        _memoryBanksRead = new List<Tuple<ushort, MemoryBankVersion>>();

        // Add the member readers to the list
        _readerList.AddRange(readers);

        // Wire up the events of the member readers to the ReaderCompleted event handler,
        // which is the internal method touching _readersRead.
        _readerList.ForEach(r => r.ReadingCompleted += OnReaderRead);
    }
    #endregion

    internal override ushort MemoryBankId
    {
        get
        {
            return _memoryBanksRead[_readersRead].Item1;
        }
    }

    internal override MemoryBankVersion BankVersion
    {
        get
        {
            return _memoryBanksRead[_readersRead].Item2;
        }
    }

    internal List<Tuple<ushort, MemoryBankVersion>> MemoryBanksRead
    {
        get
        {
            return _memoryBanksRead;
        }
    }
    /// <summary>
    /// Start reading, based on the input parameters.
    /// </summary>
    internal override void Read(NetworkNode node, ICommunicationManager commManager,
        CancellationToken cancellationToken
        )
    {
        // Reset the results.
        _readersRead = 0;
        // Clear the results so that a repeated Read starts from an empty list.
        _memoryBanksRead.Clear();

        // Start the reading of all member readers.
        _readerList.ForEach(r => r.Read(node, commManager, cancellationToken));
    }

    /// <summary>
    /// This event handler exists to update the _readersRead member and
    /// to record the memory bank version read by each member reader.
    /// When all readers are done, processing is completed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventArgs"></param>
    private void OnReaderRead(object sender, EventArgs eventArgs)
    {
        // Save the memorybank version and ID
        MemoryBankReaderBase reader = (MemoryBankReaderBase)sender;
        _memoryBanksRead.Add(new Tuple<ushort, MemoryBankVersion>(reader.MemoryBankId, 
         reader.BankVersion));

        // Each completion is recorded against the reader that raised it. Processing completes once, when
        // every reader has recorded an entry.
        if (_memoryBanksRead.Count == _readerList.Count)
        {
            StartProcessingRequests();
        }

        // This is incremented after completion has been signalled, so during that call it still
        // indexes the last entry.
        _readersRead += 1;
    }
}
#endregion
