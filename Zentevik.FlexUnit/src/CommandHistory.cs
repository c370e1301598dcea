using System;
using System.Collections.Generic;
using System.Threading;

namespace Zentevik.FlexUnit
{
    /// <summary>
    /// Records every command received on any port from the moment it is started. A history that
    /// is no longer referenced stops recording by itself.
    /// </summary>
    public class CommandHistory
    {
        private static readonly List<WeakReference> recordings = new List<WeakReference>();

        private readonly List<ReceivedCommand> received = new List<ReceivedCommand>();

        /// <summary>
        /// Matching commands already seen by WaitForCommand.
        /// </summary>
        private int waited;

        private CommandHistory()
        {
        }

        public static CommandHistory StartNew()
        {
            CommandHistory history = new CommandHistory();
            lock (recordings)
            {
                recordings.Add(new WeakReference(history));
            }
            return history;
        }

        public void StopRecording()
        {
            lock (recordings)
            {
                recordings.RemoveAll(r => r.Target == null || r.Target == this);
            }
        }

        /// <summary>
        /// Waits until a command matching the given one arrives that an earlier wait has not
        /// returned for; throws TimeoutException after timeout milliseconds.
        /// </summary>
        public void WaitForCommand(Command command, int timeout)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeout);
            lock (received)
            {
                int count;
                while ((count = Subset(command).Count) <= waited)
                {
                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0 || !Monitor.Wait(received, left))
                    {
                        throw new TimeoutException("No " + command + " within " + timeout + " ms.");
                    }
                }
                waited = count;
            }
        }

        /// <summary>
        /// The recorded commands matching the given one, oldest first.
        /// </summary>
        public List<ReceivedCommand> Subset(Command command)
        {
            lock (received)
            {
                return received.FindAll(r => r.Command == command);
            }
        }

        internal static void Record(Command command, DateTime timeReceived)
        {
            List<CommandHistory> histories = new List<CommandHistory>();
            lock (recordings)
            {
                recordings.RemoveAll(r => r.Target == null);
                foreach (WeakReference recording in recordings)
                {
                    CommandHistory history = recording.Target as CommandHistory;
                    if (history != null)
                    {
                        histories.Add(history);
                    }
                }
            }
            foreach (CommandHistory history in histories)
            {
                lock (history.received)
                {
                    history.received.Add(new ReceivedCommand(command, timeReceived));
                    Monitor.PulseAll(history.received);
                }
            }
        }

        public class ReceivedCommand
        {
            public ReceivedCommand(Command command, DateTime? timeReceived)
            {
                Command = command;
                TimeReceived = timeReceived;
            }

            public Command Command { get; private set; }

            public DateTime? TimeReceived { get; private set; }
        }
    }
}
