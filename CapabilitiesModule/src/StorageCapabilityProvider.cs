/*
 * Fills the inherited optional-capabilities hook C with one Capability of eight feature ids looked
 * up from ConstantTable, in the order written.
 */
using System.Collections.Generic;

class StorageCapabilityProvider : NamedCapabilityThree
{
    /// <summary>
    /// The base implementation is not called, so this is the only entry added here.
    /// </summary>
    protected override void AddOptionalCapabilitiesC(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(4))
        {
            bytes = new List<FeatureId2>()
            {
                (FeatureId2)ConstantTable.Get(99),
                (FeatureId2)ConstantTable.Get(103),
                (FeatureId2)ConstantTable.Get(125),
                (FeatureId2)ConstantTable.Get(1),
                (FeatureId2)ConstantTable.Get(108),
                (FeatureId2)ConstantTable.Get(9),
                (FeatureId2)ConstantTable.Get(101),
                (FeatureId2)ConstantTable.Get(2)
            }
        });
    }
}
