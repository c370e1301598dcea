/*
 * Identifies a cached feature result by feature name, read/write status and network node. All
 * three are fixed at construction, so a key's hash cannot change while it sits in a dictionary.
 */
using CommLayerInterface;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    internal class FeatureCacheKey
    {
        private readonly string _featureName;
        private readonly ReadWriteStatus _readWriteStatus;
        private readonly NetworkNode _node;

        public FeatureCacheKey(string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            _featureName = featureName;
            _readWriteStatus = readWriteStatus;
            _node = node;
        }

        internal string FeatureName { get { return _featureName; } }
        internal ReadWriteStatus ReadWriteStatus { get { return _readWriteStatus; } }
        internal NetworkNode Node { get { return _node; } }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            var cacheKey = obj as FeatureCacheKey;

            if (cacheKey == null)
                return false;

            // All three parts must match; the node is compared with its own Equals.
            return FeatureName == cacheKey.FeatureName
                   && ReadWriteStatus == cacheKey.ReadWriteStatus
                   && Node.Equals(cacheKey.Node);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The node is left out of the hash, so keys that differ only by node share a hash and
            // are told apart by Equals.
            return FeatureName.GetHashCode() ^ ReadWriteStatus.GetHashCode();
        }
    }
}
