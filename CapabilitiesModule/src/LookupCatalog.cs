/*
 * Appends one entry keyed aar(14) to the curve selection entry, after CurveSelectionCatalog's
 * three. It also supplies six named properties to the lookup step. That is the last step
 * BuildProperties runs, so these six end the list.
 */
using System.Collections.Generic;

internal class LookupCatalog : CurveSelectionCatalog
{
    protected override void AddCurveSelectionOptions(ExtendedPropertyEntry oneToTenVoltCurveSelectionOptionsByte)
    {
        base.AddCurveSelectionOptions(oneToTenVoltCurveSelectionOptionsByte);
        oneToTenVoltCurveSelectionOptionsByte.agl.Add(ConstantTable.aar(14), (ConfigParameter)ConstantTable.aar(33));
    }

    protected override void AddLookupProperties(List<PropertyEntry> propertyData)
    {
        // All six pass aar(5) as the third argument, as the first descriptor, curve and primary
        // properties do.
        PropertyEntry category = new NamedProperty((ConfigParameter)ConstantTable.aar(45), ConstantTable.aar(11), ConstantTable.aar(5));
        PropertyEntry rvSideOutletTemperatureSetpoint = new NamedProperty((ConfigParameter)ConstantTable.aar(47), ConstantTable.aar(12), ConstantTable.aar(5));
        PropertyEntry productFunctionSelectionFormat = new NamedProperty((ConfigParameter)ConstantTable.aar(50), ConstantTable.aar(47), ConstantTable.aar(5));
        PropertyEntry embeddedIndoorUnitProductConfigurationFormat = new NamedProperty((ConfigParameter)ConstantTable.aar(44), ConstantTable.aar(45), ConstantTable.aar(5));
        PropertyEntry product2Category = new NamedProperty((ConfigParameter)ConstantTable.aar(84), ConstantTable.aar(44), ConstantTable.aar(5));
        PropertyEntry productOptionStaging = new NamedProperty((ConfigParameter)ConstantTable.aar(52), ConstantTable.aar(50), ConstantTable.aar(5));

        propertyData.Add(category);
        propertyData.Add(rvSideOutletTemperatureSetpoint);
        // List order follows these Add calls, not the declarations above:
        // embeddedIndoorUnitProductConfigurationFormat lands before
        // productFunctionSelectionFormat.
        propertyData.Add(embeddedIndoorUnitProductConfigurationFormat);
        propertyData.Add(productFunctionSelectionFormat);
        propertyData.Add(product2Category);
        propertyData.Add(productOptionStaging);
    }
}
