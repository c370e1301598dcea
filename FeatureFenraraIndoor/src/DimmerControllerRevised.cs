/*
 * Keeps a node's dimming settings in one memory bank, using inherited calls to read it, write it,
 * and unlock and lock it around each write. ReadTempValues asks for three addresses, and their
 * replies go to HandleMessage, which keeps start and stop in fields until the switch-off reply
 * comes in and then reports all three. A dim-level read returns through HandleCommandResponse.
 * 16-bit values travel high byte first whatever the host's byte order.
 */
using System;
using System.Collections.Generic;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

internal class DimmerControllerRevised : FenraraIndoorScript
{
    internal DimmerControllerRevised(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// The only bank this class uses, and the same one each method below opens, writes and locks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)StatusCodes.tb(29) };
    }

    protected override void ReadTempValues(NetworkLayout.NetworkNode node)
    {
        // Each read targets an address that HandleMessage checks for, so the reply is routed back
        // to the right field.
        this.ReadMemoryBank(
            (ushort)StatusCodes.tb(29), 
            (byte)StatusCodes.tb(7), 
            (byte)StatusCodes.tb(3), 
            this.HandleMessage, 
            node);

        this.ReadMemoryBank(
            (ushort)StatusCodes.tb(29),
            (byte)StatusCodes.tb(30),
            (byte)StatusCodes.tb(3),
            this.HandleMessage,
            node);

        this.ReadMemoryBank(
            (ushort)StatusCodes.tb(29),
            (byte)StatusCodes.tb(20),
            (byte)StatusCodes.tb(3),
            this.HandleMessage,
            node);
    }

    /// <summary>
    /// Reads the dim level.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadDimLevel(NetworkLayout.NetworkNode node)
    {
        // The reply is handled by HandleCommandResponse, which takes the byte at the index
        // ApplyDimLevel fills.
        this.ReadMemoryBank(
            (ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(6), (byte)StatusCodes.tb(0), this.HandleCommandResponse, node);
    }

    protected override void ApplyTempRange(int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt16 rejects values outside 0 to 65535 with OverflowException, and since
        // this runs before the unlock, a rejected value causes no write.
        var dimStartWave = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopWave = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        // GetBytes yields low byte first on little-endian machines, so reversing there gives high
        // byte first on every platform; for example, 300 becomes {1, 44}.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartWave);
            Array.Reverse(dimStopWave);
        }

        // open bank
        this.UnlockMemoryBank((ushort)StatusCodes.tb(29), node);

        this.WriteMemoryBank(
            (ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(7), dimStartWave, node);

        this.WriteMemoryBank((ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(30), dimStopWave, node);
            
        // lock bank
        this.LockMemoryBank((ushort)StatusCodes.tb(29), node);
    }

    /// <summary>
    /// Adds the switch-off value at the third address, and all three conversions finish before the
    /// bank is opened.
    /// </summary>
    protected override void ApplyTempSwitchRange(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node)
    {
        var dimStartWave = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopWave = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        var switchOffWave = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartWave);
            Array.Reverse(dimStopWave);
            Array.Reverse(switchOffWave);
        }

        // open bank
        this.UnlockMemoryBank((ushort)StatusCodes.tb(29), node);

        this.WriteMemoryBank(
            (ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(7), dimStartWave, node);

        this.WriteMemoryBank((ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(30), dimStopWave, node);

        this.WriteMemoryBank((ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(20), switchOffWave, node);

        // lock bank
        this.LockMemoryBank((ushort)StatusCodes.tb(29), node);
    }

    /// <summary>
    /// Writes the dim level.
    /// </summary>
    /// <param name="dimLevel">
    /// The dim level.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ApplyDimLevel(int dimLevel, NetworkLayout.NetworkNode node)
    {
        // Values outside 0 to 255 make Convert.ToByte throw, before the bank is unlocked.
        var dimLevelByte = Convert.ToByte(dimLevel);
        // open bank
        this.UnlockMemoryBank((ushort)StatusCodes.tb(29), node);

        // The fresh buffer is zero-filled, so apart from the level byte at index tb(2), zeros are
        // written.
        byte[] writeData = new byte[StatusCodes.tb(0)];
        writeData[StatusCodes.tb(2)] = dimLevelByte;

        this.WriteMemoryBank(
            (ushort)StatusCodes.tb(29), 
            (byte)StatusCodes.tb(6), 
            writeData, 
            node);

        // lock bank
        this.LockMemoryBank((ushort)StatusCodes.tb(29), node);
    }

    /// <summary>
    /// Handles the response to a dim level read.
    /// </summary>
    /// <param name="message">
    /// The message.
    /// </param>
    protected override void HandleCommandResponse(CommunicationMessage message)
    {
        this.AppendDimLevel(message.Data[StatusCodes.tb(2)]);
    }

    /// <summary>
    /// Parses a start, stop or switch-off value read from the device.
    /// </summary>
    /// <param name="message">
    /// The message.
    /// </param>
    protected override void HandleMessage(CommunicationMessage message)
    {
        // The reply's address selects which field is set, and an unmatched address leaves all
        // fields as they were.
        if (message.Addr == StatusCodes.tb(7))
        {
            // Two bytes of the reply are joined into one integer that is held until the switch-off
            // reply arrives.
            _dimStart = (message.Data[StatusCodes.tb(2)] << StatusCodes.tb(30))
                         + message.Data[StatusCodes.tb(0)];

            return;
        }

        if (message.Addr == StatusCodes.tb(30))
        {
            _dimStop = (message.Data[StatusCodes.tb(2)] << StatusCodes.tb(30))
                        + message.Data[StatusCodes.tb(0)];

            return;
        }

        if (message.Addr == StatusCodes.tb(20))
        {
            _switchOff = (message.Data[StatusCodes.tb(2)] << StatusCodes.tb(30))
                          + message.Data[StatusCodes.tb(0)];

            // Reporting happens only on the switch-off reply, using the start and stop last
            // stored, even if their own replies have not come in yet.
            this.AppendTempValues(_dimStart, _dimStop, _switchOff);
        }
    }
}
