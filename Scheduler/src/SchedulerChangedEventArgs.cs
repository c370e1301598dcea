using System;

namespace Scheduler
{
    /// <summary>
    /// Tells how the list of schedule items changed.
    /// </summary>
    public class SchedulerChangedEventArgs : EventArgs
    {
        public SchedulerChangedEventArgs(ChangeAction action)
        {
            Action = action;
        }

        public ChangeAction Action { get; }

        public enum ChangeAction
        {
            ItemAdded,
            ItemRemoved,
            ItemMovedUp,
            ItemMovedDown
        }
    }
}
