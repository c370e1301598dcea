/// <summary>
/// Appends one entry keyed aar(30) to the first options entry, after all inherited entries.
/// </summary>
internal class Byte1ExtendedCatalog : LookupCatalog
{
    protected override void AddByte1Options(ExtendedPropertyEntry productOptionsByte1)
    {
        base.AddByte1Options(productOptionsByte1);
        productOptionsByte1.agl.Add(ConstantTable.aar(30), (ConfigParameter)ConstantTable.aar(39));
    }
}
