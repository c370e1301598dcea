using System.Collections.Generic;
using CommLayerInterface;
using Utility;

namespace CommLayer
{
    public class MessageReceiver
    {
        private readonly Queue<CommunicationMessage> _messageQue;
        private readonly WaitPulse _waitPulse;
        private readonly ICommHandler _commHandler;
        private bool _run;

        public MessageReceiver(ICommHandler commHandler)
        {
            _waitPulse = new WaitPulse();
            _run = false;
            _commHandler = commHandler;
            _commHandler.MessageReceivedEvent += CommHandlerOnMessageReceivedEvent;
            _messageQue = new Queue<CommunicationMessage>();
            // _run is set before the loop starts on its own thread, so the loop keeps running
            // until Running is set false.
            _run = true;
            Threading.ThreadedExecution(Start, "MessageReceiver");
        }

        public event System.EventHandler<MessageReceivedEventArgs> MessageReceived;

        public bool Running
        {
            get { return _run; }
            set
            {
                var wasRunning = _run;
                _run = value;
                // Pulse wakes a waiting loop so a change to Running takes effect without a new
                // message.
                _waitPulse.Pulse();
                if (value && !wasRunning)
                {
                    Threading.ThreadedExecution(Start, "MessageReceiver");
                }
            }
        }

        public void Start()
        {
            while (_run)
            {
                var queue = _messageQue;

                CommunicationMessage message;

                lock (queue)
                {
                    // Only the dequeue is done under the lock; dispatch happens after it is
                    // released so the handler can keep enqueuing.
                    message = _messageQue.Count > 0 ? _messageQue.Dequeue() : null;
                }

                if (message != null)
                {
                    // Handed on here, one after another in the order they came: the scripts put
                    // together the replies of one action in the order they sent their requests.
                    OnMessageReceived(message);
                }
                else
                {
                    _waitPulse.Wait();
                }

                System.Threading.Thread.Sleep(0);
            }
        }

        private void CommHandlerOnMessageReceivedEvent(object sender, System.EventArgs eventArgs)
        {
            var queue = _messageQue;
            lock (queue)
            {
                _messageQue.Enqueue(_commHandler.GetLastMessage());
            }

            // Pulse after releasing the lock so the woken loop can take the queue immediately.
            _waitPulse.Pulse();
        }

        private void OnMessageReceived(CommunicationMessage message)
        {
            MessageReceived?.Invoke(this, new MessageReceivedEventArgs {Message = message});
        }
    }
}
