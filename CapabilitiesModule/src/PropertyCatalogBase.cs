/*
 * Builds the ordered list of property entries that GetMemoryBankList returns. BuildProperties runs
 * eight steps in a fixed order, and subclasses fill the empty steps or append to an options entry
 * through hooks. Each shown override calls base first, so its additions follow the inherited ones.
 * For Byte2ExtendedCatalog the list has 14 items: three descriptors, the two options entries, the
 * curve, primary and curve selection properties, and six lookup properties.
 */
using System.Collections.Generic;

internal class PropertyCatalogBase : IMemoryBankSource
{
    public List<PropertyEntry> GetMemoryBankList()
    {
        // Builds a new list on every call; nothing is kept between calls.
        return BuildProperties();
    }

    protected virtual List<PropertyEntry> BuildProperties()
    {
        // The step order sets the list order, so moving a call moves that step's entries within
        // the returned list.
        List<PropertyEntry> list = new List<PropertyEntry>();

        AddDescriptorProperties(list);
        AddOptionsProperties(list);
        AddExtraProperties(list);
        AddTrailingProperties(list);
        AddCurveProperty(list);
        AddPrimaryProperty(list);
        AddSecondaryProperties(list);
        AddLookupProperties(list);

        return list;
    }

    protected virtual void AddDescriptorProperties(List<PropertyEntry> propertyData)
    {
        PropertyEntry capabilitiesDescriptor = new NamedProperty((ConfigParameter)ConstantTable.aar(15), ConstantTable.aar(10), ConstantTable.aar(5));
        PropertyEntry capabilitiesDescriptor2 = new NamedProperty((ConfigParameter)ConstantTable.aar(11), ConstantTable.aar(7), ConstantTable.aar(0));
        PropertyEntry capabilitiesDescriptor3 = new NamedProperty((ConfigParameter)ConstantTable.aar(12), ConstantTable.aar(4), ConstantTable.aar(0));

        propertyData.Add(capabilitiesDescriptor);
        propertyData.Add(capabilitiesDescriptor2);
        propertyData.Add(capabilitiesDescriptor3);
    }

    protected virtual void AddOptionsProperties(List<PropertyEntry> propertyData)
    {
        // The four fixed entries come first, and AddByte1Options then appends more. For
        // Byte2OptionsCatalog it appends keys aar(10), 7, 30 and 4 in that order, giving eight
        // entries.
        ExtendedPropertyEntry productOptionsByte1 = new ExtendedPropertyEntry(ConstantTable.aar(43));
        productOptionsByte1.agl.Add(ConstantTable.aar(2), (ConfigParameter)ConstantTable.aar(29));
        productOptionsByte1.agl.Add(ConstantTable.aar(5), (ConfigParameter)ConstantTable.aar(69));
        productOptionsByte1.agl.Add(ConstantTable.aar(0), (ConfigParameter)ConstantTable.aar(27));
        productOptionsByte1.agl.Add(ConstantTable.aar(14), (ConfigParameter)ConstantTable.aar(28));
        AddByte1Options(productOptionsByte1);
        propertyData.Add(productOptionsByte1);
    }

    protected virtual void AddByte1Options(ExtendedPropertyEntry productOptionsByte1)
    {

    }

    protected virtual void AddPrimaryProperty(List<PropertyEntry> propertyData)
    {
    }

    protected virtual void AddCurveProperty(List<PropertyEntry> propertyData)
    {
    }

    protected virtual void AddByte3Options(ExtendedPropertyEntry productOptionsByte3)
    {
    }

    protected virtual void AddExtraProperties(List<PropertyEntry> propertyData)
    {
    }

    protected virtual void AddTrailingProperties(List<PropertyEntry> propertyData)
    {
    }

    protected virtual void AddLookupProperties(List<PropertyEntry> propertyData)
    {
    }

    protected virtual void AddSecondaryProperties(List<PropertyEntry> propertyData)
    {
    }
}
