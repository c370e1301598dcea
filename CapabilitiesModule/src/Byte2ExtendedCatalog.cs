/// <summary>
/// Appends one entry keyed aar(30) to the second options entry, after CurveOptionsCatalog's
/// entries.
/// </summary>
internal class Byte2ExtendedCatalog : CurveOptionsCatalog
{
    protected override void AddByte2Options(ExtendedPropertyEntry productOptionsByte2)
    {
        base.AddByte2Options(productOptionsByte2);
        productOptionsByte2.agl.Add(ConstantTable.aar(30), (ConfigParameter)ConstantTable.aar(17));
    }
}
