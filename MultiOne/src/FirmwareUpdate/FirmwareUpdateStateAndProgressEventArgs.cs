using System;

namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Progress of a firmware update together with the attempt it belongs to.
    /// </summary>
    internal class FirmwareUpdateStateAndProgressEventArgs : EventArgs
    {
        internal FirmwareUpdateStateAndProgressEventArgs(FirmwareUpdateState state, int progress)
        {
            State = state;
            Progress = progress;
        }

        internal FirmwareUpdateState State { get; private set; }

        internal int Progress { get; private set; }
    }
}
