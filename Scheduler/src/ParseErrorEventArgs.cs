/*
 * Event data holding the message text reported for one parse error.
 */
using System;

namespace Scheduler
{
    public class ParseErrorEventArgs : EventArgs
    {
        public ParseErrorEventArgs(string message)
        {
            ErrorMessage = message;
        }

        public string ErrorMessage { get; private set; }
    }
}
