/*
 * Reads two one-byte values from a memory bank, its last addressable location and its content
 * version, as a chain of queued reads. ReadMemoryBank resets state, queues the two keys and calls
 * ReadNextKey. Each DataContainerRead callback, OnDataRead, stores the byte and calls ReadNextKey
 * again, so the next read is issued only from the previous read's callback. When the queue is
 * empty, or cancellation is seen, it calls the base's __nd3bff2f46df9d97c71c9e1e2.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Threading;

namespace CapabilitiesModule
{
    internal partial class MemoryBankReader : MemoryBankReaderBase
    {
        internal MemoryBankReader(int mb, int subMb)
        {
            // The id is computed once here and used as the DC of every key this reader queues.
            _memoryBankId = CapabilitiesModule.AddressMap.ly(mb, subMb);
            _keysToRead = new System.Collections.Generic.Queue<CommLayerInterface.CommunicationMessage>();
        }
        internal override UInt16 MemoryBankId
        {
            get
            {
                return _memoryBankId;
            }
        }
        internal override CapabilitiesModule.MemoryBankVersion VersionInfo
        {
            get
            {
                return new CapabilitiesModule.MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);
            }
        }
        protected int ContentVersion
        {
            get
            {
                return _memoryBankContentVersion;
            }
        }
        internal override void ReadMemoryBank(NetworkLayout.NetworkNode node, CommLayer.ICommunicationManager commManager, System.Threading.CancellationToken cancellationToken)
        {
            // Zeroing both values first means a bank whose reads fail or are skipped reports zero
            // for them, rather than values left from an earlier read.
            _cancellationToken = cancellationToken;
            _memoryBankContentVersion = Byte.MinValue;
            _node = node;
            _commManager = commManager;
            _keysToRead.Clear();
            _memoryBankLastAddressableLocation = Byte.MinValue;
            if (_cancellationToken.IsCancellationRequested)
            {
                base.__nd3bff2f46df9d97c71c9e1e2();
                return;
            }
            var key = new CommLayerInterface.CommunicationMessage
            {
                Node = _node,
                DC = _memoryBankId,
                Addr = (byte)CapabilitiesModule.AddressMap.aeo,
            };
            CommLayerInterface.CommunicationMessage versionKey;
            // Only the bank whose id equals aar(131) reads its version from aeq; every other bank
            // uses aep, and OnDataRead stores either result into the content version.
            if (_memoryBankId == CapabilitiesModule.ValueProvider.aar(131))
            {
                versionKey = new CommLayerInterface.CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)CapabilitiesModule.AddressMap.aeq,
                };
            }
            else
            {
                versionKey = new CommLayerInterface.CommunicationMessage
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)CapabilitiesModule.AddressMap.aep,
                };
            }
            // Queue order sets read order: the location at aeo is read first, then the version.
            _keysToRead.Enqueue(key);
            _keysToRead.Enqueue(versionKey);
            ReadNextKey();
            return;
        }
        private void ReadNextKey()
        {
            if (IsCancelled())
            {
                return;
            }
            if (_keysToRead.Count > Byte.MinValue)
            {
                CommLayerInterface.CommunicationMessage outstandingKey;
                outstandingKey = _keysToRead.Dequeue();
                // Each read asks for one byte; the callback, not this method, continues the chain.
                _commManager.DataContainerRead(outstandingKey.Node, outstandingKey.DC, outstandingKey.Addr, 1, OnDataRead, null);
            }
            else
            {
                base.__nd3bff2f46df9d97c71c9e1e2();
            }
            return;
        }
        private void OnDataRead(CommLayerInterface.CommunicationMessage message)
        {
            if (IsCancelled())
            {
                return;
            }
            // Only a result of 1 stores data. Any other result still moves on to the next key,
            // leaving that field at zero.
            if ((int)message.Result == 1)
            {
                switch (message.Addr)
                {
                    case (byte)CapabilitiesModule.AddressMap.aeo:
                        // Only the first byte of Data is used.
                        _memoryBankLastAddressableLocation = message.Data[Byte.MinValue];
                        break;
                    case (byte)CapabilitiesModule.AddressMap.aep:
                        _memoryBankContentVersion = message.Data[Byte.MinValue];
                        break;
                    case (byte)CapabilitiesModule.AddressMap.aeq:
                        _memoryBankContentVersion = message.Data[Byte.MinValue];
                        break;
                    default:
                        break;
                }
            }
            ReadNextKey();
            return;
        }
        private bool IsCancelled()
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                // Clearing the queue keeps any later ReadNextKey call from issuing more reads.
                _keysToRead.Clear();
                base.__nd3bff2f46df9d97c71c9e1e2();
                return true;
            }
            // Compares two equal values, so this is always false.
            return byte.MinValue != Byte.MinValue;
        }
    }
}
