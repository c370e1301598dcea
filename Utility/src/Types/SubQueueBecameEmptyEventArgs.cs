namespace Utility.Types
{
    using System;

    /// <summary>
    /// Represents containment of SubQueue tag in <see cref="EventArgs"/>, that is passed as EventArgs into registered delegates.
    /// </summary>
    /// <typeparam name="TTag">Type of SubQueue tag</typeparam>
    public class SubQueueBecameEmptyEventArgs<TTag> : EventArgs
    {
        /// <summary>
        /// Create new instnace of <c>SubQueueBecameEmptyEventArgs</c> 
        /// </summary>
        /// <param name="subQueueTag">expired Tag</param>
        public SubQueueBecameEmptyEventArgs(TTag subQueueTag)
        {
            // The tag of the sub-queue that has just been removed from the queue.
            this.SubQueueTag = subQueueTag;
        }

        /// <summary>
        /// The event tag
        /// </summary>
        public TTag SubQueueTag { get; private set; }
    }
}
