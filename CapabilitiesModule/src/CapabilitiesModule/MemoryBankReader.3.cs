/*
 * Reads two single-value keys of one memory bank through the communication manager: the bank's
 * last addressable location and its content version. QueueReads clears earlier results and queues
 * both requests. ReadNextKey then sends them one at a time, and each reply's callback stores its
 * value and sends the next. Completion is raised when the queue empties, or at once when
 * cancellation is seen before queuing, before a send or on a reply.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Threading;

namespace CapabilitiesModule
{
    internal class MemoryBankReader : MemoryBankReaderBase
    {
        internal MemoryBankReader(int mb, int subMb)
        {
            // The bank and sub-bank numbers are combined into the single ushort id that every
            // request uses as its data container.
            _memoryBankId = MemoryBankIds.Compose(mb, subMb);
            _keysToRead = new System.Collections.Generic.Queue<CommunicationMessage>();
        }

        internal override ushort MemoryBankId
        {
            get
            {
                return _memoryBankId;
            }
        }

        internal override MemoryBankVersion CurrentVersion
        {
            get
            {
                return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);
            }
        }

        protected int ContentVersionNumber
        {
            get
            {
                return _memoryBankContentVersion;
            }
        }

        internal override void QueueReads(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _node = node;
            _commManager = commManager;
            // These are zeroed so that a key whose read fails reports 0 rather than a value from
            // an earlier run.
            _memoryBankLastAddressableLocation = 0;
            _memoryBankContentVersion = 0;
            _keysToRead.Clear();
            
            if (!_cancellationToken.IsCancellationRequested)
            {
                CommunicationMessage indexMessage = new CommunicationMessage()
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = MemoryBankIds.IndexAddress
                };

                // One bank id, matched through ProtocolValues, keeps its content version at the
                // alternate address, and every other bank uses the standard address.
                CommunicationMessage contentVersionMessage = 
                    _memoryBankId == ProtocolValues.GetValue(120) ?
                    new CommunicationMessage()
                    {
                        Node = _node,
                        DC = _memoryBankId,
                        Addr = MemoryBankIds.AlternateContentVersionAddress
                    } :
                    new CommunicationMessage()
                    {
                        Node = _node,
                        DC = _memoryBankId,
                        Addr = MemoryBankIds.ContentVersionAddress
                    };

                // The index is queued first, and the reads run strictly one after another, since
                // the second is sent only from the first reply's callback.
                _keysToRead.Enqueue(indexMessage);
                _keysToRead.Enqueue(contentVersionMessage);
                ReadNextKey();
            }
            else
            {
                base.OnReadCompleted();
            }
        }

        private void ReadNextKey()
        {
            if (StopIfCancelled())
            {
                return;
            }
            else if (_keysToRead.Count > 0)
            {
                CommunicationMessage message = _keysToRead.Dequeue();
                _commManager.DataContainerRead(message.Node, message.DC, message.Addr, 1, OnKeyRead);
            }
            else
            {
                base.OnReadCompleted();
            }    
        }

        private void OnKeyRead(CommunicationMessage message)
        {
            if (StopIfCancelled())
            {
                return;
            }

            // Data[0] is stored only when the result's numeric value is 1. Any other result leaves
            // the field at its reset value, and reading moves on to the next key.
            if((int)message.Result == 1)
            {
                if (message.Addr == MemoryBankIds.IndexAddress)
                {
                    _memoryBankLastAddressableLocation = message.Data[0];
                }
                else if (message.Addr == MemoryBankIds.ContentVersionAddress)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
                else if (message.Addr == MemoryBankIds.AlternateContentVersionAddress)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
            }

            ReadNextKey();
        }

        private bool StopIfCancelled()
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                // The queue is emptied so that no unsent key is requested after completion has
                // been raised.
                _keysToRead.Clear();
                base.OnReadCompleted();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
