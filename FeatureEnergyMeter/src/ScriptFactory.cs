using FeatureEnergyMeter;

/// <summary>
/// The provider of the shown energy meter values for a script version (written from its caller,
/// EnergyMeterFeature): values scripts (version 5, IEnergyScriptV5) give the extended readings, older
/// scripts the basic ones.
/// </summary>
internal static class ScriptFactory
{
    // No file gives the version the extended readings start from: 5, after IEnergyScriptV5's name
    // (README, "Values that no file gives").
    private const int EXTENDED_VALUES_VERSION = 5;

    internal static EnergyMeterValuesProviderBase GetFeatureValues(int scriptVersion)
    {
        if (scriptVersion >= EXTENDED_VALUES_VERSION)
        {
            return new ExtendedEnergyMeterValuesProvider();
        }
        return new BasicEnergyMeterValuesProvider();
    }
}
