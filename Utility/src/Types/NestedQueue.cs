namespace Utility.Types
{
    using System.Collections.Generic;
    using System.Linq;
    using System;

    /// <summary>
    /// Subqueue type - collection that behaves like Queue but it has <typeparamref name="TItem"/> tagged by <typeparamref name="TTag"/>
    /// </summary>
    /// <typeparam name="TTag">Equality comparable SubQueue tag type</typeparam>
    /// <typeparam name="TItem">Queued item type</typeparam>
    public class NestedQueue<TTag, TItem>
    {
        /// <summary>
        /// Each entry pairs a tag with its own item queue; entries are served in the order they
        /// were enqueued, and every stored sub-queue holds at least one item.
        /// </summary>
        private readonly Queue<KeyValuePair<TTag, Queue<TItem>>> _queue;

        /// <summary>
        /// Raised after a sub-queue's last item is dequeued and the sub-queue has been removed.
        /// </summary>
        public event EventHandler<SubQueueBecameEmptyEventArgs<TTag>> SubQueueBecameEmpty;

        /// <summary>
        /// Create a new instnace of <c>NestedQueue</c>
        /// </summary>
        public NestedQueue()
        {
            _queue = new Queue<KeyValuePair<TTag, Queue<TItem>>>();
        }

        /// <summary>
        /// Check if merged queue is empty
        /// </summary>
        /// <seealso cref="https://msdn.microsoft.com/en-us/library/bb738339.aspx"/>
        public bool IsEmpty
        {
            get
            {
                // Because empty sub-queues are removed on dequeue, an empty outer queue means no
                // items remain.
                return _queue.Any() == false;
            }
        }

        /// <summary>
        /// Peek the top <typeparamref name="TItem"/> item in primary queue
        /// </summary>
        /// <returns>Peeked <typeparamref name="TItem"/></returns>
        public TItem Peek()
        {
            // Throws InvalidOperationException when the outer queue is empty.
            return _queue.Peek().Value.Peek();
        }

        /// <summary>
        /// Enqueue <typeparamref name="TItem"/> asociated by <see cref="KeyValuePair"/> with also created new <see cref="SubQueue"/> into Queue
        /// </summary>
        /// <param name="item">Queued item that will stand at <see cref="SubQueue"/> head</param>
        /// <param name="tag">Creating subqueue assocation</param>
        public void EnqueueSingle(TTag tag, TItem item)
        {
            var newSubQueue = new Queue<TItem>();
            // A new sub-queue is always created, even if the tag already exists, so the same tag
            // can appear in several entries.
            _queue.Enqueue(new KeyValuePair<TTag, Queue<TItem>>(tag, newSubQueue));
            newSubQueue.Enqueue(item);
        }

        /// <summary>
        /// Enqueue <typeparamref name="TItem"/> associated by <see cref="KeyValuePair"/> to existing <see cref="SubQueue"/>
        /// </summary>
        /// <param name="tag">Creating subqueue assocation</param>
        /// <param name="item">Queued item that will stand at <see cref="SubQueue"/> head</param>
        public void EnqueueSingleToExistingSubQueue(TTag tag, TItem item)
        {
            // SingleOrDefault throws InvalidOperationException when more than one entry has the
            // tag; when none matches, the default pair has a null Value, which the check below
            // handles.
            Queue<TItem> associatedSubQueue = _queue.SingleOrDefault(x => x.Key.Equals(tag)).Value;

            if (associatedSubQueue == null)
            {
                throw new KeyNotFoundException("Could not find enqueued item by specified key.");
            }

            associatedSubQueue.Enqueue(item);
        }

        /// <summary>
        /// Enqueue sequence of <typeparamref name="TItem"/> associated with a specified <typeparamref name="TTag"/> to creating <see cref="SubQueue"/>
        /// </summary>
        /// <param name="items">Sequence of <typeparamref name="TItem"/> that representing appended <see cref="SubQueue"/> queue</param>
        /// <param name="tag">Subqueue item association tag</param>
        public void EnqueueSubQueue(TTag tag, List<TItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // An empty sub-queue is refused, since Dequeue and Peek rely on the head sub-queue
            // always having an item.
            if (items.Any() == false)
            {
                throw new ArgumentException("Enqueued subqueue must have at least one item");
            }

            // The items are copied, so later changes to the list do not affect the queue.
            var newSubQueue = new Queue<TItem>(items);
            _queue.Enqueue(new KeyValuePair<TTag, Queue<TItem>>(tag, newSubQueue));
        }

        /// <summary>
        /// Dequeue <typepapram name="TItem"/> in priority order
        /// </summary>
        /// <returns>Dequeued <typeparamref name="TItem"/></returns>
        public TItem Dequeue()
        {
            var operatingItem = _queue.Peek();
            var operatingQueue = operatingItem.Value;

            var operatingItemTag = operatingItem.Key;
            // Throws InvalidOperationException when the outer queue is empty, because the Peek
            // above fails first.
            TItem dequeue = operatingQueue.Dequeue();

            if (operatingQueue.Any() == false)
            {
                // The emptied sub-queue is removed before the event fires, so handlers already see
                // the queue without it and may enqueue safely.
                _queue.Dequeue();
                OnSubQueueEmpty(operatingItemTag);
            }

            return dequeue;
        }

        private void OnSubQueueEmpty(TTag subQueueTag)
        {
            if (SubQueueBecameEmpty != null)
            {
                SubQueueBecameEmpty(this, new SubQueueBecameEmptyEventArgs<TTag>(subQueueTag));
            }
        }
    }
}
