/*
 * Reads energy counters from a network node and turns them into display values. UpdateNode queues
 * ReadNodeValues as a read action under the DiiA load-side energy values feature set.
 * ReadNodeValues requests memory bank ENERGY_MB and passes HandleMessage as the callback.
 * HandleMessage then refills the shared EnergyMeterValues list with two entries built from the
 * reply bytes.
 */
using CommLayer;
using CommLayerInterface;
using FeatureEnergyMeter;
using FeatureEnergyMeter.DiiA;
using NetworkLayout;
using Utility;

internal class EnergyMeterReader : EnergyMeterScriptBase
{
    private const ushort ENERGY_MB = 0xCC00;

    public EnergyMeterReader(ICommunicationManager commManager) : base(commManager) { }

    public override void UpdateNode(NetworkNode node)
    {
        QueueAction(() => ReadNodeValues(node), FeatureSet.DiiALoadSideEnergy.Values, ReadWriteStatus.Read, node);
    }

    protected override void ReadNodeValues(NetworkNode node)
    {   
        ReadMemoryBank(
            ENERGY_MB,
            1,
            7,
            HandleMessage,
            node
        );
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // The prefix byte is cast to sbyte, so bytes above 0x7F become negative prefixes; the
        // prefix gives both the unit symbol and the DisplayValueFactor multiplier.
        var unitPrefix = (sbyte)message.Data.ExtractBytes(8, 1)[0];
        var unit = (CounterUnit)message.Data[10];

        // Entries are cleared first, so each message leaves two values.
        EnergyMeterValues.Clear();
        // The raw decoded counter goes into DisplayValue unscaled, and the display applies
        // DisplayValueFactor with zero decimal digits.
        EnergyMeterValues.Add(new EnergyMeterValue
        {
            DisplayName = Strings.SecondDisplayName,
            DisplayUnit = unitPrefix.GetUnitSymbol() + unit.ToString(),
            DisplayValue = message.Data.ExtractBytes(13, 8).DecodeEnergyCounter(),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = unitPrefix.GetMultiplier()
        });

        unitPrefix = (sbyte)message.Data.ExtractBytes(26, 1)[0];
        unit = (CounterUnit)message.Data[27];

        EnergyMeterValues.Add(new EnergyMeterValue
        {
            DisplayName = Strings.FirstDisplayName,
            DisplayUnit = unitPrefix.GetUnitSymbol() + unit.ToString(),
            DisplayValue = message.Data.ExtractBytes(17, 8).DecodeEnergyCounter(),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = unitPrefix.GetMultiplier()
        });
    }
}
