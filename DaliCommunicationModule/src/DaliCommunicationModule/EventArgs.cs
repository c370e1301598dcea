using System;

namespace DaliCommunicationModule
{
    /// <summary>
    /// One message of the DALI interface library's log.
    /// </summary>
    public class LoggingEventArgs : EventArgs
    {
        public string Message { get; set; }

        public DateTime TimeStamp { get; set; }
    }

    /// <summary>
    /// One frame seen on the DALI bus while sniffing, with the command it was read as.
    /// </summary>
    public class SniffingEventArgs : EventArgs
    {
        public string Data { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string TimeStamp { get; set; }
        public string IsAnswer { get; set; }
        public string FrameTimeStamp { get; set; }
        public string CommandId { get; set; }
        public string CommandName { get; set; }
        public string CommandType { get; set; }
        public string CommandAddress { get; set; }
    }
}
