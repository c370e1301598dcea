/*
 * Adds a second options entry and extends two inherited ones. AddExtraProperties builds the new
 * entry with two fixed entries, keyed aar(2) and aar(5), and runs the AddByte2Options hook so
 * subclasses can append to it before it joins the list. One entry is also appended to the first
 * options entry, and two to the curve selection entry, each after the inherited ones.
 */
using System.Collections.Generic;

internal class Byte2OptionsCatalog : Byte1ExtendedCatalog
{
    protected override void AddByte1Options(ExtendedPropertyEntry productOptionsByte1)
    {
        base.AddByte1Options(productOptionsByte1);
        productOptionsByte1.agl.Add(ConstantTable.aar(4), (ConfigParameter)ConstantTable.aar(40));
    }

    /// <summary>
    /// Empty here, so in a plain Byte2OptionsCatalog the entry keeps only its two fixed entries.
    /// </summary>
    protected virtual void AddByte2Options(ExtendedPropertyEntry productOptionsByte2)
    {
    }

    protected override void AddExtraProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry smartOverrideControlByte = new ExtendedPropertyEntry(ConstantTable.aar(84));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(2), (ConfigParameter)ConstantTable.aar(53));
        smartOverrideControlByte.agl.Add(ConstantTable.aar(5), (ConfigParameter)ConstantTable.aar(54));

        AddByte2Options(smartOverrideControlByte);

        propertyData.Add(smartOverrideControlByte);
    }

    protected override void AddCurveSelectionOptions(ExtendedPropertyEntry oneToTenVoltCurveSelectionOptionsByte)
    {
        base.AddCurveSelectionOptions(oneToTenVoltCurveSelectionOptionsByte);

        oneToTenVoltCurveSelectionOptionsByte.agl.Add(ConstantTable.aar(10), (ConfigParameter)ConstantTable.aar(38));
        oneToTenVoltCurveSelectionOptionsByte.agl.Add(ConstantTable.aar(7), (ConfigParameter)ConstantTable.aar(48));
    }
}
