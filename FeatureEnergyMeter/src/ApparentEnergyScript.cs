/*
 * Reads the apparent-energy memory bank and turns the reply into two display entries: apparent
 * energy in VAh and apparent power in VA. UpdateNode only queues RefreshValues(node) as a read of
 * the DiiAApparentEnergy values. ReadNodeValues requests the bank with HandleMessage as the reply
 * callback. HandleMessage parses the same layout as ActiveEnergyScript, differing only in the
 * bank, display names and unit strings, and appends energy before power to EnergyMeterValues.
 */
using CommLayerInterface;
using FeatureEnergyMeter;
using NetworkLayout;
using System;
using Utility;

/// <summary>
/// Reads the values of the apparent energy meter
/// </summary>
internal class ApparentEnergyScript : EnergyMeterScriptBase
{
    private const ushort ENERGY_MB = 51968;

    /// <summary>
    /// Unit symbol for apparent energy
    /// </summary>
    private const string APPARENT_ENERGY_UNIT = "VAh";
    /// <summary>
    /// VA
    /// </summary>
    private const string APPARENT_POWER_UNIT = "VA";

    /// <summary>
    /// Holds the 6 bytes of the maximum overflow range
    /// </summary>
    private const UInt64 SIX_BYTE_MAX_RANGE = 281474976710653;

    /// <summary>
    /// Holds the 4 bytes of the maximum overflow range
    /// </summary>
    private const UInt64 FOUR_BYTE_MAX_RANGE = 4294967293;



    /// <summary>
    /// Constructor of class
    /// </summary>
    /// <param name="commManager">communication instance</param>
    public ApparentEnergyScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    //############################################################################

    public override void UpdateNode(NetworkNode node)
    {
        QueueAction(() => RefreshValues(node), FeatureSet.DiiAApparentEnergy.Values, ReadWriteStatus.Read, node);
    }

    protected override void ReadNodeValues(NetworkNode node)
    {
        ReadMemoryBank(ENERGY_MB, 3, 17, HandleMessage, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // Signed scale byte: the sbyte cast keeps negative factors negative, so 0xFD is -3, and
        // this one factor sets both the unit prefix and DisplayValueFactor.
        var whThFactor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, 4, 1, 3)[0];

        var apparentEnergyMeterVal = new EnergyMeterValue()
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.FifthDisplayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(whThFactor).ToString() + APPARENT_ENERGY_UNIT,
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, 5, 6, 3)),
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(whThFactor)
        };

        // A reading above the six-byte limit becomes blank: the entry is still added, but with an
        // empty unit and a null value.
        if (apparentEnergyMeterVal.DisplayValue > SIX_BYTE_MAX_RANGE)
        {
            apparentEnergyMeterVal.DisplayUnit = string.Empty;
            apparentEnergyMeterVal.DisplayValue = null;
        }
        apparentEnergyMeterVal.DisplayNumberOfDecimalDigits = 0;

        EnergyMeterValues.Add(apparentEnergyMeterVal);

        // The variable is reused for the power scale byte at position 11, which pairs with the
        // four-byte counter starting at position 12.
        whThFactor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, 11, 1, 3)[0];

        var apparentPowerMeterVal = new EnergyMeterValue()
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.SixthDisplayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(whThFactor).ToString() + APPARENT_POWER_UNIT,
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, 12, 4, 3)),
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(whThFactor)
        };

        if (apparentPowerMeterVal.DisplayValue > FOUR_BYTE_MAX_RANGE)
        {
            apparentPowerMeterVal.DisplayUnit = string.Empty;
            apparentPowerMeterVal.DisplayValue = null;
        }
        apparentPowerMeterVal.DisplayNumberOfDecimalDigits = 0;

        // Each reply adds two entries, energy then power; the list is not cleared here, so every
        // call adds to whatever it already holds.
        EnergyMeterValues.Add(apparentPowerMeterVal);
    }

}
