/// <summary>
/// Implements the feature conversion interface: one method decides from the data's current version
/// and the target version whether conversion is allowed, and the other rewrites the stored version
/// for the version pairs it matches.
/// </summary>
internal class FeatureVersionConverter : global::FeatureGenerics.Interfaces.IFeatureConversion
{
    public bool ConversionPossible(global::FeatureGenerics.DataHandler.FeatureData data, int targetVersion)
    {

        if (data.FeatureVersion >= AddressTable.le(0))
        {
            // Maps target > le(0) to 1 or 0, then compares that with le(1).
            return (targetVersion > AddressTable.le(0) ? 1 : 0) == AddressTable.le(1);
        }
        return AddressTable.le(1) != 0;
    }

    public void ConvertData(global::FeatureGenerics.DataHandler.FeatureData data, int targetVersion, global::System.Collections.Generic.List<global::System.String> warnings)
    {
        // Each branch acts only when the source and target equal the same table entry; any other
        // pair leaves the data unchanged.
        if (data.FeatureVersion == AddressTable.le(0) && targetVersion == AddressTable.le(0))
        {
            data.FeatureVersion = AddressTable.le(0);
            return;
        }
        if (data.FeatureVersion == AddressTable.le(2) && targetVersion == AddressTable.le(2))
        {
            data.FeatureVersion = AddressTable.le(2);
        }
    }
}
