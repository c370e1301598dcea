/*
 * Adds one trailing ExtendedPropertyEntry after the inherited options. It fills the entry with two
 * bit mappings, passes it through the byte-three options hook, and then appends it.
 */
using System.Collections.Generic;

class PropertyDataProvider : DefaultOptionsProvider
{
    protected override void AddByte3Options(ExtendedPropertyEntry productOptionsByte3)
    {
        // This only defers to the base, so its behavior matches the inherited hook.
        base.AddByte3Options(productOptionsByte3);
    }

    protected override void AddTrailingProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry productOptions3Byte2 = new ExtendedPropertyEntry(ConstantTable.Get(34));
        productOptions3Byte2.bitsAndValues.Add(ConstantTable.Get(2), (ConfigParameter)ConstantTable.Get(34));
        productOptions3Byte2.bitsAndValues.Add(ConstantTable.Get(5), (ConfigParameter)ConstantTable.Get(36));
        AddByte3Options(productOptions3Byte2);
        propertyData.Add(productOptions3Byte2);
    }
}
