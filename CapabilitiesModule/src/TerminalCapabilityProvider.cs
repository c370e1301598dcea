/*
 * Overrides the inherited empty-capabilities hook to append one Capability holding eight feature
 * ids looked up from ConstantTable.
 */
using System.Collections.Generic;

class TerminalCapabilityProvider : ExtendedCapabilityProvider
{
    protected override void AddEmptyCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(10))
        {
            bytes = new List<FeatureId2>()
            {
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(114),
                (FeatureId2)ConstantTable.Get(121),
                (FeatureId2)ConstantTable.Get(122),
                (FeatureId2)ConstantTable.Get(2)
            }
        });
    }
}
