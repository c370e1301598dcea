/*
 * Reads and writes three timing values on a line switch device: fade-on time, switch-off delay and
 * fade-off time. The subclass adds enabled state, level settings and polarity. Each public call
 * validates its input, then passes a closure to QueueAction together with the feature key, a read
 * or write status and the node. A read sends three memory-bank requests whose replies all arrive
 * in FadeValuesMessageReceived, and the third reply turns the collected values into one row of the
 * FadeValues DataTable. LevelSettingsFeature replaces the single packed command write with
 * separate memory-bank writes, each group wrapped in unlock and lock calls.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal partial class FadeFeature : LineSwitchDevice
{
    /// <summary>
    /// Registers an empty table of three integer columns under the FadeValues key. AddFadeValuesRow
    /// fills rows by column position, so the column order here must match the indices it uses.
    /// </summary>
    public FadeFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        //Fade Values
        DataTable fadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
        fadeValues.Columns.Add(StringTable.of(39332), typeof(int));
        fadeValues.Columns.Add(StringTable.of(39369), typeof(int));
        fadeValues.Columns.Add(StringTable.of(39339), typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeValues);
    }

    /// <summary>
    /// Reports the one memory bank that the fade reads and the subclass writes all target.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
               {
                   (ushort)ConstantLookup.oi(9)
               };
    }

    internal void RequestFadeValues(NetworkNode node)
    {
        // The table is cleared before queueing so that rows from an earlier request do not stay
        // next to the new result.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(() => ReadFadeValuesFromCommandMemory(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }

    internal void SetFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // All three arguments are checked before anything is queued, so an out-of-range value
        // throws ArgumentException and no write is sent. Fade-on and fade-off share the same
        // bounds, while the delay has its own upper bound.
        if (fadeOnTime < ConstantLookup.oi(2) || fadeOnTime > ConstantLookup.oi(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.of(39327), StringTable.of(39296)));
        }
        if (switchOffDelayTime < ConstantLookup.oi(2) || switchOffDelayTime > ConstantLookup.oi(20))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.of(39307), StringTable.of(39269)));
        }
        if (fadeOffTime < ConstantLookup.oi(2) || fadeOffTime > ConstantLookup.oi(19))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.of(39274), StringTable.of(39296)));
        }

        QueueAction(() => WriteFadeValuesToDevice(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Packs all three values into one buffer and sends it as a single command entry. The method is
    /// virtual so LevelSettingsFeature can write memory addresses instead.
    /// </summary>
    protected virtual void WriteFadeValuesToDevice(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        byte[] command = new byte[ConstantLookup.oi(12)];
        command[ConstantLookup.oi(2)] = (byte)fadeOffTime;
        // The delay is split into two parts: one slot gets the shifted and masked value, the other
        // gets the masked value only. FadeValuesMessageReceived rebuilds the delay with the
        // matching left shift and addition.
        command[ConstantLookup.oi(0)] = (byte)(switchOffDelayTime >> ConstantLookup.oi(7) & ConstantLookup.oi(13));
        command[ConstantLookup.oi(3)] = (byte)(switchOffDelayTime & ConstantLookup.oi(13));
        command[ConstantLookup.oi(4)] = (byte)fadeOnTime;
        command[ConstantLookup.oi(1)] = (byte)ConstantLookup.oi(0);
        WriteCommandEntry((ushort)ConstantLookup.oi(14), (byte)ConstantLookup.oi(21), command, node, ConstantLookup.oi(0) != 0);
    }

    private void ReadFadeValuesFromCommandMemory(NetworkNode node)
    {
        // The three reads use three separate addresses and all report to the same callback. The
        // middle read passes a different third argument from the other two.
        ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(22), (byte)ConstantLookup.oi(0), FadeValuesMessageReceived, node);
        ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(23), (byte)ConstantLookup.oi(3), FadeValuesMessageReceived, node);
        ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(24), (byte)ConstantLookup.oi(0), FadeValuesMessageReceived, node);
    }

    private void FadeValuesMessageReceived(CommLayerInterface.CommunicationMessage message)
    {
        // Replies are told apart by address. The fade-on and delay replies only store values in
        // fields, and the fade-off reply adds the row. That row therefore uses whatever the
        // earlier replies last stored, so it depends on those replies arriving first.
        if (message.Addr == ConstantLookup.oi(22))
        {
            _fadeOnTime = message.Data[ConstantLookup.oi(2)];
        }
        else if (message.Addr == ConstantLookup.oi(23))
        {
            _switchOffDelayTime = (message.Data[ConstantLookup.oi(2)] << ConstantLookup.oi(7)) + message.Data[ConstantLookup.oi(0)];
        }
        else if (message.Addr == ConstantLookup.oi(24))
        {
            _fadeOffTime = message.Data[ConstantLookup.oi(2)];
            AddFadeValuesRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    private void AddFadeValuesRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        // DataRowCollection.Add assigns the array entries to columns by position, so each value's
        // index decides its column.
        object[] values = new object[ConstantLookup.oi(4)];
        values[ConstantLookup.oi(2)] = fadeOnTime;
        values[ConstantLookup.oi(0)] = switchOffDelayTime;
        values[ConstantLookup.oi(3)] = fadeOffTime;
        rows.Add(values);
    }
}

/// <summary>
/// Device variant that stores fade, level, polarity and enabled settings through direct memory-bank
/// writes, each group bracketed by UnlockMemoryBank and LockMemoryBank on the same bank.
/// </summary>
internal class LevelSettingsFeature : FadeFeature
{
    internal LevelSettingsFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // Unlock comes first and lock last so that all of the writes happen while the bank is
        // open. Both levels are cast to ushort and written big-endian, and polarity goes in as its
        // own byte buffer.
        UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(1), Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(8), Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
        byte[] polarityData = new byte[ConstantLookup.oi(0)];
        polarityData[ConstantLookup.oi(2)] = (byte)polarity;
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(7), polarityData, node);
        LockMemoryBank((ushort)ConstantLookup.oi(9), node);
    }

    protected override void WriteFadeValuesToDevice(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
        byte[] fadeOnData = new byte[ConstantLookup.oi(0)];
        fadeOnData[ConstantLookup.oi(2)] = (byte)fadeOnTime;
        // Writes to the same three addresses that ReadFadeValuesFromCommandMemory reads, so a
        // later RequestFadeValues reads back these values. The delay is cast to ushort and written
        // big-endian.
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(22), fadeOnData, node);
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(23), Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
        byte[] fadeOffData = new byte[ConstantLookup.oi(0)];
        fadeOffData[ConstantLookup.oi(2)] = (byte)fadeOffTime;
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(24), fadeOffData, node);
        LockMemoryBank((ushort)ConstantLookup.oi(9), node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
        byte[] enabledData = new byte[ConstantLookup.oi(0)];
        // Conversion.ToByte stores the flag as a byte, and ApplyReadResponse reverses it with
        // Convert.ToBoolean, where any nonzero byte reads as true.
        enabledData[ConstantLookup.oi(2)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(25), enabledData, node);
        LockMemoryBank((ushort)ConstantLookup.oi(9), node);
    }

    protected override void ReadEnabledCommand(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(25), (byte)ConstantLookup.oi(0), ApplyReadResponse, node);
    }

    protected override void ReadLevelSettings(NetworkNode node)
    {
        // The reply goes to PolarityMessageReceived, which passes one byte of it on to
        // ReceivedPolarity.
        ReadMemoryBank((ushort)ConstantLookup.oi(26), (byte)ConstantLookup.oi(1), (byte)ConstantLookup.oi(0), PolarityMessageReceived, node);
    }

    protected override void ApplyReadResponse(CommLayerInterface.CommunicationMessage message)
    {
        // Turns the stored enabled byte back into a flag and records it through AddEnabledRow.
        AddEnabledRow(Convert.ToBoolean(message.Data[ConstantLookup.oi(2)]));
    }

    protected void PolarityMessageReceived(CommLayerInterface.CommunicationMessage message)
    {
        ReceivedPolarity((int)message.Data[ConstantLookup.oi(2)]);
    }
}
