/*
 * Reads and writes a node's tunable-white settings through memory banks and keeps the decoded
 * values as rows in the shared FeatureData tables. UpdateNode, ApplyNodeSettings and
 * ApplyNodeLimits first clear the tables they fill, then queue an action that calls ReadMemoryBank
 * with a callback. The callbacks (HandleMessage, HandleStatusMessage,
 * StopGetTcOffsetActionTimerCallback and HandleErrorMessage) decode message.Data and append rows
 * through AddRow, with ReadUShort joining two bytes via Conversion. Writes to a bank always go
 * unlock, write, lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using CommLayerInterface;

internal class TunableWhiteController : TunableWhiteLayer
{
    /// <summary>
    /// Together with LastDutyCycleCode and DutyCycleEntrySize this makes HandleMessage step through
    /// codes 40, 43, ..., 100, which gives 21 duty-cycle rows; each entry spans three consecutive
    /// codes, so the last one reads codes 100 to 102.
    /// </summary>
    private const int FirstDutyCycleCode = 40;
    private const int LastDutyCycleCode = 100;
    private const int DutyCycleEntrySize = 3;

    public TunableWhiteController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// These are the two banks that SendGetValues and ApplyTcOffsetValues write; bank
    /// CodeTable.qu(112) is only read here and is not listed.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)CodeTable.qu(110), (ushort)CodeTable.qu(111) };
    }

    internal override void UpdateNode(NetworkLayout.NetworkNode node)
    {
        // Every table filled by HandleMessage is cleared before the read is queued, so rows
        // from an earlier read don't mix with the new ones.
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();

        // cool channel
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();

        // warm channel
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

        // The queued action only starts the read, and the rows are appended later when
        // HandleMessage gets the reply. TcOffset is not cleared here because HandleStatusMessage
        // fills it after SendGetTcOffset.
        QueueAction(() => ApplyNodeCooling(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.ONLINE_ONLY, node);
    }

    internal override void ApplyNodeSettings(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        // The table is cleared first because StopGetTcOffsetActionTimerCallback or HandleErrorMessage
        // appends a fresh row.
        QueueAction(() => RefreshNodeState(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.ONLINE_ONLY, node);
    }

    internal override void ApplyNodeLimits(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        // Unlike ApplyNodeSettings, this goes straight to the read that HandleErrorMessage stores
        // and skips the check on the configuration byte.
        QueueAction(() => InitializeNodeTables(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.ONLINE_ONLY, node);
    }

    protected override void RefreshNodeState(NetworkLayout.NetworkNode node)
    {
        // The reply goes to StopGetTcOffsetActionTimerCallback, which uses its first byte to
        // decide whether a second read is needed.
        ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(0), (byte)CodeTable.qu(4), StopGetTcOffsetActionTimerCallback, node);
    }

    protected override void InitializeNodeTables(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), (byte)CodeTable.qu(4), HandleErrorMessage, node);
    }

    protected override void ApplyNodeCooling(NetworkLayout.NetworkNode node)
    {
        // The reply to this read is decoded field by field in HandleMessage.
        ReadMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), (byte)CodeTable.qu(103), HandleMessage, node);
    }

    protected override void SendGetTcOffset(NetworkLayout.NetworkNode node)
    {
        // HandleStatusMessage turns the reply into one signed TcOffset row.
        ReadMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), (byte)CodeTable.qu(3), HandleStatusMessage, node);
    }

    protected override void SendGetValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The three calls run in this order so the write falls between unlock and lock and the
        // bank ends up locked again. The values start at CodeTable.qu(12), the same start that
        // ApplyNodeCooling reads from.
        UnlockMemoryBank((ushort)CodeTable.qu(110), node);
        WriteMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CodeTable.qu(110), node);
    }

    protected override void ApplyTcOffsetValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        // This uses the same unlock, write, lock pattern on the bank and start that
        // SendGetTcOffset reads.
        UnlockMemoryBank((ushort)CodeTable.qu(111), node);
        WriteMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CodeTable.qu(111), node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // The reply has to reach every index used below, up to CodeTable.qu(102) for the last duty
        // cycle, or the indexing throws partway through and leaves only some tables filled.
        byte configurationMethod = message.Data[CodeTable.qu(0)];

        AddRow(FeatureData[FeatureSet.TunableWhite.ConfigurationMethod], configurationMethod);

        // cool channel
        AddRow(FeatureData[FeatureSet.TunableWhite.CoolX], ReadUShort(message, 4, 3));
        AddRow(FeatureData[FeatureSet.TunableWhite.CoolY], ReadUShort(message, 11, 12));
        AddRow(FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest], ReadUShort(message, 13, 14));
        AddRow(FeatureData[FeatureSet.TunableWhite.CoolRatedLm], ReadUShort(message, 15, 16));
        AddRow(FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent], ReadUShort(message, 17, 18));

        // warm channel
        AddRow(FeatureData[FeatureSet.TunableWhite.WarmX], ReadUShort(message, 19, 20));
        AddRow(FeatureData[FeatureSet.TunableWhite.WarmY], ReadUShort(message, 21, 22));
        AddRow(FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest], ReadUShort(message, 23, 24));
        AddRow(FeatureData[FeatureSet.TunableWhite.WarmRatedLm], ReadUShort(message, 25, 26));
        AddRow(FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent], ReadUShort(message, 27, 28));

        // This field is a single byte and not a pair, so it is stored without ReadUShort.
        AddRow(FeatureData[FeatureSet.TunableWhite.LightOutputOverTc], message.Data[CodeTable.qu(29)]);
        AddRow(FeatureData[FeatureSet.TunableWhite.CoolLANRALIN], ReadUShort(message, 30, 31));
        AddRow(FeatureData[FeatureSet.TunableWhite.WarmLANRALIN], ReadUShort(message, 38, 39));

        // duty cycles: index byte followed by a 16 bit value
        for (int code = FirstDutyCycleCode; code <= LastDutyCycleCode; code += DutyCycleEntrySize)
        {
            AddDutyCycle(message, code);
        }
    }

    // TC Offset
    protected override void HandleStatusMessage(CommunicationMessage message)
    {
        // This builds the two-byte array the same way ReadUShort does but converts it as signed,
        // so the offset can be negative.
        byte[] bytes = new byte[CodeTable.qu(3)];
        bytes[CodeTable.qu(0)] = message.Data[CodeTable.qu(0)];
        bytes[CodeTable.qu(4)] = message.Data[CodeTable.qu(4)];
        short tcOffset = Conversion.ToShort(bytes);

        AddRow(FeatureData[FeatureSet.TunableWhite.TcOffset], tcOffset);
    }

    // Configuration Method Type
    protected override void StopGetTcOffsetActionTimerCallback(CommunicationMessage message)
    {
        byte configurationMethod = message.Data[CodeTable.qu(0)];

        // When the first byte matches CodeTable.qu(17), a second read of the same bank supplies
        // the row through HandleErrorMessage, and nothing is added here.
        if (configurationMethod == CodeTable.qu(17))
        {
            ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), (byte)CodeTable.qu(4), HandleErrorMessage, message.Node);
            return;
        }

        // In the other case the row holds CodeTable.qu(0) and not a byte read from the node.
        AddRow(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties], CodeTable.qu(0));
    }

    // FlexTune Properties
    protected override void HandleErrorMessage(CommunicationMessage message)
    {
        AddRow(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties], message.Data[CodeTable.qu(0)]);
    }

    private static ushort ReadUShort(CommunicationMessage message, int lowCode, int highCode)
    {
        // The byte at lowCode goes into the first slot and the byte at highCode into the second,
        // so swapping the arguments swaps the byte order before Conversion.ToUShort.
        byte[] bytes = new byte[CodeTable.qu(3)];
        bytes[CodeTable.qu(0)] = message.Data[CodeTable.qu(lowCode)];
        bytes[CodeTable.qu(4)] = message.Data[CodeTable.qu(highCode)];
        return Conversion.ToUShort(bytes);
    }

    private static void AddRow(DataTable table, object value)
    {
        // Only the first column is set and the other entries stay null. Rows.Add throws if the
        // array is longer than the table's column count.
        object[] newRow = new object[CodeTable.qu(4)];
        newRow[CodeTable.qu(0)] = value;
        table.Rows.Add(newRow);
    }

    private void AddDutyCycle(CommunicationMessage message, int code)
    {
        // Each duty-cycle row holds the index byte in its first column and the 16 bit value in its
        // second.
        object[] newRow = new object[CodeTable.qu(3)];
        newRow[CodeTable.qu(0)] = message.Data[CodeTable.qu(code)];
        newRow[CodeTable.qu(4)] = ReadUShort(message, code + 1, code + 2);
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(newRow);
    }
}
