namespace FeatureOwp
{
    /// <summary>
    /// Pairs the bits of the enabled-features block with the feature ids they protect: the feature
    /// at FeatureIds[n] is enabled by bit Indexes[n] of the block (a null id is no feature).
    /// </summary>
    internal class FeatureIndexEntry
    {
        internal FeatureIndexEntry(int[] indexes, string[] featureIds)
        {
            Indexes = indexes;
            FeatureIds = featureIds;
        }

        internal int[] Indexes { get; }

        internal string[] FeatureIds { get; }
    }
}
