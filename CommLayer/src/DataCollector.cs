/*
 * Routes each received message to a one-shot callback registered under its transaction id, after
 * first raising Logging for it. Registration and lookup share a lock on the dictionary. A handler
 * is taken out as it is found, so it runs at most once.
 */
using System.Collections.Generic;
using CommLayerInterface;

namespace CommLayer
{
    public class DataCollector
    {
        public delegate void DataChangedHandler(CommunicationMessage key);
        public delegate void LoggingHandler(CommunicationMessage message);

        private readonly Dictionary<int, DataChangedHandler> _handlers;

        public DataCollector()
        {
            _handlers = new Dictionary<int, DataChangedHandler>();
        }

        public event LoggingHandler Logging;

        public void MessageReceived(CommunicationMessage message)
        {
            Logging?.Invoke(message);

            DataChangedHandler handler = null;

            lock (_handlers)
            {
                if (_handlers.ContainsKey(message.TransactionId))
                {
                    handler = _handlers[message.TransactionId];
                    // Removed under the same lock, so a second message with this id finds nothing;
                    // unmatched messages are only logged.
                    _handlers.Remove(message.TransactionId);
                }
            }

            // Called after the lock is released, so a slow handler doesn't hold up other threads
            // registering or delivering.
            handler?.Invoke(message);
        }

        public void LoggingMessage(CommunicationMessage message)
        {
            Logging?.Invoke(message);
        }

        internal void RegisterDataChangedHandler(int key, DataChangedHandler handler)
        {
            lock (_handlers)
            {
                // The first registration for a key wins; a later one is silently dropped until the
                // key is consumed.
                if (!_handlers.ContainsKey(key))

                    _handlers.Add(key, handler);
            }
        }
    }
}
