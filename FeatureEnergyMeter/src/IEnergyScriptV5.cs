using NetworkLayout;

/// <summary>
/// A values script that reads all energy meter values at once (written from its caller,
/// EnergyMeterFeature.ReadConfiguration).
/// </summary>
internal interface IEnergyScriptV5
{
    void RequestValues(NetworkNode node);
}
