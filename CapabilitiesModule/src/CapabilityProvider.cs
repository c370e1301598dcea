/*
 * Builds a new two-entry capability list on every GetCapabilities call. BuildCapabilities creates
 * an empty list, and the primary and secondary helpers each append one entry, so the primary entry
 * is always first. Nothing is kept between calls, so each caller gets its own list.
 */
using System.Collections.Generic;

class CapabilityProvider : IFeatureSource
{
    public List<Capability> GetCapabilities()
    {
        return BuildCapabilities();
    }

    protected List<Capability> BuildCapabilities()
    {
        List<Capability> capabilityBytes = new List<Capability>();
        // The order of these two calls fixes the order of the entries in the returned list.
        AddPrimaryCapability(capabilityBytes);
        AddSecondaryCapability(capabilityBytes);
        return capabilityBytes;
    }

    protected void AddPrimaryCapability(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(30))
        {
            bytes = new List<FeatureId2>()
            {
                (FeatureId2)ConstantTable.Get(54),
                (FeatureId2)ConstantTable.Get(68),
                (FeatureId2)ConstantTable.Get(32),
                (FeatureId2)ConstantTable.Get(42),
                (FeatureId2)ConstantTable.Get(16)
            }
        });
    }

    protected void AddSecondaryCapability(List<Capability> capabilityBytes)
    {
        // Repeated lookups stay as separate items, so this feature list has six entries.
        capabilityBytes.Add(new Capability(ConstantTable.Get(4))
        {
            bytes = new List<FeatureId2>()
            {
                (FeatureId2)ConstantTable.Get(5),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(2),
                (FeatureId2)ConstantTable.Get(4)
            }
        });
    }
}
