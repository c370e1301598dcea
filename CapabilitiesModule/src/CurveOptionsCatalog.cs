/*
 * Fills the second options hook with four entries after the inherited ones. It also supplies the
 * curve property, which BuildProperties places after the extra properties and before the primary
 * one.
 */
using System.Collections.Generic;

internal class CurveOptionsCatalog : Byte2OptionsCatalog
{
    protected override void AddByte2Options(ExtendedPropertyEntry productOptionsByte2)
    {
        base.AddByte2Options(productOptionsByte2);
        // These keys, aar(0), 14, 10 and 7, follow the aar(2) and aar(5) entries that
        // Byte2OptionsCatalog added first.
        productOptionsByte2.agl.Add(ConstantTable.aar(0)  , (ConfigParameter)ConstantTable.aar(68));
        productOptionsByte2.agl.Add(ConstantTable.aar(14) , (ConfigParameter)ConstantTable.aar(32));
        productOptionsByte2.agl.Add(ConstantTable.aar(10) , (ConfigParameter)ConstantTable.aar(42));
        productOptionsByte2.agl.Add(ConstantTable.aar(7)  , (ConfigParameter)ConstantTable.aar(16));
    }

    protected override void AddCurveProperty(List<PropertyEntry> propertyData)
    {
        PropertyEntry product2Descriptor = new NamedProperty((ConfigParameter)ConstantTable.aar(173), ConstantTable.aar(52), ConstantTable.aar(5));
        propertyData.Add(product2Descriptor);
    }
}
