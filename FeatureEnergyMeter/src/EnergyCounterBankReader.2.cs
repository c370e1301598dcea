/*
 * Reads two energy counters from a network node and decodes them. Each bank read passes its own
 * callback. Each received message is copied, rebuilt into a 64-bit value by ConvertToUInt64 and
 * given to the matching setter. WriteEnergyCounters sends one command entry.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using Feature.FeatureGenerics;
using NetworkLayout;
using Utility.Common;
using Utility.Logger;

internal class EnergyCounterBankReader : ExtensionOfFeature
{
    /// <summary>
    /// A new empty list is returned on each call, so this reader claims no memory banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    public EnergyCounterBankReader(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void ReadFirstBank(NetworkNode node)
    {
        ReadMemoryBank(SchneiderIem33xxMemoryMap.T__native_communityString, SchneiderIem33xxMemoryMap.T_MB_Config, SchneiderIem33xxMemoryMap.T_ADR_Communitystring, 
            OnFirstBankRead, node);
    }

    /// <summary>
    /// Same arguments as ReadFirstBank except the bank and the callback.
    /// </summary>
    protected override void ReadSecondBank(NetworkNode node)
    {
        ReadMemoryBank(SchneiderIem33xxMemoryMap.T__native_communityString, SchneiderIem33xxMemoryMap.T_MB_NonVolBasic, SchneiderIem33xxMemoryMap.T_ADR_Communitystring, OnSecondBankRead, 
            node);
    }

    protected override void WriteEnergyCounters(NetworkNode node)
    {
        // The array is zero-filled on creation, so only the entry set below can be non-zero.
        var outCommandArray = new byte[SchneiderIem33xxMemoryMap.T__command__array_length];

        outCommandArray[SchneiderIem33xxMemoryMap.T__tp_baudrate_array_index] = 0;
        WriteCommandEntry(SchneiderIem33xxMemoryMap.T__tp_baudrate_command_index, SchneiderIem33xxMemoryMap.T_MB_NonVolBasic, outCommandArray, node, true);
    }

    protected override void OnFirstMessageReceived(CommunicationMessage message)
    {
        // Throws IndexOutOfRangeException if the payload is shorter than the highest index
        // ConvertToUInt64 reads.
        SetFirstEnergyCounter(ConvertToUInt64(ExtractMessageData(message)));
    }

    protected override void OnSecondMessageReceived(CommunicationMessage message)
    {
        SetSecondEnergyCounter(ConvertToUInt64(ExtractMessageData(message)));
    }

    /// <summary>
    /// Places six payload bytes into a zero-filled buffer at memory-map positions, and all other
    /// buffer bytes stay zero.
    /// </summary>
    protected ulong ConvertToUInt64(byte[] energyCounters)
    {
        var inputByteArray = new byte[SchneiderIem33xxMemoryMap.T__uint64leData_length];

        inputByteArray[SchneiderIem33xxMemoryMap.T__DL0_position_last] = energyCounters[SchneiderIem33xxMemoryMap.T__DL0_position_first];
        inputByteArray[SchneiderIem33xxMemoryMap.T__DL1_position_prelast] = energyCounters[SchneiderIem33xxMemoryMap.T__DL1_position_preprelast];
        inputByteArray[SchneiderIem33xxMemoryMap.T__DL2_position_preprelast] = energyCounters[SchneiderIem33xxMemoryMap.T__DL0_position_last];
        inputByteArray[SchneiderIem33xxMemoryMap.T__DL3_position_second] = energyCounters[SchneiderIem33xxMemoryMap.T__DL1_position_prelast];
        inputByteArray[SchneiderIem33xxMemoryMap.T__DL4_position_third] = energyCounters[SchneiderIem33xxMemoryMap.T__DL2_position_preprelast];
        inputByteArray[SchneiderIem33xxMemoryMap.T__DL5_position_first] = energyCounters[SchneiderIem33xxMemoryMap.T__DL3_position_second];

        // Reversing on little-endian hosts makes the buffer's first byte the most significant, so
        // the result doesn't depend on host byte order.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(inputByteArray);
        }

        return BitConverter.ToUInt64(inputByteArray, 0);
    }

    /// <summary>
    /// Copies element by element, so later decoding never touches the message's own array.
    /// </summary>
    protected byte[] ExtractMessageData(CommunicationMessage message)
    {
        var messageData = new byte[message.Data.Length];

        for (var i = 0; i < message.Data.Length; i++)
        {
            messageData[i] = message.Data[i];
        }

        return messageData;
    }
}
