using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Threading;
using H = Common.CommandLineArgumetsID;

namespace CapabilitiesModule
{
    /// <summary>
    /// This class is designed to handle the memory bank READ operation.
    /// It is an exclusive implementation of a generic interface for reading memory banks. 
    /// This implementation is exclusively for READ operations from a conscious memory bank which means
    /// that memory bank must return DC ACK on READ command.
    /// The bank version is received in a array of bytes, where:
    /// [0] - identification of last addressable memory block ; [1] identification of conscious memory version
    /// </summary>
    internal class MemoryBankReader : ReaderBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="mb">Main memory bank</param>
        /// <param name="subMb">Submemory bank</param>
        internal MemoryBankReader(int mb, int subMb)
        {
            // The main bank and the submemory bank are packed into one 16-bit identifier, which is
            // also sent as the data container of every request.
            _memoryBankId = MemoryBankCodes.Uint16MbAndSubMbTo16BitNumber(mb, subMb);
            _keysToRead = new Queue<CommunicationMessage>();
        }

        /// <summary>
        /// Overrided property for memory bank read
        /// </summary>
        internal override ushort BankId
        {
            get
            {
                return _memoryBankId;
            }
        }

        /// <summary>
        /// Overrided property for memory version bank reading
        /// </summary>
        internal override MemoryBankVersion BankVersion
        {
            get
            {
                return new MemoryBankVersion
                         (_memoryBankLastAddressableLocation,
                         _memoryBankContentVersion);
            }
        }

        /// <summary>
        /// Protected helper property for getting _memoryBankContentVersion
        /// </summary>
        protected int ContentVersion
        {
            get
            {
                return _memoryBankContentVersion;
            }
        }

        /// <summary>
        /// Overrided method for starting reading process
        /// It enqueues necesary keys to queue and starts readig process
        /// </summary>
        /// <param name="node">Node for readinng bank memory</param>
        /// <param name="commManager">Communication manager interface</param>
        /// <param name="cancellationToken">Cancellation token for reading process</param>
        internal override void Begin(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _node = node;
            _commManager = commManager;
            // Begin resets the values and the queue so the same reader can be started again
            // without carrying over results from an earlier run.
            _memoryBankLastAddressableLocation = 0;
            _memoryBankContentVersion = 0;
            _keysToRead.Clear();
            // With a token that is already cancelled, reading finishes without any request being
            // sent.
            if (_cancellationToken.IsCancellationRequested)
            {
                base.OnReadingFinished();
                return;
            }
            CommunicationMessage lastAddressableBlockMessage = new CommunicationMessage { Node = _node, DC = _memoryBankId, Addr = (byte)MemoryBankCodes.MemoryReadLocation };
            CommunicationMessage contentVersionMessage;
            // The maintenance submemory of the backoffice bank holds its content version at a
            // different address than every other bank.
            if (_memoryBankId == MemoryBankCodes.Uint16MbAndSubMbTo16BitNumber(H.BackofficeMB, H.SubmemoryBankMaintenanceBackoffice))
            {
                contentVersionMessage = new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)MemoryBankCodes.ContentVersionMaintainance
                };
            }
            else
            {
                contentVersionMessage = new CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)MemoryBankCodes.ContentVersionSystemOperation
                };
            }
            // The last addressable block is requested first and the content version second, and
            // only one request is out at a time.
            _keysToRead.Enqueue(lastAddressableBlockMessage);
            _keysToRead.Enqueue(contentVersionMessage);
            EnqueueNext();
        }

        /// <summary>
        /// Messages are being dequeued and sent to communication manager.
        /// DataChangedHandler is called when the requested data arrives.
        /// When no message is left, reading is finished.
        /// </summary>
        private void EnqueueNext()
        {
            // The loop body runs at most once. It sends one request and breaks, finishes when the
            // queue is empty, or stops because IsCancelled has already finished reading.
            while (!IsCancelled())
            {
                if (_keysToRead.Count > 0)
                {
                    var currentKey = _keysToRead.Dequeue();
                    // One byte is read, and the reply arrives in DataChangedHandler, which sends
                    // the next request.
                    _commManager.DataContainerRead(currentKey.Node, currentKey.DC, currentKey.Addr, 1, DataChangedHandler, null);
                    break;
                }
                else
                {
                    base.OnReadingFinished();
                    return;
                }
            }
        }

        /// <summary>
        /// This method is called when data is received.
        /// </summary>
        /// <param name="message">Message which contains data we requested</param>
        private void DataChangedHandler(CommunicationMessage message)
        {
            // After cancellation a late reply is dropped and no further request is sent.
            if (IsCancelled())
            {
                return;
            }
            // Only a result of 1 stores data. Any other result leaves the value at 0, and the next
            // key is still requested, so a failed read does not stop the chain.
            if ((int)message.Result == 1)
            {
                if (message.Addr == MemoryBankCodes.MemoryReadLocation)
                {
                    // Only the first byte of the reply data is used.
                    _memoryBankLastAddressableLocation = message.Data[0];
                }
                else if (message.Addr == MemoryBankCodes.ContentVersionSystemOperation)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
                else if (message.Addr == MemoryBankCodes.ContentVersionMaintainance)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
            }
            EnqueueNext();
        }

        /// <summary>
        /// Checks whether reading was cancelled. On cancellation the pending keys are dropped
        /// and reading is finished.
        /// </summary>
        /// <returns>True if reading was cancelled</returns>
        private bool IsCancelled()
        {
            if (!_cancellationToken.IsCancellationRequested)
            {
                return false;
            }
            // Pending keys are dropped so that no later reply leads to another request.
            _keysToRead.Clear();
            base.OnReadingFinished();
            return true;
        }
    }

    /// <summary>
    /// Memory bank reader whose version consists of the content version only.
    /// </summary>
    internal class ContentVersionReader : MemoryBankReader
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="mb">Main memory bank</param>
        /// <param name="subMb">Submemory bank</param>
        internal ContentVersionReader(int mb, int subMb) : base(mb, subMb)
        {
        }

        /// <summary>
        /// Version made of the content version read from the memory bank
        /// </summary>
        internal override MemoryBankVersion BankVersion
        {
            get
            {
                // The content version takes the first place and the second place is 0, so a
                // content version of 7 gives a version of (7, 0).
                return new MemoryBankVersion(ContentVersion, 0);
            }
        }
    }
}
