/*
 * Turns one memory-bank reply into two display values: active energy and active power. UpdateNode
 * queues RefreshValues(node) as a read of the DiiAActiveEnergy values. ReadNodeValues requests the
 * memory bank and passes HandleMessage as the callback for the reply. HandleMessage decodes each
 * reading from a signed scale byte plus a counter field, blanks readings above the range limits,
 * and appends both entries to the shared EnergyMeterValues list.
 */
using CommLayerInterface;
using FeatureEnergyMeter;
using NetworkLayout;
using System;
using Utility;

/// <summary>
/// Reads the values of the active energy meter
/// </summary>
internal class ActiveEnergyScript : EnergyMeterScriptBase
{
    /// <summary>
    /// Memory bank requested by ReadNodeValues; ApparentEnergyScript reads a different bank but
    /// parses the reply at the same offsets.
    /// </summary>
    private const ushort ENERGY_MB = 51712;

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
    public ActiveEnergyScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    //############################################################################

    public override void UpdateNode(NetworkNode node)
    {
        // Nothing is read here: the refresh is wrapped in a lambda and handed to QueueAction,
        // tagged with the DiiAActiveEnergy values, Read status and the node.
        QueueAction(() => RefreshValues(node),
            FeatureSet.DiiAActiveEnergy.Values,
            ReadWriteStatus.Read,
            node
        );
    }

    protected override void ReadNodeValues(NetworkNode node)
    {
        ReadMemoryBank(ENERGY_MB, 3, 17, HandleMessage, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // Casting to sbyte makes the scale byte signed, so 0xFD becomes -3; the same factor picks
        // both the unit prefix and DisplayValueFactor, which keeps them consistent.
        var whThFactor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, 4, 1, 3)[0];

        var activeEnergyMeterVal = new EnergyMeterValue()
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.ThirdDisplayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(whThFactor).ToString() + "Wh",
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, 5, 6, 3)),
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(whThFactor)
        };

        // A counter above the six-byte limit is shown as no value: its unit is cleared and its
        // value nulled, while the name and factor remain and the entry is still added.
        if (activeEnergyMeterVal.DisplayValue > SIX_BYTE_MAX_RANGE)
        {
            activeEnergyMeterVal.DisplayUnit = string.Empty;
            activeEnergyMeterVal.DisplayValue = null;
        }
        activeEnergyMeterVal.DisplayNumberOfDecimalDigits = 0;

        EnergyMeterValues.Add(activeEnergyMeterVal);

        // Power has its own scale byte at position 11, right after the six-byte energy field, and
        // its four-byte counter starts at position 12.
        whThFactor = (sbyte)EnergyCounterConverter.ExtractBytes(message.Data, 11, 1, 3)[0];

        var activePowerMeterVal = new EnergyMeterValue()
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.FourthDisplayName,
            DisplayUnit = EnergyCounterConverter.GetUnitSymbol(whThFactor).ToString() + "W",
            DisplayValue = EnergyCounterConverter.DecodeEnergyCounter(EnergyCounterConverter.ExtractBytes(message.Data, 12, 4, 3)),
            DisplayValueFactor = EnergyCounterConverter.GetMultiplier(whThFactor)
        };

        if (activePowerMeterVal.DisplayValue > FOUR_BYTE_MAX_RANGE)
        {
            activePowerMeterVal.DisplayUnit = string.Empty;
            activePowerMeterVal.DisplayValue = null;
        }
        activePowerMeterVal.DisplayNumberOfDecimalDigits = 0;

        EnergyMeterValues.Add(activePowerMeterVal);
    }

}
