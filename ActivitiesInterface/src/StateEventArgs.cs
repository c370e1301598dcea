/*
 * Event data for Done, carrying the purpose an activity finished with.
 */
using System;

namespace ActivitiesInterface
{
    public class StateEventArgs : EventArgs
    {
        public IMessagePurpose Purpose { get; set; }
    }
}
