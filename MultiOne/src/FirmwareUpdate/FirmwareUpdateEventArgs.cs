using System;

namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// The end of a firmware update: whether it succeeded and, when not, why.
    /// </summary>
    internal class FirmwareUpdateEventArgs : EventArgs
    {
        internal FirmwareUpdateEventArgs(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        internal bool Success { get; private set; }

        internal string Message { get; private set; }
    }
}
