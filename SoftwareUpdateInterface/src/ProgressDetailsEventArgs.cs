using System;

namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Progress of an update: the part being run, the phase it is in and the progress within that
    /// phase.
    /// </summary>
    public class ProgressDetailsEventArgs : EventArgs
    {
        public ProgressDetailsEventArgs(int currentUpdatePartId, HandlerState currentPartState, int stateProgress)
        {
            CurrentUpdatePartId = currentUpdatePartId;
            CurrentPartState = currentPartState;
            StateProgress = stateProgress;
        }

        public int CurrentUpdatePartId { get; }

        public HandlerState CurrentPartState { get; }

        public int StateProgress { get; }
    }
}
