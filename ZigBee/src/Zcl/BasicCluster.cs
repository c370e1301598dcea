namespace ZigBee.Zcl.BasicCluster
{
    /// <summary>
    /// Basic cluster ModelIdentifier (0x0005), named for reading.
    /// </summary>
    public class ModelIdentifierAttribute : ZclAttribute
    {
        public new const ushort AttributeId = 0x0005;

        public ModelIdentifierAttribute()
            : base(ZclClusterId.Basic, AttributeId, null)
        {
        }
    }

    /// <summary>
    /// Basic cluster SWBuildID (0x4000), the software version, named for reading.
    /// </summary>
    public class SoftwareVersionAttribute : ZclAttribute
    {
        public new const ushort AttributeId = 0x4000;

        public SoftwareVersionAttribute()
            : base(ZclClusterId.Basic, AttributeId, null)
        {
        }
    }
}
