using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using static CommLayer.DataCollector;
using CommLayerInterface;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;
using Utility.Types;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript : IFeatureScript
    {
        public abstract List<ushort> UsedMemoryBanks();

        /// <summary>
        /// Part of a script id that marks a generic script, which a plug-in then picks by the rest
        /// of the id. No file gives its text; it is "_Script".
        /// </summary>
        public const string ScriptIdPostFix = "_Script";

        private readonly List<int> _transactionIdQueue;
        private readonly NestedQueue<FeatureQueueKey, Action> _actionQueue;
        private const byte LOCK_ADDR = 2;
        private const byte UNLOCK_BYTE = 0x55;
        private const byte LOCK_BYTE = 0xff;
        private const byte COMMAND_ADDR = 0x0c;
        private Action _currentAction;
        private bool _readWriteResult;

        /// <inheritdoc cref="IFeatureScript.FeatureReceived" />
        public event EventHandler<FeatureEventArgs> FeatureReceived;

        /// <inheritdoc cref="IFeatureScript.FeatureWritten" />
        public event EventHandler<FeatureEventArgs> FeatureWritten;

        /// <inheritdoc cref="IFeatureScript.FeatureReset" />
        public event EventHandler<FeatureEventArgs> FeatureReset;

        /// <summary>
        /// Gets the FeatureData
        /// </summary>
        /// <value>The feature data</value>
        public Dictionary<string, DataTable> FeatureData { get; }

        /// <summary>
        /// Gets the comm manager.
        /// </summary>
        /// <value>The comm manager.</value>
        private ICommunicationManager CommManager { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        /// <returns>The data</returns>
        public DataTable GetData(string featureName)
        {
            // Throws KeyNotFoundException if no data table was stored for the feature.
            return FeatureData[featureName];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureScript"/> class.
        /// </summary>
        /// <param name="commManager">The comm manager.</param>
        protected FeatureScript(ICommunicationManager commManager)
        {
            _transactionIdQueue = new List<int>();
            _actionQueue = new NestedQueue<FeatureQueueKey, Action>();
            _readWriteResult = true;
            FeatureData = new Dictionary<string, DataTable>();
            CommManager = commManager;
            // Sub-queue completion drives the Read, Write and Reset events.
            _actionQueue.SubQueueBecameEmpty += ActionQueueOnSubQueueBecameEmpty;
        }

        /// <summary>
        /// Reads the memory bank.
        /// </summary>
        /// <param name="memoryBank">The memory bank.</param>
        /// <param name="address">The address.</param>
        /// <param name="numberOfBytes">The number of bytes.</param>
        /// <param name="function">The function.</param>
        /// <param name="node">The node.</param>
        public void ReadMemoryBank(ushort memoryBank, byte address, byte numberOfBytes,
            Action<CommunicationMessage> function, NetworkNode node)
        {
            // The completion handler wraps the caller's function. The id callback registers the
            // transaction so that the queue waits for its reply.
            CommManager.DataContainerRead(
                              node,
                              memoryBank,
                              address,
                              numberOfBytes,
                              NotifyTransactionId(function),
                              NotifyTransactionId);
        }

        /// <summary>
        /// Writes the memory bank.
        /// </summary>
        /// <param name="memoryBank">The memory bank.</param>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <param name="node">The node.</param>
        public void WriteMemoryBank(ushort memoryBank, byte address, byte[] data, NetworkNode node)
        {
            CommManager.DataContainerWrite(
                         node,
                         memoryBank,
                         address,
                         data,
                         NotifyTransactionId(),
                         NotifyTransactionId);
        }

        /// <summary>
        /// Sets the end result of reading or writing
        /// </summary>
        /// <param name="valueToSetTo">The value to set to</param>
        protected void SetReadWriteStatus(bool valueToSetTo)
        {
            _readWriteResult = valueToSetTo;
        }

        /// <summary>
        /// Queues the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="featureName">The node setup.</param>
        /// <param name="readWriteStatus">The read or write value.</param>
        /// <param name="node">The node.</param>
        protected void QueueAction(Action action, string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            // Enqueue and the idle check share one lock. This keeps two callers from both starting
            // SetupNextAction.
            lock (_actionQueue)
            {
                var key = new FeatureQueueKey(featureName, readWriteStatus, node);
                _actionQueue.EnqueueSingle(key, action);
                // Processing starts only when nothing is running. Otherwise the running chain
                // picks up this action after the current one finishes.
                if (_currentAction == null)
                {
                    SetupNextAction();
                }
            }
        }

        /// <summary>
        /// Queues the actions.
        /// </summary>
        /// <param name="actions">The actions.</param>
        /// <param name="featureName">The node setup.</param>
        /// <param name="readWriteStatus">The read or write value.</param>
        /// <param name="node">The node.</param>
        protected void QueueActions(List<Action> actions, string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            lock (_actionQueue)
            {
                // Adds the actions as a sub-queue of their own under this feature/status/node key.
                // Its draining later raises the completion event for that key.
                var key = new FeatureQueueKey(featureName, readWriteStatus, node);
                _actionQueue.EnqueueSubQueue(key, actions);
                if (_currentAction == null)
                {
                    SetupNextAction();
                }
            }
        }

        /// <summary>
        /// Queues the actions to existing sub queue.
        /// </summary>
        /// <param name="actions">The actions.</param>
        /// <param name="featureName">The node setup.</param>
        /// <param name="readWriteStatus">The read or write status.</param>
        /// <param name="node">The node.</param>
        protected void QueueActionsToExistingSubQueue(List<Action> actions, string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            lock (_actionQueue)
            {
                // Appends each action to the sub-queue already queued under this key, so the
                // completion event fires only after these as well.
                var key = new FeatureQueueKey(featureName, readWriteStatus, node);
                foreach (var action in actions)
                {
                    _actionQueue.EnqueueSingleToExistingSubQueue(key, action);
                }
                if (_currentAction == null)
                {
                    SetupNextAction();
                }
            }
        }

        /// <summary>
        /// Reads the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="function">The function.</param>
        /// <param name="node">The node</param>
        protected void ReadCommand(int command, Action<CommunicationMessage> function, NetworkNode node)
        {
            CommManager.CmdRead(node, new[] { command }, NotifyTransactionId(function), NotifyTransactionId);
        }

        /// <summary>
        /// Writes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="data">The data.</param>
        /// <param name="node">The node</param>
        protected void WriteCommand(int command, byte[] data, NetworkNode node)
        {
            CommManager.CmdWrite(
                node,
                new[] { command },
                data,
                NotifyTransactionId(),
                NotifyTransactionId);
        }

        /// <summary>
        /// Locks the memory bank.
        /// </summary>
        /// <param name="memoryBank">The memory bank.</param>
        /// <param name="node">The node</param>
        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            // Writes LOCK_BYTE at LOCK_ADDR of the bank. Its reply counts toward the current
            // action's result.
            CommManager.DataContainerWrite(
                         node,
                         memoryBank,
                         LOCK_ADDR,
                         new[] { LOCK_BYTE },
                         UpdateFeatureFunction(),
                         NotifyTransactionId);
        }

        /// <summary>
        /// Unlocks the memory bank.
        /// </summary>
        /// <param name="memoryBank">The memory bank.</param>
        /// <param name="node">The node</param>
        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            CommManager.DataContainerWrite(
                         node,
                         memoryBank,
                         LOCK_ADDR,
                         new[] { UNLOCK_BYTE },
                         UpdateFeatureFunction(),
                         NotifyTransactionId);
        }

        /// <summary>
        /// Writes the command entry to the memory bank.
        /// </summary>
        /// <param name="memoryBank">The memory bank.</param>
        /// <param name="command">The command.</param>
        /// <param name="data">The data.</param>
        /// <param name="node">The node</param>
        /// <param name="lockMembank">if set to <c>true</c> [lock membank].</param>
        protected void WriteCommandEntry(ushort memoryBank, byte command, byte[] data, NetworkNode node, bool lockMembank = true)
        {
            // Write command to memory at address 0x0C
            var address = (byte)(COMMAND_ADDR - data.Length);

            // Calculate new checksum
            var checkSum = Calculation.CalculateCheckSum(data, new[] { command });

            // Increase byte length for command and checksum
            var dataToWrite = new byte[data.Length + 2];
            // Layout is data bytes, then the command, then the checksum over data and command.
            Array.Copy(data, 0, dataToWrite, 0, data.Length);

            // Add command and checksum to data
            dataToWrite[data.Length] = command;
            dataToWrite[data.Length + 1] = checkSum;

            // Unlock memorybank
            UnlockMemoryBank(memoryBank, node);

            // Write data/command
            WriteMemoryBank(memoryBank, address, dataToWrite, node);
            // Pass false to leave the bank unlocked, for example when more writes to it follow.
            if (lockMembank)
            {
                LockMemoryBank(memoryBank, node);
            }
        }

        /// <summary>
        /// Invokes the feature received event.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        /// <param name="node">The node.</param>
        /// <param name="result">if set to <c>true</c> [result].</param>
        protected void InvokeFeatureReceivedEvent(string featureName, NetworkNode node, bool result)
        {
            // Raises the event directly, apart from any sub-queue completion. A local copy guards
            // against the handler being removed between the check and the call.
            var handler = FeatureReceived;
            if (handler == null)
            {
                return;
            }
            handler(this, new FeatureEventArgs(featureName, result, node));
        }

        /// <summary>
        /// Notifies the transaction id
        /// </summary>
        /// <param name="transactionId">The transaction id.</param>
        private void NotifyTransactionId(int transactionId)
        {
            lock (_actionQueue)
            {
                _transactionIdQueue.Add(transactionId);
            }
        }

        /// <summary>
        /// Gets the update feature function.
        /// </summary>
        /// <returns>The update feature function</returns>
        private DataChangedHandler NotifyTransactionId()
        {
            // A handler with a no-op callback, used for writes whose replies need only result
            // tracking and queue advancement.
            return NotifyTransactionId(message => { });
        }

        /// <summary>
        /// Gets the data changed handler.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <returns>The Data changed handler</returns>
        private DataChangedHandler NotifyTransactionId(Action<CommunicationMessage> function)
        {
            DataChangedHandler handler = message1
                =>
            {
                // Combines results with AND, so one failed reply marks the whole action as failed
                // until SetupNextAction resets it. The caller's function runs before
                // UpdateFeature, so it still sees the action as current.
                _readWriteResult = _readWriteResult && message1.Result == Result.Success;
                function(message1);
                UpdateFeature(message1);
            };
            return handler;
        }

        /// <summary>
        /// Gets the lock data changed handler.
        /// </summary>
        /// <returns>The lock data changed handler</returns>
        private DataChangedHandler UpdateFeatureFunction()
        {
            // Lock and unlock writes use this handler. It does the same result and queue
            // bookkeeping, without a caller callback.
            return UpdateReadWriteResult;
        }

        /// <summary>
        /// Updates the read/write result and the feature.
        /// </summary>
        /// <param name="message">The message.</param>
        private void UpdateReadWriteResult(CommunicationMessage message)
        {
            _readWriteResult &= message.Result == Result.Success;
            UpdateFeature(message);
        }

        /// <summary>
        /// Updates the feature.
        /// </summary>
        /// <param name="message">The message.</param>
        private void UpdateFeature(CommunicationMessage message)
        {
            // Matches a reply to its pending transaction id. If the id was never registered,
            // IndexOf returns -1 and RemoveAt throws. This relies on the id being registered
            // before its reply is handled.
            lock (_actionQueue)
            {
                var transactionIdIndex = _transactionIdQueue.IndexOf(message.TransactionId);
                _transactionIdQueue.RemoveAt(transactionIdIndex);
                // The queue only advances once every transaction started by the current action has
                // been answered. For example, WriteCommandEntry with locking starts three writes,
                // so the third reply dequeues the action.
                if (!_transactionIdQueue.Any())
                {
                    // All transactions of the current action have been handled
                    _actionQueue.Dequeue();
                    SetupNextAction();
                }
            }
        }

        /// <summary>
        /// Sets up the next action.
        /// </summary>
        private void SetupNextAction()
        {
            lock (_actionQueue)
            {
                _currentAction = null;
                _readWriteResult = true;
                if (!_actionQueue.IsEmpty)
                {
                    _currentAction = _actionQueue.Peek();
                }
            }
            if (_currentAction == null)
            {
                return;
            }
            // The action runs outside the lock. Its comm calls register transaction ids through
            // NotifyTransactionId(int), and those calls take the lock themselves.
            _currentAction();
            lock (_actionQueue)
            {
                // If the action started any transaction, advancing is left to UpdateFeature when
                // the last reply arrives. If it started none, it is dequeued now and the next one
                // runs at once, recursing once per such action.
                if (_transactionIdQueue.Any())
                {
                    return;
                }
                _actionQueue.Dequeue();
                SetupNextAction();
            }
        }

        /// <summary>
        /// Actions the queue on sub queue became empty.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="subQueueBecameEmptyEventArgs">The <see cref="SubQueueBecameEmptyEventArgs{TQueueTag}" /> instance containing the event data.</param>
        /// <exception>If the read/write status is unknown an exception is thrown</exception>
        private void ActionQueueOnSubQueueBecameEmpty(object sender, SubQueueBecameEmptyEventArgs<FeatureQueueKey> subQueueBecameEmptyEventArgs)
        {
            var featureName = subQueueBecameEmptyEventArgs.SubQueueTag.Key;
            var readWriteStatus = subQueueBecameEmptyEventArgs.SubQueueTag.ReadWrite;
            var node = subQueueBecameEmptyEventArgs.SubQueueTag.Node;

            EventHandler<FeatureEventArgs> handler;
            switch (readWriteStatus)
            {
                case ReadWriteStatus.Read:
                case ReadWriteStatus.Reading:
                    handler = FeatureReceived;
                    break;
                case ReadWriteStatus.Write:
                case ReadWriteStatus.Writing:
                    handler = FeatureWritten;
                    break;
                case ReadWriteStatus.Reset:
                    handler = FeatureReset;
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // _readWriteResult is read here without the lock. It holds the result of the last
            // action's replies, as set by SetReadWriteStatus or the reply handlers.
            InvokeQueueEnded(featureName, _readWriteResult, node, handler);
        }

        /// <summary>
        /// Invokes the event for the ended queue.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        /// <param name="result">if set to <c>true</c> [result].</param>
        /// <param name="node">The node.</param>
        /// <param name="handler">The handler.</param>
        private void InvokeQueueEnded(string featureName, bool result, NetworkNode node, EventHandler<FeatureEventArgs> handler)
        {
            var eventArgs = new FeatureEventArgs(featureName, result, node);
            if (handler == null)
            {
                return;
            }
            handler(this, eventArgs);
        }
    }
}
