/// <summary>
/// Keeps the base byte-two options, then adds one more bit-to-parameter mapping from ConstantTable.
/// </summary>
class DefaultOptionsProvider : Byte2ExtendedCatalog
{
    protected override void AddByte2Options(ExtendedPropertyEntry productOptionsByte2)
    {
        base.AddByte2Options(productOptionsByte2);
        productOptionsByte2.bitsAndValues.Add(ConstantTable.Get(4), (ConfigParameter)ConstantTable.Get(22));
    }
}
