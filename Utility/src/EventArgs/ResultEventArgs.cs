using System;

namespace Utility.EventArgs
{
    /// <summary>
    /// Tells whether an operation succeeded, with an optional message and the exception that made
    /// it fail.
    /// </summary>
    public class ResultEventArgs : System.EventArgs
    {
        public ResultEventArgs(bool result, string message = null, Exception exception = null)
        {
            Result = result;
            Message = message;
            Exception = exception;
        }

        public bool Result { get; }

        public string Message { get; }

        public Exception Exception { get; }
    }
}
