/*
 * Overrides one storage hook to append a single Capability whose feature list holds eight ids
 * looked up from ConstantTable, kept in the order written.
 */
using System.Collections.Generic;

class AlternateCapabilityProvider : StorageCapabilityProvider2
{
    /// <summary>
    /// Does not call the base implementation, so this is the only entry this hook adds.
    /// </summary>
    protected override void AddStorageCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(10))
        {
            bytes = new List<FeatureId2>()
            {
                (FeatureId2)ConstantTable.Get(98),
                (FeatureId2)ConstantTable.Get(102),
                (FeatureId2)ConstantTable.Get(106),
                (FeatureId2)ConstantTable.Get(107),
                (FeatureId2)ConstantTable.Get(104),
                (FeatureId2)ConstantTable.Get(100),
                (FeatureId2)ConstantTable.Get(127),
                (FeatureId2)ConstantTable.Get(128)
            }
        });
    }
}
