/// <summary>
/// Appends one entry keyed aar(10) to the first options entry, after the base's four.
/// </summary>
internal class Byte1OptionsCatalog : PropertyCatalogBase
{
    protected override void AddByte1Options(ExtendedPropertyEntry productOptionsByte1)
    {
        base.AddByte1Options(productOptionsByte1);
        productOptionsByte1.agl.Add(ConstantTable.aar(10), (ConfigParameter)ConstantTable.aar(49));
    }
}
