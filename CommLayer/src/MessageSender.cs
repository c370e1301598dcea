using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

namespace CommLayer
{
    /// <summary>
    /// Sends queued messages to the handler one at a time on its own thread, earliest ScheduleTime
    /// first and not before that time.
    /// </summary>
    public class MessageSender
    {
        private readonly List<CommunicationMessage> _messages;
        private readonly WaitPulse _waitPulse;
        private readonly ICommHandler _commHandler;
        private bool _run;

        public MessageSender(ICommHandler commHandler)
        {
            _waitPulse = new WaitPulse();
            _commHandler = commHandler;
            _messages = new List<CommunicationMessage>();
            _run = true;
            Threading.ThreadedExecution(Start, "MessageSender");
        }

        public bool Running
        {
            get { return _run; }
            set
            {
                var wasRunning = _run;
                _run = value;
                _waitPulse.Pulse();
                if (value && !wasRunning)
                {
                    Threading.ThreadedExecution(Start, "MessageSender");
                }
            }
        }

        public void Send(CommunicationMessage message)
        {
            lock (_messages)
            {
                // After the messages scheduled at the same time or earlier, so equal times keep
                // their order.
                var index = _messages.FindIndex(queued => queued.CompareTo(message) > 0);
                _messages.Insert(index < 0 ? _messages.Count : index, message);
            }

            _waitPulse.Pulse();
        }

        /// <summary>
        /// The messages still queued. One taken for sending no longer counts: a handler that answers
        /// within Send hands its reply on before Send returns.
        /// </summary>
        public int MessageCount()
        {
            lock (_messages)
            {
                return _messages.Count;
            }
        }

        /// <summary>
        /// Drops the queued messages; one already being sent still completes.
        /// </summary>
        public void Abort()
        {
            lock (_messages)
            {
                _messages.Clear();
            }
        }

        private void Start()
        {
            while (_run)
            {
                CommunicationMessage message = null;
                var waitTime = -1;

                lock (_messages)
                {
                    if (_messages.Count > 0)
                    {
                        var delay = _messages[0].ScheduleTime - DateTime.Now;
                        if (delay <= TimeSpan.Zero)
                        {
                            message = _messages[0];
                            _messages.RemoveAt(0);
                        }
                        else
                        {
                            waitTime = (int)Math.Min(delay.TotalMilliseconds + 1, int.MaxValue);
                        }
                    }
                }

                if (message == null)
                {
                    _waitPulse.Wait(waitTime);
                    continue;
                }

                _commHandler.Send(message);
            }
        }
    }
}
