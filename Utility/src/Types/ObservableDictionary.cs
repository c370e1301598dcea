namespace Utility.Types
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// <see cref="IDictionary"/> like type, that can trigger changes raised by adding new pairs of key/values.
    /// </summary>
    public class ObservableDictionary<T1, T2> : IDictionary<T1, T2>
    {
        /// <summary>
        /// All storage goes to this inner dictionary; this type only adds change notification on
        /// the methods that modify it.
        /// </summary>
        private readonly Dictionary<T1, T2> _dict;

        /// <summary>
        /// Raised after Add, Clear, the indexer setter, and a Remove that actually removes
        /// something; it carries no detail about what changed.
        /// </summary>
        public event EventHandler DictionaryChanged;

        /// <summary>
        /// Creates a new instnace of <c>ObservableDictionary</c> 
        /// </summary>
        public ObservableDictionary()
        {
            _dict = new Dictionary<T1, T2>();
        }

        /// <summary>
        /// Creates a new instnace of <c>ObservableDictionary</c>
        /// </summary>
        /// <param name="dictionary">Initialized values</param>
        public ObservableDictionary(IDictionary<T1, T2> dictionary)
        {
            // The entries are copied, and no event is raised during construction; a null argument
            // or duplicate keys make the Dictionary constructor throw.
            _dict = new Dictionary<T1, T2>(dictionary);
        }

        /// <summary>
        /// Number of <typeparamref name="T1"/> <typeparamref name="T2"/> pairs
        /// </summary>
        public int Count
        {
            get { return _dict.Count; }
        }

        /// <summary>
        /// For a Dictionary, the answer is false
        /// </summary>
        public bool IsReadOnly
        {
            get { return ((IDictionary<T1, T2>)_dict).IsReadOnly; }
        }

        /// <summary>
        /// Public property representing dictionary key
        /// </summary>
        public ICollection<T1> Keys
        {
            // Returns the live key collection, so it follows later changes to the dictionary.
            get { return _dict.Keys; }
        }

        /// <summary>
        /// Public property representing dictionary value
        /// </summary>
        public ICollection<T2> Values
        {
            get { return _dict.Values; }
        }

        /// <summary>
        /// Gets or sets value of first generic parameter that equals to the key
        /// </summary>
        /// <param name="key">Specified key</param>
        /// <returns>Associated value</returns>
        public T2 this[T1 key]
        {
            get
            {
                // Behaves the same as reading the inner dictionary directly: a missing key throws
                // KeyNotFoundException.
                if (_dict.ContainsKey(key))
                {
                    return _dict[key];
                }

                throw new KeyNotFoundException();
            }

            set {
                _dict[key] = value;
                // The event fires on every set, even when the same value is written again.
                OnDictionaryChanged();
            }
        }

        /// <summary>
        /// Returns a dictioanry enumerator
        /// </summary>
        /// <returns><see cref="IEnumerator"/></returns>
        public IEnumerator<KeyValuePair<T1, T2>> GetEnumerator()
        {
            return _dict.GetEnumerator();
        }

        /// <summary>
        /// Returns a dictioanry enumerator
        /// </summary>
        /// <returns><see cref="IEnumerator"/></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds a specific key/value to a dictionary
        /// </summary>
        /// <param name="item">key/value</param>
        public void Add(KeyValuePair<T1, T2> item)
        {
            _dict.Add(item.Key, item.Value);
            // When the key already exists, Add throws ArgumentException before this point, so no
            // event is raised.
            OnDictionaryChanged();
        }

        /// <summary>
        /// Clears dictionary values
        /// </summary>
        public void Clear()
        {
            _dict.Clear();
            // The event fires even if the dictionary was already empty.
            OnDictionaryChanged();
        }

        /// <summary>
        /// Checks whether dictionary contains key
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(KeyValuePair<T1, T2> item)
        {
            // Matches on both key and value using the default equality for the value, not on the
            // key alone.
            return ((IDictionary<T1, T2>)_dict).Contains(item);
        }

        /// <summary>
        /// Copies dictionary content into provided array, with a specified offset relative to array base index.
        /// </summary>
        /// <param name="array">Target array with base index 0 </param>
        /// <param name="arrayIndex">Target array value offset relative to base index</param>
        public void CopyTo(KeyValuePair<T1, T2>[] array, int arrayIndex)
        {
            ((IDictionary<T1, T2>)_dict).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes specific key/value
        /// </summary>
        /// <param name="item">Specified key/value</param>
        /// <returns>Value whether item was removed or not</returns>
        public bool Remove(KeyValuePair<T1, T2> item)
        {
            // Removes only when both key and value match the stored pair.
            var returnValue = ((IDictionary<T1, T2>)_dict).Remove(item);
            // The event is raised only when something was removed, so calls that change nothing
            // stay silent.
            if (returnValue)
            {
                OnDictionaryChanged();
            }

            return returnValue;
        }

        /// <summary>
        /// Check whether dictionary contains provided key
        /// </summary>
        /// <param name="key">Specified key</param>
        /// <returns>Value whether dictionary contains specific key or not</returns>
        public bool ContainsKey(T1 key)
        {
            return _dict.ContainsKey(key);
        }

        /// <summary>
        /// Adds key/value into the dictionary
        /// </summary>
        /// <param name="key">Key to add</param>
        /// <param name="value">Value connected to the key</param>
        public void Add(T1 key, T2 value)
        {
            _dict.Add(key, value);
            OnDictionaryChanged();
        }

        /// <summary>
        /// Removes the key with associated value from the dicitonary
        /// </summary>
        /// <param name="key">Removed key</param>
        /// <returns>Value whether remove has succeded</returns>
        public bool Remove(T1 key)
        {
            var returnValue = _dict.Remove(key);
            if (returnValue)
            {
                OnDictionaryChanged();
            }

            return returnValue;
        }

        /// <summary>
        /// Try to get the value for the key in the dictionary.
        /// </summary>
        /// <param name="key">Key to use for lookup</param>
        /// <param name="value">Out the value</param>
        /// <returns>Returns it the dictionary contains such a key</returns>
        public bool TryGetValue(T1 key, out T2 value)
        {
            return _dict.TryGetValue(key, out value);
        }

        private void OnDictionaryChanged()
        {
            // The event is read twice here, so a handler removed on another thread between the
            // check and the call could leave a null delegate to invoke.
            if (!ReferenceEquals(DictionaryChanged, null))
            {
                DictionaryChanged(this, new EventArgs());
            }
        }
    }
}
