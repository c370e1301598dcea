/*
 * Reads a node's tunable white configuration from device memory banks into per-field data tables,
 * and writes configuration bytes back. UpdateNode, ApplyNodeSettings and ApplyNodeLimits each
 * clear the tables they fill and queue a read. That read's callback (HandleMessage,
 * StopGetTcOffsetActionTimerCallback or HandleErrorMessage) then appends rows to FeatureData.
 * Writes follow an unlock, write, lock order on one bank. Every bank id, start, length and byte
 * position passes through CodeTable.qu, so the values actually sent or indexed are whatever qu
 * returns for these literals.
 */
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Holds no state of its own: each override only issues bank operations through the base class or
/// parses a reply into the base's FeatureData tables.
/// </summary>
internal class TunableWhiteLayer : TunableWhiteScript
{
    public TunableWhiteLayer(ICommunicationManager commManager) : base(commManager)
    {
        
    }

    /// <summary>
    /// Lists the banks addressed by CodeTable.qu(110) and qu(111), the two this class writes; the
    /// bank at qu(112), which is only read, is not included.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { (ushort)CodeTable.qu(110), (ushort)CodeTable.qu(111) });
    }

    /// <summary>
    /// Every table that HandleMessage fills is emptied first, so a repeated read does not stack
    /// old rows under new ones.
    /// </summary>
    internal override void UpdateNode(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();

        // The lambda defers the bank read until the queued action runs, so the clears above always
        // happen before any reply rows arrive.
        QueueAction(() => ApplyNodeCooling(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)CodeTable.qu(3), node);
    }

    internal override void ApplyNodeSettings(NetworkNode node)
    {
        // ApplyNodeSettings and ApplyNodeLimits both empty the table before reading.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        // The read runs in two steps: RefreshNodeState's callback checks the first returned byte
        // and may issue a second read.
        QueueAction(() => RefreshNodeState(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CodeTable.qu(3), node);
    }

    internal override void ApplyNodeLimits(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        // Unlike ApplyNodeSettings, this goes straight to the read at position qu(17) that the
        // two-step path reaches only conditionally.
        QueueAction(() => InitializeNodeTables(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CodeTable.qu(3), node);
    }

    protected override void RefreshNodeState(NetworkNode node)
    {
        ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(0), (byte)CodeTable.qu(4), StopGetTcOffsetActionTimerCallback, node);
    }

    protected override void InitializeNodeTables(NetworkNode node)
    {
        ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), (byte)CodeTable.qu(4), HandleErrorMessage, node);
    }

    protected override void ApplyNodeCooling(NetworkNode node)
    {
        // Starts at the same qu(12) position that SendGetValues writes, so a value written there
        // can be read back through HandleMessage.
        ReadMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), (byte)CodeTable.qu(10), HandleMessage, node);
    }

    protected override void SendGetTcOffset(NetworkNode node)
    {
        // Reads the bank that ApplyTcOffsetValues writes, from the same qu(12) start, and parses
        // the reply in HandleStatusMessage.
        ReadMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), (byte)CodeTable.qu(3), HandleStatusMessage, node);
    }

    protected override void SendGetValues(byte[] values, NetworkNode node)
    {
        // The write sits between an unlock and a lock of the same bank; leaving out the lock would
        // leave the bank unlocked after the call.
        UnlockMemoryBank((ushort)CodeTable.qu(110), node);

        WriteMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), values, node);

        LockMemoryBank((ushort)CodeTable.qu(110), node);
    }

    /// <summary>
    /// This uses the same unlock, write and lock order as SendGetValues, but on the offset bank
    /// that SendGetTcOffset reads.
    /// </summary>
    protected override void ApplyTcOffsetValues(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)CodeTable.qu(111), node);

        WriteMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), values, node);

        LockMemoryBank((ushort)CodeTable.qu(111), node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // Configuration Method
        var configurationMethod = message.Data[CodeTable.qu(0)];
        // Rows are appended, never replaced, so the tables must be cleared before the read is
        // queued, as UpdateNode does.
        AddValue(FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows, configurationMethod);

        // Cool x coordinate
        var coolX = ReadUShort(message, 4, 3);
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolX].Rows, coolX);

        // Cool y coordinate
        var coolY = ReadUShort(message, 11, 12);
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolY].Rows, coolY);

        // Tc physical coolest
        var tcPhysicalCoolest = ReadUShort(message, 13, 14);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows, tcPhysicalCoolest);

        // Cool Rated Lm
        var coolRatedLm = ReadUShort(message, 15, 16);
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows, coolRatedLm);

        // Cool Rated Current
        var coolRatedCurrent = ReadUShort(message, 17, 18);
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows, coolRatedCurrent);

        // Warm x coordinate
        var warmX = ReadUShort(message, 19, 20);
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmX].Rows, warmX);

        // Warm y coordinate
        var warmY = ReadUShort(message, 21, 22);
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmY].Rows, warmY);

        // Tc physical warmest
        var tcPhysicalWarmest = ReadUShort(message, 23, 24);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows, tcPhysicalWarmest);

        // Warm Rated Lm
        var warmRatedLm = ReadUShort(message, 25, 26);
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows, warmRatedLm);

        // Warm Rated Current
        var warmRatedCurrent = ReadUShort(message, 27, 28);
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows, warmRatedCurrent);

        // Light Output over Tc
        AddValue(FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows, message.Data[CodeTable.qu(29)]);

        // Power on Tc
        var powerOnTc = ReadUShort(message, 30, 31);
        AddValue(FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows, powerOnTc);

        // Cool LANRALIN
        var coolLANRALIN = ReadUShort(message, 38, 39);
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows, coolLANRALIN);

        // Warm LANRALIN
        var warmLANRALIN = ReadUShort(message, 40, 41);
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows, warmLANRALIN);

        // Duty cycles
        for (var index = 42; index <= 102; index += 3)
        {
            AddDutyCycle(FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows, message, index);
        }

        // Tc coolest
        var tcCoolest = ReadUShort(message, 32, 33);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows, tcCoolest);

        // Tc warmest
        var tcWarmest = ReadUShort(message, 34, 35);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows, tcWarmest);

        // System failure Tc
        var systemFailureTc = ReadUShort(message, 36, 37);
        AddValue(FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows, systemFailureTc);
    }

    protected override void HandleStatusMessage(CommunicationMessage message)
    {
        var bytes = new byte[CodeTable.qu(3)];
        bytes[CodeTable.qu(0)] = message.Data[CodeTable.qu(0)];
        bytes[CodeTable.qu(4)] = message.Data[CodeTable.qu(4)];
        // Goes through Conversion.ToShort rather than ReadUShort's ToUShort, so the offset is
        // combined with the signed conversion.
        var offset = Conversion.ToShort(bytes);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcOffset].Rows, offset);
    }

    protected override void StopGetTcOffsetActionTimerCallback(CommunicationMessage message)
    {
        var index = message.Data[CodeTable.qu(0)];
        // When the first returned byte matches qu(17), a second read of the same bank is chained,
        // the same read that InitializeNodeTables issues. Otherwise, a qu(0) row is stored without
        // a further read.
        if (index == CodeTable.qu(17))
        {
            // Uses message.Node because the callback receives only the message; the node from the
            // original call is not in scope here.
            ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), (byte)CodeTable.qu(4), HandleErrorMessage, message.Node);
        }
        else
        {
            AddValue(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows, CodeTable.qu(0));
        }
    }

    protected override void HandleErrorMessage(CommunicationMessage message)
    {
        // Stores only the first byte of the reply; any other bytes read are ignored.
        AddValue(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows, message.Data[CodeTable.qu(0)]);
    }

    /// <summary>
    /// Builds a buffer of length qu(3), places the byte at key first into slot qu(0) and the byte
    /// at key second into slot qu(4), then leaves the byte order to Conversion.ToUShort.
    /// </summary>
    private static ushort ReadUShort(CommunicationMessage message, int first, int second)
    {
        var bytes = new byte[CodeTable.qu(3)];
        bytes[CodeTable.qu(0)] = message.Data[CodeTable.qu(first)];
        bytes[CodeTable.qu(4)] = message.Data[CodeTable.qu(second)];
        return Conversion.ToUShort(bytes);
    }

    /// <summary>
    /// Creates one new row per call: the value goes into slot qu(0) of an array of length qu(4),
    /// and rows.Add builds the row from that array.
    /// </summary>
    private static void AddValue(DataRowCollection rows, object value)
    {
        var values = new object[CodeTable.qu(4)];
        values[CodeTable.qu(0)] = value;
        rows.Add(values);
    }

    /// <summary>
    /// Each duty-cycle row holds a single byte and a ushort. For index 42, slot qu(0) gets the byte
    /// at key 42 and slot qu(4) gets the ushort built from keys 43 and 44.
    /// </summary>
    private static void AddDutyCycle(DataRowCollection rows, CommunicationMessage message, int index)
    {
        var values = new object[CodeTable.qu(3)];
        values[CodeTable.qu(0)] = message.Data[CodeTable.qu(index)];
        values[CodeTable.qu(4)] = ReadUShort(message, index + 1, index + 2);
        rows.Add(values);
    }
}
