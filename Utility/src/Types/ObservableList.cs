/*
 * Wraps a List<T> and raises ListChanged after every change that goes through the wrapper. Adding,
 * inserting, setting by index, removing and clearing each raise the event once. Reads, searches,
 * copies and enumeration never raise it. Handlers are attached and detached without locks by a
 * compare-and-swap loop.
 */
namespace Utility.Types
{
    using System.Collections.Generic;
    using System.Collections;
    using System;
    using System.Threading;
    
    public class ObservableList<T> : 
                    IList<T>
                    , ICollection<T>
                    , IEnumerable<T>
    {
        readonly List<T> _list;
        public ObservableList()
        {
            _list = new List<T>();
        }

        public ObservableList(IEnumerable<T> collection)
        {
            _list = new List<T>(collection);
        }

        /// <summary>
        /// Field-like backing delegate, read directly by OnListChanged and swapped only through the
        /// accessors below.
        /// </summary>
        event EventHandler? _listChanged;

        public event EventHandler? ListChanged
        {
            add
            {
                EventHandler? currentHandle, sourceHandle;
                // Builds the combined delegate from a snapshot, then stores it only if the field
                // still holds that snapshot. If another thread changed the field in between,
                // CompareExchange returns the newer value and the loop retries with it, so no
                // handler is lost.
                do
                {
                    sourceHandle = _listChanged;
                    currentHandle = sourceHandle;
                    EventHandler? newHandle =
                        (EventHandler?)Delegate.Combine(currentHandle, value);
                    sourceHandle = Interlocked.CompareExchange(ref _listChanged, newHandle, currentHandle);

                } while (sourceHandle != currentHandle);

            }
            remove
            {
                EventHandler? currentHandle, sourceHandle;
                // Same swap loop as add. Removing a handler that was never added leaves the
                // delegate unchanged.
                do
                {
                    sourceHandle = _listChanged;
                    currentHandle = sourceHandle;
                    EventHandler? newHandle =
                        (EventHandler?)Delegate.Remove(currentHandle, value);
                    sourceHandle = Interlocked.CompareExchange(ref _listChanged, newHandle, currentHandle);
                } while (sourceHandle != currentHandle);
            }
        }

        public int Count { get { return _list.Count; } }

        public bool IsReadOnly { get { return ((IList<T>)_list).IsReadOnly; } }

        public T this[int index]
        {
            get { return _list[index]; }
            set
            {
                // The event fires only after the store succeeds; an out-of-range index throws
                // first and raises nothing.
                _list[index] = value;
                OnListChanged();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(T item)
        {
            _list.Add(item);
            OnListChanged();
        }

        public void Clear()
        {
            _list.Clear();
            // Raised even when the list was already empty.
            OnListChanged();
        }

        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            var result = _list.Remove(item);
            // A missing item leaves the list unchanged, so no event is raised.
            if (result)
            {
                OnListChanged();
            }

            return result;
        }

        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            _list.Insert(index, item);
            OnListChanged();
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
            OnListChanged();
        }

        void OnListChanged()
        {
            // A new, empty EventArgs is passed; handlers learn only that something changed, not
            // what.
            _listChanged?.Invoke(this, new());
        }
    }
}
