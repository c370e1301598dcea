/*
 * Builds one options entry with eight fixed entries keyed aar(2), 5, 0, 14, 10, 7, 30 and 4, in
 * that order. It then passes the entry to AddByte2Options so an override can append more before
 * the entry is added to the list.
 */
using System.Collections.Generic;

internal class ExtendedPropertyCatalog : PropertyDataProvider
{
    protected override void AddExtraProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry smartOverrideControlByte = new ExtendedPropertyEntry(ConstantTable.aar(36));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(2), (ConfigParameter)ConstantTable.aar(189));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(5), (ConfigParameter)ConstantTable.aar(23));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(0), (ConfigParameter)ConstantTable.aar(55));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(14), (ConfigParameter)ConstantTable.aar(56));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(10), (ConfigParameter)ConstantTable.aar(71));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(7), (ConfigParameter)ConstantTable.aar(58));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(30), (ConfigParameter)ConstantTable.aar(57));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(4), (ConfigParameter)ConstantTable.aar(59));
        // Before the hook runs, this entry already holds the same eight keys, in the same order,
        // that the first options entry reaches across the full Byte2OptionsCatalog chain.
        AddByte2Options(smartOverrideControlByte);
        propertyData.Add(smartOverrideControlByte);
    }
}
