/*
 * Builds two fixed lists from values looked up in ConstantTable: capability records, each an id
 * with a list of features, and property entries, each an id with an index map of configuration
 * parameters. Each public getter delegates to a protected virtual builder, which calls overloaded
 * Add methods in a fixed order, so list order follows call order. The two lists share their ids by
 * ConstantTable index: the records built with indices 10, 30 and 82 appear in both lists. The
 * single-feature and minimal records, with ids from indices 6 and 11, have no property entry.
 */
using System.Collections.Generic;

/// <summary>
/// One instance serves both interfaces, and the builders are virtual, so a subclass can replace or
/// extend any record set.
/// </summary>
internal class CapabilityCatalog : IFeatureSource, IMemoryBankSource
{
    public List<Capability> GetCapabilityList()
    {
        // The base builder creates a new list on every call, so a caller may change the returned
        // list without affecting later calls.
        return this.BuildCapabilityRecords();
    }

    public List<PropertyEntry> GetMemoryBankList()
    {
        return this.BuildPropertyRecords();
    }

    protected virtual List<Capability> BuildCapabilityRecords()
    {
        List<Capability> capabilityBytes = new List<Capability>();

        // This order fixes the list order: ids from ConstantTable indices 10, 30, 6, 82, then 11.
        AddCapabilityRecords(capabilityBytes);
        AddBulkCapabilityRecords(capabilityBytes);
        AddSingleFeatureRecord(capabilityBytes);
        AddExtendedCapabilityRecords(capabilityBytes);
        AddMinimalCapabilityRecord(capabilityBytes);

        return capabilityBytes;
    }

    protected virtual List<PropertyEntry> BuildPropertyRecords()
    {
        List<PropertyEntry> propertyData = new List<PropertyEntry>();

        // These overloads take a PropertyEntry list and share names with the capability adders;
        // overload resolution picks the property version here.
        AddCapabilityRecords(propertyData);
        AddBulkCapabilityRecords(propertyData);
        AddExtendedCapabilityRecords(propertyData);

        return propertyData;
    }

    protected virtual void AddCapabilityRecords(List<Capability> capabilityBytes)
    {
        // Holds eight features, each cast from a ConstantTable value to FeatureId2.
        capabilityBytes.Add(new Capability(ConstantTable.GetValue(10))
        {
            Capabilities = new List<FeatureId2>
            {
                (FeatureId2)ConstantTable.GetValue(5),
                (FeatureId2)ConstantTable.GetValue(14),
                (FeatureId2)ConstantTable.GetValue(10),
                (FeatureId2)ConstantTable.GetValue(7),
                (FeatureId2)ConstantTable.GetValue(30),
                (FeatureId2)ConstantTable.GetValue(4),
                (FeatureId2)ConstantTable.GetValue(6),
                (FeatureId2)ConstantTable.GetValue(43)
            }
        });
    }

    protected virtual void AddCapabilityRecords(List<PropertyEntry> propertyData)
    {
        // The key and the cast ConfigParameter value both come from index 14.
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.GetValue(10));
        p.IndexMap.Add(ConstantTable.GetValue(14), (ConfigParameter)ConstantTable.GetValue(14));
        propertyData.Add((PropertyEntry)p);
    }

    protected virtual void AddBulkCapabilityRecords(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.GetValue(30));
        // Each key index here repeats the previous entry's value index, as in 2 then 10, 10 then
        // 7, and so on through 4 then 6.
        p.IndexMap.Add(ConstantTable.GetValue(2), (ConfigParameter)ConstantTable.GetValue(10));
        p.IndexMap.Add(ConstantTable.GetValue(10), (ConfigParameter)ConstantTable.GetValue(7));
        p.IndexMap.Add(ConstantTable.GetValue(7), (ConfigParameter)ConstantTable.GetValue(30));
        p.IndexMap.Add(ConstantTable.GetValue(30), (ConfigParameter)ConstantTable.GetValue(4));
        p.IndexMap.Add(ConstantTable.GetValue(4), (ConfigParameter)ConstantTable.GetValue(6));
        propertyData.Add((PropertyEntry)p);
    }

    protected virtual void AddExtendedCapabilityRecords(List<PropertyEntry> propertyData)
    {
        // Uses the same index 82 as the extended capability record, which pairs the two.
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.GetValue(82));
        p.IndexMap.Add(ConstantTable.GetValue(14), (ConfigParameter)ConstantTable.GetValue(5));
        p.IndexMap.Add(ConstantTable.GetValue(30), (ConfigParameter)ConstantTable.GetValue(0));
        propertyData.Add((PropertyEntry)p);
    }

    protected virtual void AddBulkCapabilityRecords(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.GetValue(30))
        {
            Capabilities = new List<FeatureId2>
            {
                (FeatureId2)ConstantTable.GetValue(82),
                (FeatureId2)ConstantTable.GetValue(15),
                (FeatureId2)ConstantTable.GetValue(11),
                (FeatureId2)ConstantTable.GetValue(12),
                (FeatureId2)ConstantTable.GetValue(45),
                (FeatureId2)ConstantTable.GetValue(47),
                (FeatureId2)ConstantTable.GetValue(44),
                (FeatureId2)ConstantTable.GetValue(50)
            }
        });
    }

    protected virtual void AddSingleFeatureRecord(List<Capability> capabilityBytes)
    {
        // Holds a single feature and has no matching property entry.
        capabilityBytes.Add(new Capability(ConstantTable.GetValue(6))
        {
            Capabilities = new List<FeatureId2>
            {
                (FeatureId2)ConstantTable.GetValue(84)
            }
        });
    }

    protected virtual void AddExtendedCapabilityRecords(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.GetValue(82))
        {
            Capabilities = new List<FeatureId2>
            {
                (FeatureId2)ConstantTable.GetValue(52),
                (FeatureId2)ConstantTable.GetValue(34),
                (FeatureId2)ConstantTable.GetValue(36),
                (FeatureId2)ConstantTable.GetValue(29),
                (FeatureId2)ConstantTable.GetValue(69),
                (FeatureId2)ConstantTable.GetValue(27),
                (FeatureId2)ConstantTable.GetValue(49),
                (FeatureId2)ConstantTable.GetValue(31)
            }
        });
    }

    protected virtual void AddMinimalCapabilityRecord(List<Capability> capabilityBytes)
    {
        // Added last, so it is always the final capability record in the base list.
        capabilityBytes.Add(new Capability(ConstantTable.GetValue(11))
        {
            Capabilities = new List<FeatureId2>
            {
                (FeatureId2)ConstantTable.GetValue(2),
                (FeatureId2)ConstantTable.GetValue(28)
            }
        });
    }
}
