/*
 * Event data naming which OperationEventType an operation is reporting, with shared instances for
 * the common types and a constructor for any other.
 */
using System;

namespace ZigbeeIoLib.Operations
{
    internal class OperationEventArgs : EventArgs
    {
        public OperationEventType type;

        /// <summary>
        /// Reused instances for the common events, so a caller need not allocate one for each
        /// report.
        /// </summary>
        public static readonly OperationEventArgs OperationStarted = new OperationEventArgs(OperationEventType.OperationStarted);
        public static readonly OperationEventArgs OperationCompleted = new OperationEventArgs(OperationEventType.OperationCompleted);
        public static readonly OperationEventArgs CleanupCompleted = new OperationEventArgs(OperationEventType.CleanupCompleted);
        public static readonly OperationEventArgs OperationTimeout = new OperationEventArgs(OperationEventType.OperationTimeout);
        public static readonly OperationEventArgs OperationFailed = new OperationEventArgs(OperationEventType.OperationFailed);


        public OperationEventArgs(OperationEventType type)
        {
            this.type = type;
        }

        public override string ToString()
        {
            // Example: OperationFailed gives
            // "ZigbeeIoLib.Operations.OperationEventArgs(OperationFailed)", since the base
            // ToString returns the full type name.
            return $"{base.ToString()}({type.ToString()})";
        }
    }
}
