/*
 * Replaces the inherited BuildCapabilities with a fresh list. The four inherited helper hooks fill
 * it in turn, and one media Capability is then appended as the last entry.
 */
using System.Collections.Generic;

class MediaCapabilityProvider : CapabilityLevelTwo
{
    protected override List<Capability> BuildCapabilities()
    {
        List<Capability> capabilityBytes = new List<Capability>();
        AddDefaultCapabilities(capabilityBytes);
        AddMinimalCapabilities(capabilityBytes);
        AddSimpleCapabilities(capabilityBytes);
        AddExtendedCapabilities(capabilityBytes);
        AddMediaCapability(capabilityBytes);
        return capabilityBytes;
    }

    /// <summary>
    /// Because this method is virtual, a subclass can replace the last entry without reimplementing
    /// BuildCapabilities.
    /// </summary>
    protected virtual void AddMediaCapability(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(6))
        {
            bytes = new List<FeatureId2>()
            {
                (FeatureId2)ConstantTable.Get(85)
            }
        });
    }
}
