using NetworkLayout;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Key of one data container field of one node: the node, the data container (memory bank)
    /// name and the field identifier. A value type, so a copy can get another node without
    /// changing the stored key.
    /// </summary>
    public struct DcDataKey
    {
        public NetworkNode Node { get; set; }

        public string DataContainer { get; set; }

        public string Field { get; set; }
    }
}
