using CommLayerInterface;
using FeatureEnergyMeter;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads the energy meter reading that EnergyMeterScriptBase's constants lay out (written from its
/// callers, the plug-in and DiiAEnergyHandler): from START_ADDRESS, LENGTH bytes of the DiiA energy
/// bank that ActiveEnergyScript reads, a scale factor and six energy bytes, then a scale factor and
/// four power bytes.
/// </summary>
internal class DiiAEnergyMeterScript : EnergyMeterScriptBase
{
    private const ushort ENERGY_MB = 51712;

    public DiiAEnergyMeterScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override void UpdateNode(NetworkNode node)
    {
        QueueAction(() => RefreshValues(node), FeatureSet.DiiAEnergyMeter.Values, ReadWriteStatus.Read, node);
    }

    protected override void ReadNodeValues(NetworkNode node)
    {
        ReadMemoryBank(ENERGY_MB, START_ADDRESS, LENGTH, HandleMessage, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        AddValue(message, FeatureEnergyMeter.DiiA.Strings.SecondDisplayName, ENERGY_UNIT, SCALE_FACTOR_FOR_ENERGY_START_ADDRESS, ENERGY_START_ADDRESS, ENERGY_LENGTH);
        AddValue(message, FeatureEnergyMeter.DiiA.Strings.FirstDisplayName, POWER_UNIT, SCALE_FACTOR_FOR_POWER_START_ADDRESS, POWER_START_ADDRESS, POWER_LENGTH);
    }

    /// <summary>
    /// One reading of the bank: its counter, shown with the unit its scale factor gives.
    /// </summary>
    private void AddValue(CommunicationMessage message, string displayName, string unit, int scaleFactorAddress, int valueAddress, int valueLength)
    {
        var factor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, scaleFactorAddress, SCALE_FACTOR_LENGTH, START_ADDRESS)[0];
        EnergyMeterValues.Add(new EnergyMeterValue
        {
            DisplayName = displayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(factor) + unit,
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, valueAddress, valueLength, START_ADDRESS)),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(factor)
        });
    }
}
