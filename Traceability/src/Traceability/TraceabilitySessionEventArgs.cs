/*
 * Event data holding a traceability session's mode and whether it succeeded; both values are fixed
 * at construction.
 */
using System;

namespace Traceability
{
    public class TraceabilitySessionEventArgs : EventArgs
    {
        public TraceabilitySessionEventArgs(TraceabilitySessionMode sessionMode, bool success)
        {
            SessionMode = sessionMode;
            Success = success;
        }

        public TraceabilitySessionMode SessionMode { get; private set; }

        public bool Success { get; private set; }
    }
}
