/*
 * Reads two values from one memory bank on a node through asynchronous data container reads. The
 * first is the bank's last addressable location; the second is its content version for the routing
 * table bank or its content checksum for any other bank, and both end up as the bank's version.
 * Start resets state and queues the two request messages. BeginReadInternal sends the next queued
 * request, and ContinueReadingNetworkMemoryBank, the read callback, stores the first data byte and
 * chains to the next request. Completion is raised through the base class when the queue is empty
 * or when cancellation is seen.
 */
using System;

using NetworkLayout;

using CapabilitiesModule;

class MemoryBankReader : MemoryBankReaderBase
{
    /// <param name="mb">
    /// The memory bank ID to write or read.
    /// </param>
    internal MemoryBankReader(int mb, int subMb)
    {
        // The stored id is the checksum form of the bank and sub-bank pair, and it is also the DC
        // sent in every request.
        _memoryBankId = Constants.ChecksumMemoryBankIdOf( mb, subMb );

        _keysToRead = new System.Collections.Generic.Queue<CommLayerInterface.CommunicationMessage>( );
    }

    internal override ushort MemoryBankId
    {
        get
        {
            return _memoryBankId;
        }
    }

    /// <summary>
    /// This read will return both the last addressable spot as well as the current
    /// version on the bank in one MemoryBankVersion structure
    /// </summary>
    internal override MemoryBankVersion Version
    {
        get
        {
            return new MemoryBankVersion
            (
              _memoryBankLastAddressableLocation,
              _memoryBankContentVersion
            );
        }
    }

    protected int ContentVersion
    {
        get { return _memoryBankContentVersion; }
    }

#region IReader

    internal override void Start( NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken )
    {
        _cancellationToken = cancellationToken;
        _memoryBankLastAddressableLocation = 0;
        _keysToRead.Clear( );
        _commManager = commManager;
        _node = node;
        _memoryBankContentVersion = 0;

        // A read that starts already cancelled completes at once, with location and version left
        // at zero.
        if
        (
          _cancellationToken.IsCancellationRequested
        )
        {
            base.OnReadComplete( );

            return;
        }

        CommLayerInterface.CommunicationMessage lastAddessableLocationCommMessage =
        new CommLayerInterface.CommunicationMessage()
        {
            Node = _node,
            DC = _memoryBankId,
            Addr = (byte) Constants.GetMemoryBankContentLocation
        };

        CommLayerInterface.CommunicationMessage bankContentVersionCommMessage;

        // Only the routing table bank is read at its content version address; every other bank
        // supplies its checksum instead, and both are stored in the same version field.
        if( _memoryBankId == Constants.ChecksumMemoryBankIdOf( (int) HARP.Device.MemoryBank.IdValues.RoutingTable ) )
        {
            bankContentVersionCommMessage =
            new CommLayerInterface.CommunicationMessage()
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte) Constants.GetMemoryBankContentVersion
            };
        }
        else
        {
            bankContentVersionCommMessage =
            new CommLayerInterface.CommunicationMessage( )
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte) Constants.GetMemoryBankContentChecksum
            };
        }

        // Location is queued first, so it is requested before the version or checksum.
        _keysToRead.Enqueue( lastAddessableLocationCommMessage );
        _keysToRead.Enqueue( bankContentVersionCommMessage );

        BeginReadInternal();
    }

    private void BeginReadInternal( )
    {
        CommLayerInterface.CommunicationMessage message = default( CommLayerInterface.CommunicationMessage );
        bool cancel = CheckCancel();

        while( !cancel )
        {
            if( _keysToRead.Count > 0 )
            {
                message = _keysToRead.Dequeue( );
            }
            else
            {
                // NOP, this is the case where the bank version and the last locatoin were already done
                base.OnReadComplete( );
                return;
            }

            // Each request passes an mcr of 1, and the callback uses only Data[0] of the reply.
            byte mcr = 1;

            _commManager.DataContainerRead
            (
                message.Node,
                message.DC,
                message.Addr,
                mcr,
                ContinueReadingNetworkMemoryBank,
                null
            );
            // Returns after a single send; the next request is issued from the callback, so reads
            // run one at a time.
            return;
        }
    }

    private void ContinueReadingNetworkMemoryBank( CommLayerInterface.CommunicationMessage message )
    {
        bool cancel = CheckCancel();

        while( !cancel )
        {
            // A result other than 1 drops this reply without storing anything and moves on to the
            // next queued request, so that value keeps its reset value of zero.
            if( (int) message.Result != 1 )
            {
                BeginReadInternal();
                return;
            }

            if( message.Addr == Constants.GetMemoryBankContentLocation )
            {
                _memoryBankLastAddressableLocation = message.Data[ 0 ];
            }
            else if( message.Addr == Constants.GetMemoryBankContentVersion )
            {
                _memoryBankContentVersion = message.Data[ 0 ];
            }
            else if( message.Addr == Constants.GetMemoryBankContentChecksum )
            {
                _memoryBankContentVersion = message.Data[ 0 ];
            }

            BeginReadInternal();
            return;
        }
    }

    private bool CheckCancel( )
    {
        bool cancel = _cancellationToken.IsCancellationRequested;

        if( cancel )
        {
            // The remaining requests are discarded before completion is raised, so a later
            // BeginReadInternal finds nothing left to send.
            _keysToRead.Clear( );

            base.OnReadComplete( );
        }

        return cancel;
    }
#endregion
}
