/*
 * Builds lists of capability descriptors and property entries from ConstantTable lookups and hands
 * them out through GetCapabilities and GetMemoryBankList. DescriptorProvider fills one flat
 * property list and a single capability. DescriptorSetBuilder assembles both lists from ordered
 * virtual steps, which ExtendedDescriptorSetBuilder and FullDescriptorSetBuilder override to add
 * or enlarge entries. Each Get call builds a new list, so no state is shared between calls or
 * instances, and the order of entries in each list follows the order of the Add calls.
 */
using System.Collections.Generic;

/// <summary>
/// Supplies one capability and a fixed run of named properties. A subclass can replace the property
/// run by overriding AddProperties, but it cannot change the capability list because
/// AddCapabilities is not virtual.
/// </summary>
class DescriptorProvider : IMemoryBankSource
{
    public List<Capability> GetCapabilities()
    {
        return CreateCapabilities();
    }
    /// <summary>
    /// Each call creates a new list and fills it through AddProperties, so a caller may change the
    /// returned list without affecting what later calls return.
    /// </summary>
    public List<PropertyEntry> GetMemoryBankList()
    {
        List<PropertyEntry> propertyData = new List<PropertyEntry>();
        AddProperties(propertyData);
        return propertyData;
    }
    protected virtual void AddProperties(List<PropertyEntry> propertyData)
    {
        // Each entry pairs a ConfigParameter with two further table values. The eighteen calls
        // below run in sequence, so the returned list holds eighteen entries in exactly this
        // order. Indices 98, 102, 106 and 107 also appear as feature ids in AddCapabilities.
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(98), ConstantTable.Get(10), ConstantTable.Get(5)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(102), ConstantTable.Get(7), ConstantTable.Get(5)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(128), ConstantTable.Get(30), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(106), ConstantTable.Get(6), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(100), ConstantTable.Get(82), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(107), ConstantTable.Get(11), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(104), ConstantTable.Get(45), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(127), ConstantTable.Get(44), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(105), ConstantTable.Get(84), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(109), ConstantTable.Get(34), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(112), ConstantTable.Get(29), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(116), ConstantTable.Get(27), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(113), ConstantTable.Get(49), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(117), ConstantTable.Get(51), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(114), ConstantTable.Get(37), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(121), ConstantTable.Get(33), ConstantTable.Get(0)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(122), ConstantTable.Get(40), ConstantTable.Get(5)));
        propertyData.Add(new NamedProperty((ConfigParameter)ConstantTable.Get(119), ConstantTable.Get(38), ConstantTable.Get(5)));
    }
    /// <summary>
    /// Wraps AddCapabilities in a fresh list, so GetCapabilities returns exactly one capability
    /// carrying four features.
    /// </summary>
    protected List<Capability> CreateCapabilities()
    {
        List<Capability> capabilityBytes = new List<Capability>();
        AddCapabilities(capabilityBytes);

        return capabilityBytes;
    }
    protected void AddCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(10))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(98), (FeatureId2)ConstantTable.Get(102),
                                              (FeatureId2)ConstantTable.Get(106), (FeatureId2)ConstantTable.Get(107),
                                            }
        });
    }
}
/// <summary>
/// Overrides the flag step of its base class to add one capability with two features, taken from
/// table indices 105 and 109. DescriptorProvider uses the same two indices for two of its
/// properties.
/// </summary>
class CompactCapabilityProvider : FlagCapabilityProvider
{
    protected override void AddFlagCapability(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(ConstantTable.Get(10))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(105), (FeatureId2)ConstantTable.Get(109),
                                            }
        });
    }
}
/// <summary>
/// Implements both sources through template methods: BuildCapabilities and BuildProperties each run
/// three virtual steps in a fixed order. A subclass changes the output by overriding one step or
/// the whole sequence.
/// </summary>
class DescriptorSetBuilder : IFeatureSource, IMemoryBankSource
{
    public List<Capability> GetCapabilities()
    {
        return BuildCapabilities();
    }
    public List<PropertyEntry> GetMemoryBankList()
    {
        return BuildProperties();
    }
    protected virtual List<Capability> BuildCapabilities()
    {
        List<Capability> capabilities = new List<Capability>();
        // Step order sets list order. With this base class the result is three capabilities,
        // carrying six, one and six features.
        AddCoreCapabilities(capabilities);
        AddMinimalCapabilities(capabilities);
        AddExtendedCapabilities(capabilities);
        return capabilities;
    }
    protected virtual List<PropertyEntry> BuildProperties()
    {
        List<PropertyEntry> propertyData = new List<PropertyEntry>();
        // AddReservedProperties adds nothing here, so the base result is two entries: a display
        // entry with one parameter and a sensor entry with two.
        AddDisplayProperties(propertyData);
        AddReservedProperties(propertyData);
        AddSensorProperties(propertyData);
        return propertyData;
    }
    protected virtual void AddDisplayProperties(List<PropertyEntry> propertyData)
    {
        // Each Add on Parameters attaches one ConfigParameter under a key read from the table, and
        // the finished entry then joins the list.
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.Get(30));
        p.Parameters.Add(ConstantTable.Get(14), (ConfigParameter)ConstantTable.Get(61));
        propertyData.Add(p);
    }
    protected virtual void AddReservedProperties(List<PropertyEntry> propertyData)
    {
    }
    protected virtual void AddSensorProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.Get(82));
        p.Parameters.Add(ConstantTable.Get(0), (ConfigParameter)ConstantTable.Get(62));
        p.Parameters.Add(ConstantTable.Get(14), (ConfigParameter)ConstantTable.Get(86));
        propertyData.Add(p);
    }
    protected virtual void AddCoreCapabilities(List<Capability> capabilities)
    {
        capabilities.Add(new Capability(ConstantTable.Get(10))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(17), (FeatureId2)ConstantTable.Get(22), (FeatureId2)ConstantTable.Get(111),
                                              (FeatureId2)ConstantTable.Get(173), (FeatureId2)ConstantTable.Get(189), (FeatureId2)ConstantTable.Get(23)
                                            }
        });
    }
    protected virtual void AddMinimalCapabilities(List<Capability> capabilities)
    {
        capabilities.Add(new Capability(ConstantTable.Get(30))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(58)
                                            }
        });
    }
    protected virtual void AddExtendedCapabilities(List<Capability> capabilities)
    {
        capabilities.Add(new Capability(ConstantTable.Get(82))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(57), (FeatureId2)ConstantTable.Get(60), (FeatureId2)ConstantTable.Get(64),
                                              (FeatureId2)ConstantTable.Get(66), (FeatureId2)ConstantTable.Get(2), (FeatureId2)ConstantTable.Get(61)
                                            }
        });
    }
}
/// <summary>
/// Builds on the base builder by adding a fourth capability and a reserved property entry, and by
/// widening the display entry to three parameters. AddSensorProperties and BuildProperties are
/// inherited unchanged.
/// </summary>
class ExtendedDescriptorSetBuilder : DescriptorSetBuilder
{
    /// <summary>
    /// Replaces the base sequence instead of calling it, so that AddSimpleCapabilities can run
    /// between the minimal and extended steps. A step later added to the base BuildCapabilities
    /// will not appear here unless it is also added to this method.
    /// </summary>
    protected override List<Capability> BuildCapabilities()
    {
        List<Capability> capabilities = new List<Capability>();
        AddCoreCapabilities(capabilities);
        AddMinimalCapabilities(capabilities);
        AddSimpleCapabilities(capabilities);
        AddExtendedCapabilities(capabilities);
        return capabilities;
    }
    protected override void AddDisplayProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.Get(30));
        p.Parameters.Add(ConstantTable.Get(5), (ConfigParameter)ConstantTable.Get(64));
        p.Parameters.Add(ConstantTable.Get(0), (ConfigParameter)ConstantTable.Get(66));
        p.Parameters.Add(ConstantTable.Get(14), (ConfigParameter)ConstantTable.Get(61));
        propertyData.Add(p);
    }
    protected override void AddReservedProperties(List<PropertyEntry> propertyData)
    {
        // Fills the step that is empty in the base class, so BuildProperties here yields three
        // entries in this order: display, reserved, sensor.
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.Get(4));
        p.Parameters.Add(ConstantTable.Get(0), (ConfigParameter)ConstantTable.Get(21));
        p.Parameters.Add(ConstantTable.Get(14), (ConfigParameter)ConstantTable.Get(20));
        p.Parameters.Add(ConstantTable.Get(10), (ConfigParameter)ConstantTable.Get(26));
        propertyData.Add(p);
    }
    protected void AddSimpleCapabilities(List<Capability> capabilities)
    {
        // Adds four features in the order given.
        capabilities.Add(new Capability(ConstantTable.Get(4))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(2), (FeatureId2)ConstantTable.Get(2),
                                              (FeatureId2)ConstantTable.Get(2), (FeatureId2)ConstantTable.Get(21)
                                            }
        });
    }
}
/// <summary>
/// Inherits the four-step capability sequence and the reserved properties from
/// ExtendedDescriptorSetBuilder, and changes only the display entry and the extended capability.
/// </summary>
class FullDescriptorSetBuilder : ExtendedDescriptorSetBuilder
{
    /// <summary>
    /// Repeats the parent's three display parameters and adds a fourth under key index 10. It does
    /// not call base, so any change to the parent's method must be repeated here.
    /// </summary>
    protected override void AddDisplayProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry p = new ExtendedPropertyEntry(ConstantTable.Get(30));
        p.Parameters.Add(ConstantTable.Get(5), (ConfigParameter)ConstantTable.Get(64));
        p.Parameters.Add(ConstantTable.Get(0), (ConfigParameter)ConstantTable.Get(66));
        p.Parameters.Add(ConstantTable.Get(14), (ConfigParameter)ConstantTable.Get(61));
        p.Parameters.Add(ConstantTable.Get(10), (ConfigParameter)ConstantTable.Get(63));
        propertyData.Add(p);
    }
    protected override void AddExtendedCapabilities(List<Capability> capabilities)
    {
        // Through the inherited BuildCapabilities, the list runs core, minimal, simple, then this
        // entry, giving four capabilities in total. This entry has the base version's six features
        // plus one more at index 59.
        capabilities.Add(new Capability(ConstantTable.Get(82))
        {
            Features = new List<FeatureId2> { (FeatureId2)ConstantTable.Get(57), (FeatureId2)ConstantTable.Get(60), (FeatureId2)ConstantTable.Get(64),
                                              (FeatureId2)ConstantTable.Get(66), (FeatureId2)ConstantTable.Get(2), (FeatureId2)ConstantTable.Get(61),
                                              (FeatureId2)ConstantTable.Get(59)
                                            }
        });
    }
}
