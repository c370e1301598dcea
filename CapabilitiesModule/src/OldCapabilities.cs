/*
 * Builds fixed capability and property descriptions through chains of subclasses, each overriding
 * a hook method of its parent to append entries to a list the caller passes in. The public entry
 * points (GetCapabilities, GetMemoryBankList) create a new list on every call, run their hooks in
 * a fixed order and return it, so nothing is kept between calls. Overrides replace the parent's
 * hook rather than calling base, which is why each deeper class repeats its parent's entries
 * before adding its own. Every name and value is looked up through getMessage by number.
 */
using System.Collections.Generic;

using static ConstantTable;

/// <summary>
/// Fills only the AddDisplayProperties hook of FullDescriptorSetBuilder, with one
/// ExtendedPropertyEntry of five key/value segments. Every other hook behaves as that base class
/// defines it.
/// </summary>
internal class ProfileLevelOne : FullDescriptorSetBuilder
{
    protected override void AddDisplayProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry vendorSetting = new ExtendedPropertyEntry(getMessage(30));
        vendorSetting.propertySegments
            .Add(getMessage(5), getMessage(64));
        vendorSetting.propertySegments
            .Add(getMessage(0), getMessage(66));
        vendorSetting.propertySegments
            .Add(getMessage(14), getMessage(61));
        vendorSetting.propertySegments
            .Add(getMessage(10), getMessage(63));
        vendorSetting.propertySegments
            .Add(getMessage(7), getMessage(65));
        // The entry is appended only after all of its segments are set, so the list never holds a
        // partly built entry.
        propertyData.Add(vendorSetting);
    }
}

/// <summary>
/// Derives from ProfileLevelOne but replaces its display output and also fills the reserved hook.
/// </summary>
internal class ProfileLevelTwo : ProfileLevelOne
{
    /// <summary>
    /// Does not call base, so the five segments of ProfileLevelOne are written out again here in
    /// the same order and a sixth pair follows them. Changing a shared pair means editing every
    /// level that repeats it.
    /// </summary>
    protected override void AddDisplayProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry vendorSetting = new ExtendedPropertyEntry(getMessage(30));
        vendorSetting.propertySegments
            .Add(getMessage(5), getMessage(64));
        vendorSetting.propertySegments
            .Add(getMessage(0), getMessage(66));
        vendorSetting.propertySegments
            .Add(getMessage(14), getMessage(61));
        vendorSetting.propertySegments
            .Add(getMessage(10), getMessage(63));
        vendorSetting.propertySegments
            .Add(getMessage(7), getMessage(65));
        vendorSetting.propertySegments
            .Add(getMessage(30), getMessage(24));
        propertyData.Add(vendorSetting);
    }

    /// <summary>
    /// Adds a second entry with three segments through the reserved hook, which ProfileLevelOne
    /// leaves to the base class.
    /// </summary>
    protected override void AddReservedProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry reservedSetting = new ExtendedPropertyEntry(getMessage(4));
        reservedSetting.propertySegments
            .Add(getMessage(0), getMessage(21));
        reservedSetting.propertySegments
            .Add(getMessage(14), getMessage(20));
        reservedSetting.propertySegments
            .Add(getMessage(10), getMessage(85));
        propertyData.Add(reservedSetting);
    }
}

/// <summary>
/// Keeps both property hooks of ProfileLevelTwo and adds one Capability with eight events through
/// AddCoreCapabilities.
/// </summary>
internal class CapabilityLevelOne : ProfileLevelTwo
{
    protected override void AddCoreCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(10))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(17),
                getMessage(22),
                getMessage(111),
                getMessage(173),
                getMessage(189),
                getMessage(55),
                getMessage(56),
                getMessage(71)
            }
        });
    }
}

/// <summary>
/// Inherits the core capability of CapabilityLevelOne and the reserved entry of ProfileLevelTwo,
/// and only widens the display entry.
/// </summary>
internal class ProfileLevelThree : CapabilityLevelOne
{
    /// <summary>
    /// Seven segments: the six of ProfileLevelTwo in the same order, then one more pair.
    /// </summary>
    protected override void AddDisplayProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry vendorSetting = new ExtendedPropertyEntry(getMessage(30));
        vendorSetting.propertySegments
            .Add(getMessage(5), getMessage(64));
        vendorSetting.propertySegments
            .Add(getMessage(0), getMessage(66));
        vendorSetting.propertySegments
            .Add(getMessage(14), getMessage(61));
        vendorSetting.propertySegments
            .Add(getMessage(10), getMessage(63));
        vendorSetting.propertySegments
            .Add(getMessage(7), getMessage(65));
        vendorSetting.propertySegments
            .Add(getMessage(30), getMessage(24));
        vendorSetting.propertySegments
            .Add(getMessage(4), getMessage(67));
        propertyData.Add(vendorSetting);
    }
}

/// <summary>
/// Deepest class of this chain. Its display entry comes from ProfileLevelThree, the reserved entry
/// from ProfileLevelTwo and the core capability from CapabilityLevelOne, plus the capability added
/// here.
/// </summary>
internal class CapabilityLevelTwo : ProfileLevelThree
{
    /// <summary>
    /// Adds one more Capability with eight events. Whether it lands before or after the core entry
    /// depends on the order in which the base class calls its hooks.
    /// </summary>
    protected override void AddExtendedCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(82))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(57),
                getMessage(60),
                getMessage(64),
                getMessage(66),
                getMessage(2),
                getMessage(61),
                getMessage(59),
                getMessage(26)
            }
        });
    }
}

/// <summary>
/// IFeatureSource whose helper methods are not virtual, so subclasses cannot change its output.
/// Each GetCapabilities call returns a new list holding one Capability with three events.
/// </summary>
internal class BasicCapabilityProvider2 : IFeatureSource
{
    public List<Capability> GetCapabilities()
    {
        return BuildCapabilities();
    }

    protected List<Capability> BuildCapabilities()
    {
        List<Capability> capabilityBytes = new List<Capability>();
        AddBaseCapabilities(capabilityBytes);
        return capabilityBytes;
    }

    protected void AddBaseCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(10))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(86),
                getMessage(62),
                getMessage(63)
            }
        });
    }
}

/// <summary>
/// IFeatureSource built as a template: CreateCapabilityList runs four virtual hooks in a fixed
/// order, and subclasses override those hooks to shape the result.
/// </summary>
internal class ExtendedCapabilityProvider2 : IFeatureSource
{
    public List<Capability> GetCapabilities()
    {
        return CreateCapabilityList();
    }

    /// <summary>
    /// The order of the hook calls sets the order of capabilities in the returned list. With no
    /// overrides, only the media hook adds anything, so the list has exactly one element.
    /// </summary>
    protected virtual List<Capability> CreateCapabilityList()
    {
        List<Capability> capabilityBytes = new List<Capability>();
        AddMediaCapabilities(capabilityBytes);
        AddOptionalCapabilitiesA(capabilityBytes);
        AddOptionalCapabilitiesB(capabilityBytes);
        AddOptionalCapabilitiesC(capabilityBytes);
        return capabilityBytes;
    }

    /// <summary>
    /// Default media entry with four events. ExtendedMediaProvider replaces this entry instead of
    /// adding a second one.
    /// </summary>
    protected virtual void AddMediaCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(10))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(65),
                getMessage(24),
                getMessage(67),
                getMessage(72)
            }
        });
    }

    /// <summary>
    /// Empty by default. The NamedCapability classes fill it with one entry, which lands right
    /// after the media entry.
    /// </summary>
    protected virtual void AddOptionalCapabilitiesA(List<Capability> capabilityBytes)
    {
    }

    /// <summary>
    /// Empty hook. Like AddOptionalCapabilitiesC, it adds nothing unless a subclass overrides it.
    /// </summary>
    protected virtual void AddOptionalCapabilitiesB(List<Capability> capabilityBytes)
    {
    }

    protected virtual void AddOptionalCapabilitiesC(List<Capability> capabilityBytes)
    {
    }
}

/// <summary>
/// Replaces the media entry with eight events, the first four matching the default in the same
/// order. Lists built by this class and its subclasses therefore start with this widened entry.
/// </summary>
internal class ExtendedMediaProvider : ExtendedCapabilityProvider2
{
    protected override void AddMediaCapabilities(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(10))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(65),
                getMessage(24),
                getMessage(67),
                getMessage(72),
                getMessage(73),
                getMessage(74),
                getMessage(75),
                getMessage(76)
            }
        });
    }
}

/// <summary>
/// Adds a second Capability through hook A. Combined with the media entry of ExtendedMediaProvider,
/// the result holds two capabilities, with media first.
/// </summary>
internal class NamedCapabilityOne : ExtendedMediaProvider
{
    protected override void AddOptionalCapabilitiesA(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(7))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(18),
                getMessage(93)
            }
        });
    }
}

/// <summary>
/// Overrides hook A again without calling base: it restates the two events of NamedCapabilityOne
/// and appends a third, so hook A still contributes exactly one entry.
/// </summary>
internal class NamedCapabilityTwo : NamedCapabilityOne
{
    protected override void AddOptionalCapabilitiesA(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(7))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(18),
                getMessage(93),
                getMessage(87)
            }
        });
    }
}

/// <summary>
/// Same pattern one step further: four events, the first three as in NamedCapabilityTwo.
/// </summary>
internal class NamedCapabilityThree : NamedCapabilityTwo
{
    protected override void AddOptionalCapabilitiesA(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(7))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(18),
                getMessage(93),
                getMessage(87),
                getMessage(88)
            }
        });
    }
}

/// <summary>
/// Changes only the device step of PropertyProvider.AddPropertyEntries. The single NamedProperty is
/// replaced by an ExtendedPropertyEntry with two segments at the same position, between the seventh
/// and eighth NamedProperty entries, so the list still has thirteen entries.
/// </summary>
internal class FinalPropertyProvider : PropertyProvider
{
    protected override void AddDeviceProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry hardwareSetting = new ExtendedPropertyEntry(getMessage(84));
        hardwareSetting.propertySegments
            .Add(getMessage(2), getMessage(101));
        hardwareSetting.propertySegments
            .Add(getMessage(5), getMessage(25));
        propertyData.Add(hardwareSetting);
    }
}

/// <summary>
/// Implements both IFeatureSource and IMemoryBankSource. Each interface method builds a fresh list
/// on every call, so changing a returned list does not affect later calls.
/// </summary>
internal class PropertyProvider : IFeatureSource, IMemoryBankSource
{
    public List<Capability> GetCapabilities()
    {
        return CreateCapabilityEntries();
    }

    public List<PropertyEntry> GetMemoryBankList()
    {
        return CreatePropertyEntries();
    }

    protected List<Capability> CreateCapabilityEntries()
    {
        List<Capability> capabilityBytes = new List<Capability>();
        AddCapabilityEntries(capabilityBytes);
        return capabilityBytes;
    }

    protected List<PropertyEntry> CreatePropertyEntries()
    {
        List<PropertyEntry> propertyData = new List<PropertyEntry>();
        AddPropertyEntries(propertyData);
        return propertyData;
    }

    /// <summary>
    /// Builds the memory bank list in a fixed order: four NamedProperty entries, a segmented entry
    /// with eight pairs, one NamedProperty, a two-pair segmented entry, two more NamedProperty
    /// entries, the device hook, three NamedProperty entries, then the trailing hook. With no
    /// overrides this yields thirteen entries. The method is not virtual, so subclasses can change
    /// only the device and trailing steps.
    /// </summary>
    protected void AddPropertyEntries(List<PropertyEntry> propertyData)
    {
        PropertyEntry entry1 = new NamedProperty(getMessage(72), getMessage(10), getMessage(0));
        propertyData.Add(entry1);

        PropertyEntry entry2 = new NamedProperty(getMessage(73), getMessage(30), getMessage(0));
        propertyData.Add(entry2);

        PropertyEntry entry3 = new NamedProperty(getMessage(74), getMessage(6), getMessage(0));
        propertyData.Add(entry3);

        PropertyEntry entry4 = new NamedProperty(getMessage(75), getMessage(82), getMessage(5));
        propertyData.Add(entry4);

        ExtendedPropertyEntry segmentSetting = new ExtendedPropertyEntry(getMessage(15));
        segmentSetting.propertySegments
            .Add(getMessage(2), getMessage(76));
        segmentSetting.propertySegments
            .Add(getMessage(5), getMessage(18));
        segmentSetting.propertySegments
            .Add(getMessage(0), getMessage(93));
        segmentSetting.propertySegments
            .Add(getMessage(14), getMessage(87));
        segmentSetting.propertySegments
            .Add(getMessage(10), getMessage(88));
        segmentSetting.propertySegments
            .Add(getMessage(7), getMessage(89));
        segmentSetting.propertySegments
            .Add(getMessage(30), getMessage(90));
        segmentSetting.propertySegments
            .Add(getMessage(4), getMessage(99));
        propertyData.Add(segmentSetting);

        PropertyEntry entry5 = new NamedProperty(getMessage(103), getMessage(11), getMessage(5));
        propertyData.Add(entry5);

        ExtendedPropertyEntry bankSetting = new ExtendedPropertyEntry(getMessage(12));
        bankSetting.propertySegments
            .Add(getMessage(2), getMessage(125));
        bankSetting.propertySegments
            .Add(getMessage(5), getMessage(1));
        propertyData.Add(bankSetting);

        PropertyEntry entry6 = new NamedProperty(getMessage(108), getMessage(45), getMessage(0));
        propertyData.Add(entry6);

        PropertyEntry entry7 = new NamedProperty(getMessage(9), getMessage(44), getMessage(0));
        propertyData.Add(entry7);

        // The device hook sits in the middle of the list. An override that adds exactly one item
        // shifts nothing else, but adding more moves entry8 and everything after it to later
        // indexes.
        AddDeviceProperties(propertyData);

        PropertyEntry entry8 = new NamedProperty(getMessage(110), getMessage(52), getMessage(5));
        propertyData.Add(entry8);

        PropertyEntry entry9 = new NamedProperty(getMessage(79), getMessage(34), getMessage(5));
        propertyData.Add(entry9);

        PropertyEntry entry10 = new NamedProperty(getMessage(80), getMessage(36), getMessage(5));
        propertyData.Add(entry10);

        // Runs last, so anything a subclass adds here follows all of the fixed entries.
        FillTrailingProperties(propertyData);
    }

    /// <summary>
    /// Default device entry: a single NamedProperty. FinalPropertyProvider swaps in a segmented
    /// entry instead.
    /// </summary>
    protected virtual void AddDeviceProperties(List<PropertyEntry> propertyData)
    {
        PropertyEntry deviceSetting = new NamedProperty(getMessage(101), getMessage(84), getMessage(5));
        propertyData.Add(deviceSetting);
    }

    protected virtual void FillOptionalProperties(List<PropertyEntry> propertyData)
    {
    }

    /// <summary>
    /// Supplies the only Capability returned by GetCapabilities. It is not virtual, so every
    /// subclass reports the same capability list.
    /// </summary>
    protected void AddCapabilityEntries(List<Capability> capabilityBytes)
    {
        capabilityBytes.Add(new Capability(getMessage(15))
        {
            supportedEvents = new List<FeatureId2>()
            {
                getMessage(2),
                getMessage(2),
                getMessage(25)
            }
        });
    }

    protected virtual void FillTrailingProperties(List<PropertyEntry> propertyData)
    {
    }
}
