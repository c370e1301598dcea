/*
 * Reads two one-byte values from a single memory bank, one request at a time. Poll stores the
 * node, manager and token, zeroes both results and queues two read messages. ReadKeysOrMemoryBank
 * sends the next queued read with KeyRequestCompleted as its callback. That callback stores the
 * byte and calls back into ReadKeysOrMemoryBank, so requests are chained and never overlap. When
 * the queue is empty, or the token is cancelled, the base CleanUp is called.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;
using CapabilitiesModule;
using Utility;

namespace CapabilitiesModule
{
    /// <summary>
    /// Reads and stores the ID and version of a single memory bank.
    /// </summary>
    class MemoryBankReader : BankReaderBase
    {
        #region Protected Fields

        /// <summary>
        /// Reads still pending for the current poll, consumed front to back; the queue is cleared
        /// on each Poll and on cancellation.
        /// </summary>
        protected Queue<CommunicationMessage> _keysToRead;

        #endregion

        protected int ContentVersion { get { return _memoryBankContentVersion; } }

        internal override ushort MemoryBankId
        {
            get { return _memoryBankId; }
        }

        /// <summary>
        /// The version of the Memory bank
        /// </summary>
        internal override MemoryBankVersion BankVersion
        {
            // Both values are 0 after Poll and stay 0 if their read does not succeed.
            get { return new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion); }
        }

        internal MemoryBankReader(int mb, int subMb)
        {
            // Computed once from mb and subMb, and used as the DC of every queued read.
            _memoryBankId = AddressCodes.MemBankAddr(mb, subMb);
            _keysToRead = new Queue<CommunicationMessage>();
        }

        /// <summary>
        /// Reads a single VersionedMemoryBank. Reads the current version, plus the LastAddressableLocation and the ContentVersion.
        /// </summary>
        internal override void Poll(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _node = node;
            _commManager = commManager;
            // Reset so that a failed read reports 0 rather than a value left from an earlier poll,
            // and so leftover keys from a cancelled poll are not sent.
            _memoryBankLastAddressableLocation = 0;
            _memoryBankContentVersion = 0;
            _keysToRead.Clear();

            // Cancelled before any request is sent: CleanUp runs at once and nothing is queued.
            if (_cancellationToken.IsCancellationRequested)
            {
                base.CleanUp();
                return;
            }

            // Both branches read TryKeyAddr1 first. The SimpAccessModeTryKeys bank takes its
            // second value from AccessLevelTryKeyAddr1 instead of TryKeyAddr2.
            if (!Equals(_memoryBankId, (ushort)MemBank.SimpAccessModeTryKeys))
            {
                CommunicationMessage key1 = new CommunicationMessage()
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)AddressCodes.TryKeyAddr1
                };

                CommunicationMessage key2 = new CommunicationMessage()
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)AddressCodes.TryKeyAddr2
                };

                _keysToRead.Enqueue(key1);
                _keysToRead.Enqueue(key2);
            }
            else
            {
                CommunicationMessage key1 = new CommunicationMessage()
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)AddressCodes.TryKeyAddr1
                };

                CommunicationMessage message = new CommunicationMessage()
                {
                    Node = _node,
                    DC = _memoryBankId,
                    Addr = (byte)AddressCodes.AccessLevelTryKeyAddr1
                };
                _keysToRead.Enqueue(key1);
                _keysToRead.Enqueue(message);
            }

            // Starts the chain; every later read is sent from KeyRequestCompleted.
            ReadKeysOrMemoryBank();
        }

        private void ReadKeysOrMemoryBank()
        {
            if (ShouldCancelReads())
            {
                return;
            }

            if (_keysToRead.Count > 0)
            {
                CommunicationMessage message = _keysToRead.Dequeue();
                // Requests exactly one byte at the message's address.
                _commManager.DataContainerRead(message.Node, message.DC, message.Addr, 1, new DataCollector.DataChangedHandler(KeyRequestCompleted), null);
            }
            else
            {
                base.CleanUp();
            }
        }

        private void KeyRequestCompleted(CommunicationMessage message)
        {
            if (ShouldCancelReads())
            {
                return;
            }

            // Only a Result of 1 stores data. Any other result leaves that value at 0 and goes on
            // to the next key, so one failed read does not stop the chain.
            if ((int)message.Result == 1)
            {
                if (message.Addr == AddressCodes.TryKeyAddr1)
                {
                    _memoryBankLastAddressableLocation = message.Data[0];
                }
                else if (message.Addr == AddressCodes.TryKeyAddr2)
                {
                    _memoryBankContentVersion = message.Data[0];
                }
                else if (message.Addr == AddressCodes.AccessLevelTryKeyAddr1)
                {
                    // Which second address was queued depends on the bank ID, but either one fills
                    // the content version.
                    _memoryBankContentVersion = message.Data[0];
                }
            }

            // For a normal bank, after the TryKeyAddr2 reply the queue is empty, so this call
            // reaches CleanUp.
            ReadKeysOrMemoryBank();
        }

        /// <summary>
        /// Checked before every send and on every reply. On cancellation it calls CleanUp and
        /// empties the queue so no further read goes out, then returns true so the caller stops.
        /// </summary>
        private bool ShouldCancelReads()
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                base.CleanUp();
                _keysToRead.Clear();
                return true;
            }

            return false;
        }
    }
}
