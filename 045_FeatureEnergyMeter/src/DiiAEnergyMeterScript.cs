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
        var energyFactor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, SCALE_FACTOR_FOR_ENERGY_START_ADDRESS, SCALE_FACTOR_LENGTH, START_ADDRESS)[0];
        EnergyMeterValues.Add(new EnergyMeterValue
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.SecondDisplayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(energyFactor) + ENERGY_UNIT,
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, ENERGY_START_ADDRESS, ENERGY_LENGTH, START_ADDRESS)),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(energyFactor)
        });

        var powerFactor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, SCALE_FACTOR_FOR_POWER_START_ADDRESS, SCALE_FACTOR_LENGTH, START_ADDRESS)[0];
        EnergyMeterValues.Add(new EnergyMeterValue
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.FirstDisplayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(powerFactor) + POWER_UNIT,
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, POWER_START_ADDRESS, POWER_LENGTH, START_ADDRESS)),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(powerFactor)
        });
    }
}
