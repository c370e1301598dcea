/*
 * Reads one memory bank's size and version from a node as a chain of single-byte data container
 * reads. Read resets the results and queues two requests: the extended memory bank location first,
 * then a version location. ReadNextKey sends the head of the queue with OnKeyRead as its callback,
 * and OnKeyRead stores the byte and calls ReadNextKey again, so only one request is outstanding at
 * a time. Done is raised when the queue empties, or when cancellation is seen before a send or in
 * a callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class MemoryBankReader : MemoryBankReaderBase
{
    internal MemoryBankReader(int mb, int subMb)
    {
        _memoryBankId = MemoryBankCodes.GetMemoryBankId(mb, subMb);
        _keysToRead = new Queue<CommunicationMessage>();
    }

    internal override ushort MemoryBankId
    {
        get
        {
            return _memoryBankId;
        }
    }

    internal override MemoryBankVersion Version
    {
        get
        {
            // Pairs the last addressable location with the content version; each stays 0 until its
            // read succeeds.
            return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);
        }
    }

    protected int ContentVersion
    {
        get
        {
            return _memoryBankContentVersion;
        }
    }

    internal override void Read(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        // Kept in fields because ReadNextKey, OnKeyRead and CancelIfRequested need them outside
        // this call.
        _cancellationToken = cancellationToken;
        _memoryBankLastAddressableLocation = 0;
        _memoryBankContentVersion = 0;

        _keysToRead.Clear();

        _node = node;
        _commManager = commManager;

        if (_cancellationToken.IsCancellationRequested)
        {
            base.RaiseDone();
        }
        else
        {
            var messageOne = new CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)MemoryBankCodes.ExtendedMemoryBankLocation,
            }; // Normal reading

            CommunicationMessage messageTwo;

            // The bank whose id equals CommonConstants.MemoryBankIdAndSubId keeps its version at a
            // different address, so only the second request's address changes.
            if (_memoryBankId != CommonConstants.MemoryBankIdAndSubId) // If memory bank is not 255 sub255
            {
                messageTwo = new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)MemoryBankCodes.MemoryBankVersionLocation,
                }; // Version
            }
            else
            {
                messageTwo = new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)MemoryBankCodes.MemoryBankVersionLocationSub255,
                }; // Version (for mem (255 sub255) 
            }

            //Add messages to previously cleared _keysToRead
            _keysToRead.Enqueue(messageOne);
            _keysToRead.Enqueue(messageTwo);

            ReadNextKey();
        }
    }

    private void ReadNextKey()
    {
        CommunicationMessage messageInQueueForReading
            = default(CommunicationMessage);

        if (CancelIfRequested() == false)
        {
            if (_keysToRead.Count > 0)
            {
                messageInQueueForReading = _keysToRead.Dequeue();
                // Requests one byte; the reply comes back through OnKeyRead, which continues the
                // chain.
                _commManager.DataContainerRead(messageInQueueForReading.Node, messageInQueueForReading.DC, messageInQueueForReading.Addr, 1, OnKeyRead);
            }
            else
            {
                base.RaiseDone();
            }
        }
    }

    private void OnKeyRead(CommunicationMessage message)
    {
        if (CancelIfRequested() == false)
        {
            // A failed read stores nothing, so that value stays 0, and the chain still moves on to
            // the next key.
            if (message.Result == CommunicationResult.Success)
            {
                // The reply's address picks which field receives the first data byte.
                if (message.Addr == MemoryBankCodes.ExtendedMemoryBankLocation)
                {
                    _memoryBankLastAddressableLocation = message.Data[0];
                }
                else if (message.Addr == MemoryBankCodes.MemoryBankVersionLocation)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
                else if (message.Addr == MemoryBankCodes.MemoryBankVersionLocationSub255)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
            }

            this.ReadNextKey();
        }
    }

    private bool CancelIfRequested()
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            // Emptying the queue keeps further keys from being sent; Done is raised here instead
            // of by ReadNextKey.
            _keysToRead.Clear();
            base.RaiseDone();
            return true;
        }

        return false;
    }
}
