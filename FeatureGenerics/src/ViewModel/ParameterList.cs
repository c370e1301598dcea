/*
 * A List<T> of parameters that raises CollectionChanged when an item is added, removed, replaced
 * or cleared, or when a subscribed child raises ParameterChanged. Add, Remove and the indexer
 * setter attach or detach the list's handler on each child. The event accessors update the
 * delegate field without a lock. These members hide rather than override List<T> members, so calls
 * made through a List<T> or interface reference skip both the child subscriptions and the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FeatureGenerics.ViewModel
{
    public class ParameterList<T> : List<T> where T : Parameter
    {
        #region Members

        /// <summary>
        /// Combined handlers, read and written only by the accessors below and by OnListChanged.
        /// </summary>
        private EventHandler _collectionChanged;

        #endregion

        #region Events

        /// <summary>
        ///     Event that is called when the content of the list changed (e.g. a parameter is added or removed)
        /// </summary>
        public event EventHandler CollectionChanged
        {
            // Compare-and-swap loop: if another thread changed the field between the read and the
            // exchange, the combine is redone on the new value, so no concurrent subscription is
            // lost.
            add
            {
                EventHandler collectionChanged;
                EventHandler fieldBeforeChange;
                do
                {
                    fieldBeforeChange = _collectionChanged;
                    collectionChanged = (EventHandler)Delegate.Combine(fieldBeforeChange, value);
                }
                while (fieldBeforeChange != Interlocked.CompareExchange(ref _collectionChanged, collectionChanged,
                    fieldBeforeChange));
            }

            remove
            {
                EventHandler collectionChanged;
                EventHandler fieldBeforeChange;
                do
                {
                    fieldBeforeChange = _collectionChanged;
                    collectionChanged = (EventHandler)Delegate.Remove(fieldBeforeChange, value);
                }
                while (fieldBeforeChange != Interlocked.CompareExchange(ref _collectionChanged, collectionChanged,
                    fieldBeforeChange));
            }
        }

        #endregion

        #region Constructor

        public ParameterList()
        {
        }

        /// <summary>
        /// Goes through the hiding Add so that each initial item is subscribed.
        /// </summary>
        public ParameterList(IEnumerable<T> list)
        {
            foreach (var item in list)
            {
                Add(item);
            }
        }

        #endregion

        #region Properties

        public new T this[int index]
        {
            get { return base[index]; }
            // Moves the subscription from the old item to the new one; an out-of-range index
            // throws before anything changes.
            set
            {
                base[index].ParameterChanged -= ParameterChanged;
                base[index] = value;
                base[index].ParameterChanged += ParameterChanged;
                OnListChanged();
            }
        }

        #endregion

        #region Methods

        #region Methods (public)

        public new void Add(T item)
        {
            item.ParameterChanged += ParameterChanged;
            base.Add(item);
            OnListChanged();
        }

        public new void Remove(T item)
        {
            // Items not in the list are ignored, with no unsubscribe and no event.
            if (base.Contains(item))
            {
                item.ParameterChanged -= ParameterChanged;
                base.Remove(item);
                OnListChanged();
            }
        }

        public new void Clear()
        {
            base.Clear();
            OnListChanged();
        }
        #endregion

        #region Methods (private)

        private void ParameterChanged(object sender, EventArgs e)
        {
            OnListChanged();
        }

        private void OnListChanged()
        {
            // Copied to a local so a concurrent unsubscribe between the null check and the call
            // cannot leave a null delegate to invoke.
            EventHandler _tmpCollectionChanged = _collectionChanged;
            if (_tmpCollectionChanged == null)
                return;
            _tmpCollectionChanged(this, new EventArgs());
        }
        #endregion
        #endregion
    }
}
