using CommLayerInterface;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Tags a FeatureScript sub-queue with its feature, direction and node; matching is that of
    /// FeatureCacheKey.
    /// </summary>
    internal class FeatureQueueKey : FeatureCacheKey
    {
        public FeatureQueueKey(string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
            : base(featureName, readWriteStatus, node)
        {
        }

        internal string Key { get { return FeatureName; } }
        internal ReadWriteStatus ReadWrite { get { return ReadWriteStatus; } }
    }
}
