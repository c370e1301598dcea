/*
 * Reads and writes a node's dimming settings in a single memory bank through inherited read,
 * write, unlock and lock calls. Reads are asynchronous: each reply from ReadTempValues lands in
 * HandleMessage, which stores start and stop and reports all three values once the switch-off
 * reply arrives. ReadDimLevel's reply goes to HandleCommandResponse. Every write sits between an
 * unlock and a lock of the bank, and 16-bit values are sent low byte first on any platform.
 */
using System;
using System.Collections.Generic;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

internal class DimmerController : FenraraIndoorScript
{
    internal DimmerController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Lists the one bank that every read and write in this class touches.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)StatusCodes.tb(29) }; 
    }

    protected override void ReadTempValues(NetworkLayout.NetworkNode node)
    {
        // These three addresses are the ones HandleMessage tells apart and the Apply methods
        // write, so changing one means changing it in all three places.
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

    protected override void ReadDimLevel(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)StatusCodes.tb(29), (byte)StatusCodes.tb(6), (byte)StatusCodes.tb(0), this.HandleCommandResponse, node);
    }

    protected override void ApplyTempRange(int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {          
        // Convert.ToUInt16 throws OverflowException below 0 or above 65535, and this happens
        // before the unlock, so a bad value leaves the bank untouched.
        var dimStartWave = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopWave = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        // GetBytes follows the machine's byte order, so reversing only on big-endian hardware
        // gives low byte first everywhere; for example, 300 becomes {44, 1}.
        if (BitConverter.IsLittleEndian == false)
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
    /// Works like ApplyTempRange but also writes the switch-off value to the third address that
    /// ReadTempValues reads.
    /// </summary>
    protected override void ApplyTempSwitchRange(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node)
    {         
        var dimStartWave = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopWave = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        var switchOffWave = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        if (BitConverter.IsLittleEndian == false)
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

    protected override void ApplyDimLevel(int dimLevel, NetworkLayout.NetworkNode node)
    {
        // Convert.ToByte throws for values outside 0 to 255, before the bank is opened.
        var dimLevelByte = Convert.ToByte(dimLevel);
        // open bank
        this.UnlockMemoryBank((ushort)StatusCodes.tb(29), node);

        // A new array is all zeros, so only the byte at index tb(2) carries the level, and
        // HandleCommandResponse reads it back from that same index.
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
        // Replies are matched by their address, and a reply from any other address changes
        // nothing.
        if (message.Addr == StatusCodes.tb(7))
        {
            _dimStart = (message.Data[StatusCodes.tb(0)]
                          << StatusCodes.tb(30)) + message.Data[StatusCodes.tb(2)];

            return;
        }

        if (message.Addr == StatusCodes.tb(30))
        {
            _dimStop = (message.Data[StatusCodes.tb(0)]
                         << StatusCodes.tb(30)) + message.Data[StatusCodes.tb(2)];

            return;
        }

        if (message.Addr == StatusCodes.tb(20))
        {
            _switchOff = (message.Data[StatusCodes.tb(0)]
                           << StatusCodes.tb(30)) + message.Data[StatusCodes.tb(2)];

            // The three values are reported together only here, so start and stop are whatever was
            // stored last, even if their replies have not arrived yet.
            this.AppendTempValues(_dimStart, _dimStop, _switchOff);
        }
    }
}
