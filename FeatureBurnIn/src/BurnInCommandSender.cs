/*
 * Reads and writes one node's burn-in settings through the memory-bank operations inherited from
 * MemoryBankCommand, with every bank, offset, length and flag value taken from ConstantTable. Each
 * read override calls ReadMemoryBank with a lambda that passes the reply to a private handler.
 * That handler decodes the reply bytes and hands the result to the base class's matching Received
 * overload. Each write override builds a small byte payload and sends it through WriteCommandEntry
 * to the same command entry.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

class BurnInCommandSender : MemoryBankCommand
{
    public BurnInCommandSender(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the single bank that all three read overrides target.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {
            (ushort)ConstantTable.Get(9)
        };
    }

    /// <summary>
    /// The reply handler turns the first byte into a bool by comparing it with a table constant.
    /// </summary>
    protected override void WritePrimaryFlagRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(5),
                        (byte)ConstantTable.Get(1),
                        (message) => { ReceivedBurnInValueRead(message); },
                        node);
    }

    protected override void ReadLevelByte(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(2),
                        (byte)ConstantTable.Get(1),
                        (message) => { ReceivedBurnInStateRead(message); },
                        node);
    }

    /// <summary>
    /// Reads a longer span than the other reads, because the time comes back split across two
    /// bytes.
    /// </summary>
    protected override void ExecuteBurnInTimeRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(9),
            (byte)ConstantTable.Get(10),
            (byte)ConstantTable.Get(3),
            (message) =>
            {
                ReceivedBurnInTimeRead(message);
            },
        node);
    }

    protected override void ExecuteTemperatureDisable(NetworkNode node)
    {
        ExecuteTemperatureDisable();
    }
    protected override void RequestSecondaryFlag(NetworkNode node)
    {
        ExecuteTemperatureEnable();
    }

    protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException if burnInLevel falls outside 0 to 255, so an
        // out-of-range level fails before anything is written.
        byte[] value = new byte[ConstantTable.Get(3)];

        value[ConstantTable.Get(0)] = Convert.ToByte(burnInLevel);
        value[ConstantTable.Get(1)] = (byte)ConstantTable.Get(5);

        WriteCommandEntry((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), value, node, ConstantTable.Get(1) != 0);
    }

    protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
    {
        byte[] value = new byte[ConstantTable.Get(4)];

        // Splits burnInTime into a quotient byte and a remainder byte using the table divisor. The
        // quotient throws OverflowException if it exceeds a byte.
        value[ConstantTable.Get(0)] = Convert.ToByte(burnInTime / ConstantTable.Get(13));
        value[ConstantTable.Get(1)] = Convert.ToByte(burnInTime % ConstantTable.Get(13));
        value[ConstantTable.Get(3)] = (byte)ConstantTable.Get(0);

        WriteCommandEntry((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), value, node, ConstantTable.Get(1) != 0);
    }

    protected override void WriteFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] value = new byte[ConstantTable.Get(1)];
        // Encodes the bool as one of two table constants in a one-byte payload.
        value[ConstantTable.Get(0)] = (byte)(featureEnabled ? ConstantTable.Get(3) : ConstantTable.Get(4));
        WriteCommandEntry((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), value, node, ConstantTable.Get(1) != 0);
    }
    protected override void WriteModeFlag(bool value, NetworkNode node)
    {
        // Sends a fixed one-byte payload that does not depend on the value argument.
        byte[] info = new byte[ConstantTable.Get(1)];
        info[ConstantTable.Get(0)] = (byte)ConstantTable.Get(2);
        WriteCommandEntry((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), info, node, ConstantTable.Get(1) != 0);
    }
    protected override void ExecuteStartBurnIn(bool value, NetworkNode node)
    {
        byte[] info = new byte[ConstantTable.Get(1)];
        info[ConstantTable.Get(0)] = (byte)ConstantTable.Get(1);
        WriteCommandEntry((ushort)ConstantTable.Get(11), (byte)ConstantTable.Get(12), info, node, ConstantTable.Get(1) != 0);
    }

    private void ReceivedBurnInValueRead(CommunicationMessage message)
    {
        byte value = message.Data[ConstantTable.Get(0)];
        ReceivedBurnInValueRead(value == ConstantTable.Get(1));
    }

    private void ReceivedBurnInStateRead(CommunicationMessage message)
    {
        byte value = message.Data[ConstantTable.Get(0)];
        ReceivedBurnInStateRead(value);
    }

    private void ReceivedBurnInTimeRead(CommunicationMessage message)
    {
        // Reverses the split in WriteBurnInTime, so the divisor and the byte order must match it.
        int burnIntime = ConstantTable.Get(13) * message.Data[ConstantTable.Get(0)] + message.Data[ConstantTable.Get(1)];
        ReceivedBurnInTimeRead(burnIntime);
    }

    /// <summary>
    /// Bridges the node-taking override to the base setter, which receives a bool derived from a
    /// table constant.
    /// </summary>
    private void ExecuteTemperatureDisable()
    {
        SetTemperatureDisasbled(ConstantTable.Get(0) != 0);
    }

    private void ExecuteTemperatureEnable()
    {
        SetTemperatureEnabled(ConstantTable.Get(0) != 0);
    }
}
