/*
 * Adds one entry to the first options entry and supplies a single primary property. The secondary
 * property is the curve selection entry. That entry gets three fixed entries and then passes
 * through the AddCurveSelectionOptions hook, which LookupCatalog and Byte2OptionsCatalog override
 * to append more.
 */
using System.Collections.Generic;

internal class CurveSelectionCatalog : Byte1OptionsCatalog
{
    protected override void AddByte1Options(ExtendedPropertyEntry productOptionsByte1)
    {
        base.AddByte1Options(productOptionsByte1);
        productOptionsByte1.agl.Add(ConstantTable.aar(7), (ConfigParameter)ConstantTable.aar(31));
    }

    protected override void AddPrimaryProperty(List<PropertyEntry> propertyData)
    {
        PropertyEntry product2Descriptor = new NamedProperty((ConfigParameter)ConstantTable.aar(51), ConstantTable.aar(82), ConstantTable.aar(5));
        propertyData.Add(product2Descriptor);
    }

    protected override void AddSecondaryProperties(List<PropertyEntry> propertyData)
    {
        ExtendedPropertyEntry oneToTenVoltCurveSelectionOptionsByte = new ExtendedPropertyEntry(ConstantTable.aar(15));
        oneToTenVoltCurveSelectionOptionsByte.agl.Add(ConstantTable.aar(2), (ConfigParameter)ConstantTable.aar(46));
        oneToTenVoltCurveSelectionOptionsByte.agl.Add(ConstantTable.aar(5), (ConfigParameter)ConstantTable.aar(37));
        oneToTenVoltCurveSelectionOptionsByte.agl.Add(ConstantTable.aar(0), (ConfigParameter)ConstantTable.aar(35));
        // The hook runs before the entry is added to the list, so subclass additions are already
        // in it. In Byte2OptionsCatalog it ends with six entries keyed aar(2), 5 and 0, then 14,
        // then 10 and 7.
        AddCurveSelectionOptions(oneToTenVoltCurveSelectionOptionsByte);

        propertyData.Add(oneToTenVoltCurveSelectionOptionsByte);
    }

    protected virtual void AddCurveSelectionOptions(ExtendedPropertyEntry oneToTenVoltCurveSelectionOptionsByte)
    {

    }
}
