/*
 * Reads and writes a network node's burn-in settings through the memory-bank read and
 * command-entry write helpers of MemoryBankCommandBase. Each read request passes a callback that
 * parses the reply bytes and forwards the result to HandleResponse. Each write builds a small byte
 * array and sends it with the same bank and entry arguments. Every address, length, index and byte
 * value comes from ValueTable.Get, so that table sets the whole layout.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

internal class DisplayCommandSet : MemoryBankCommandBase
{
    public DisplayCommandSet(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports just the one bank that every read in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.Get(9) };
    }

    protected override void RequestFlagRead(NetworkNode node)
    {
        // The callback reduces the reply to a bool by comparing its first byte with a table value.
        ReadMemoryBank((ushort)ValueTable.Get(9), (byte)ValueTable.Get(5), (byte)ValueTable.Get(1), (m) => { this.responseReceived(m); }, node);
    }

    protected override void RequestValueRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.Get(9), (byte)ValueTable.Get(2), (byte)ValueTable.Get(1), (m) => { this.responseReceivedBurnInLevel(m); }, node);
    }

    protected override void RequestBurnInTime(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.Get(9), (byte)ValueTable.Get(10), (byte)ValueTable.Get(3), (m) => { this.responseReceivedBurnInTime(m); }, node);
    }

    protected override void GetBurnInStatus(NetworkNode node)
    {
        responseReceived();
    }

    protected override void ProcessValue(NetworkNode node)
    {
        responseReceivedBurnInLevel();
    }

    protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
    {
        // The indices set below must fall inside this table-defined length, or the write throws
        // IndexOutOfRangeException.
        var burnInData = new byte[ValueTable.Get(3)];
        burnInData[ValueTable.Get(1)] = (byte)ValueTable.Get(5);
        // Convert.ToByte throws OverflowException when burnInLevel is outside 0 to 255.
        burnInData[ValueTable.Get(0)] = Convert.ToByte(burnInLevel);

        WriteCommandEntry((ushort)ValueTable.Get(11), (byte)ValueTable.Get(12), burnInData, node, ValueTable.Get(1) != 0);
    }

    protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
    {
        var burnInData = new byte[ValueTable.Get(4)];
        // Splits the time by divisor d into a quotient byte and a remainder byte; for d = 10, a
        // time of 37 is stored as 3 and 7. A negative time, or a quotient above 255, makes
        // Convert.ToByte throw.
        burnInData[ValueTable.Get(1)] = Convert.ToByte(burnInTime % ValueTable.Get(13));
        burnInData[ValueTable.Get(3)] = (byte)ValueTable.Get(0);
        burnInData[ValueTable.Get(0)] = Convert.ToByte(burnInTime / ValueTable.Get(13));

        WriteCommandEntry((ushort)ValueTable.Get(11), (byte)ValueTable.Get(12), burnInData, node, ValueTable.Get(1) != 0);
    }

    protected override void WriteFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] burnInData = new byte[ValueTable.Get(1)];

        // The flag selects one of two table-defined byte values.
        burnInData[ValueTable.Get(0)] = (byte)(featureEnabled ? ValueTable.Get(3) : ValueTable.Get(4));

        WriteCommandEntry((ushort)ValueTable.Get(11), (byte)ValueTable.Get(12), burnInData, node, ValueTable.Get(1) != 0);
    }

    protected override void WriteFlagSetting(bool value, NetworkNode node)
    {
        var burnInData = new byte[ValueTable.Get(1)];

        burnInData[ValueTable.Get(0)] = (byte)ValueTable.Get(2);

        WriteCommandEntry((ushort)ValueTable.Get(11), (byte)ValueTable.Get(12), burnInData, node, ValueTable.Get(1) != 0);
    }

    protected override void Resume(bool value, NetworkNode node)
    {
        var burnInData = new byte[ValueTable.Get(1)];

        burnInData[ValueTable.Get(0)] = (byte)ValueTable.Get(1);

        WriteCommandEntry((ushort)ValueTable.Get(11), (byte)ValueTable.Get(12), burnInData, node, ValueTable.Get(1) != 0);
    }

    private void responseReceived(CommunicationMessage message)
    {
        var result = message.Data[ValueTable.Get(0)];
        HandleResponse(result == ValueTable.Get(1));
    }

    private void responseReceivedBurnInLevel(CommunicationMessage message)
    {
        var result = message.Data[ValueTable.Get(0)];
        HandleResponse(result);
    }

    private void responseReceivedBurnInTime(CommunicationMessage message)
    {
        // Rebuilds the time as d times the high byte plus the low byte, the inverse of
        // WriteBurnInTime: 10 × 3 + 7 = 37.
        int result = ValueTable.Get(13) * message.Data[ValueTable.Get(0)] + message.Data[ValueTable.Get(1)];
        HandleResponse(result);
    }

    /// <summary>
    /// The reported flag depends only on the table, not on any node reply.
    /// </summary>
    private void responseReceived()
    {
        HandleFlag(ValueTable.Get(0) != 0);
    }

    private void responseReceivedBurnInLevel()
    {
        HandleValue(ValueTable.Get(0) != 0);
    }
}
