/*
 * Produces a memory-bank list of property entries, built fresh on every GetMemoryBankList call.
 * BuildPropertyList creates an empty list and runs four virtual hooks in a fixed order: three
 * basic NamedProperty entries, one ExtendedPropertyEntry with three bit mappings, then two groups
 * of four NamedProperty entries. A subclass can override any hook to change its group while
 * keeping the overall order.
 */
using System.Collections.Generic;

class PropertyListProvider : IMemoryBankSource
{
    public List<PropertyEntry> GetMemoryBankList()
    {
        return BuildPropertyList();
    }

    protected List<PropertyEntry> BuildPropertyList()
    {
        List<PropertyEntry> propertyBytes = new List<PropertyEntry>();
        AddBasicProperties(propertyBytes);
        // With the default hooks, the option entry sits between the basic and extended groups, at
        // index three.
        AddOptionProperties(propertyBytes);
        AddExtendedProperties(propertyBytes);
        AddSecondaryExtendedProperties(propertyBytes);
        return propertyBytes;
    }

    protected virtual void AddBasicProperties(List<PropertyEntry> propertyBytes)
    {
        // All three basic entries pass ConstantTable.Get(5) as the last constructor argument, as
        // do both extended groups below.
        PropertyEntry first = new NamedProperty((ConfigParameter)ConstantTable.Get(194), ConstantTable.Get(10), ConstantTable.Get(5));
        PropertyEntry second = new NamedProperty((ConfigParameter)ConstantTable.Get(195), ConstantTable.Get(7), ConstantTable.Get(5));
        PropertyEntry third = new NamedProperty((ConfigParameter)ConstantTable.Get(196), ConstantTable.Get(30), ConstantTable.Get(5));
        propertyBytes.Add(first);
        propertyBytes.Add(second);
        propertyBytes.Add(third);
    }

    protected virtual void AddOptionProperties(List<PropertyEntry> propertyBytes)
    {
        ExtendedPropertyEntry options = new ExtendedPropertyEntry(ConstantTable.Get(4));
        // Each bitsAndValues.Add pairs a ConstantTable key with a ConfigParameter, and the three
        // keys here come from different lookups.
        options.bitsAndValues.Add(ConstantTable.Get(2), (ConfigParameter)ConstantTable.Get(192));
        options.bitsAndValues.Add(ConstantTable.Get(5), (ConfigParameter)ConstantTable.Get(190));
        options.bitsAndValues.Add(ConstantTable.Get(14), (ConfigParameter)ConstantTable.Get(197));
        propertyBytes.Add(options);
    }

    protected virtual void AddExtendedProperties(List<PropertyEntry> propertyBytes)
    {
        PropertyEntry first = new NamedProperty((ConfigParameter)ConstantTable.Get(198), ConstantTable.Get(6), ConstantTable.Get(5));
        PropertyEntry second = new NamedProperty((ConfigParameter)ConstantTable.Get(178), ConstantTable.Get(43), ConstantTable.Get(5));
        PropertyEntry third = new NamedProperty((ConfigParameter)ConstantTable.Get(199), ConstantTable.Get(15), ConstantTable.Get(5));
        PropertyEntry fourth = new NamedProperty((ConfigParameter)ConstantTable.Get(200), ConstantTable.Get(11), ConstantTable.Get(5));
        propertyBytes.Add(first);
        propertyBytes.Add(second);
        propertyBytes.Add(third);
        propertyBytes.Add(fourth);
    }

    protected virtual void AddSecondaryExtendedProperties(List<PropertyEntry> propertyBytes)
    {
        // Reuses the same four parameter ids as AddExtendedProperties, in the same order, with
        // different second arguments, so the finished list holds each of those ids twice.
        PropertyEntry first = new NamedProperty((ConfigParameter)ConstantTable.Get(198), ConstantTable.Get(40), ConstantTable.Get(5));
        PropertyEntry second = new NamedProperty((ConfigParameter)ConstantTable.Get(178), ConstantTable.Get(38), ConstantTable.Get(5));
        PropertyEntry third = new NamedProperty((ConfigParameter)ConstantTable.Get(199), ConstantTable.Get(53), ConstantTable.Get(5));
        PropertyEntry fourth = new NamedProperty((ConfigParameter)ConstantTable.Get(200), ConstantTable.Get(54), ConstantTable.Get(5));
        propertyBytes.Add(first);
        propertyBytes.Add(second);
        propertyBytes.Add(third);
        propertyBytes.Add(fourth);
    }
}
