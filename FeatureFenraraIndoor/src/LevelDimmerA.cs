/*
 * Reads and writes a dimmer node's settings through a single memory bank, always writing each
 * 16-bit setting with its low byte first, whatever the host's byte order. Config reads request
 * three addresses, and HandleDimMessage decodes those addresses' values into _dimStart, _dimStop
 * and _switchOff. HandleDimMessage passes all three on together only when the switch-off address
 * is handled. Each write path unlocks the bank, writes, then locks it again.
 */
using System;
using System.Collections.Generic;

internal class LevelDimmerA : DimmerNodeBase
{
    internal LevelDimmerA(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this one bank is listed, and every read and write below addresses it.
        return new List<ushort> { (ushort)ConstantProvider.tb(31) };
    }
    protected override void ReadConfigBanks(NetworkLayout.NetworkNode node)
    {
        // These three addresses are the same ones that HandleDimMessage branches on and that the
        // three-value write targets.
        ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(7), (byte)ConstantProvider.tb(3), gi, node);
        ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(32), (byte)ConstantProvider.tb(3), gi, node);
        ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(22), (byte)ConstantProvider.tb(3), gi, node);
    }
    protected override void ReadDeviceBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(6), (byte)ConstantProvider.tb(0), HandleLevelReply, node);
    }
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, and this
        // happens before the unlock call.
        byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        byte[] switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        // GetBytes returns host order, so reversing only on big-endian hosts makes the written
        // bytes always low byte first, e.g. 0x1234 goes out as {0x34, 0x12}.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
            Array.Reverse(switchOffBytes);
        }
        UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(7), dimStartBytes, node);
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(32), dimStopBytes, node);
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(22), switchOffBytes, node);
        LockMemoryBank((ushort)ConstantProvider.tb(31), node);
    }
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {
        byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
        }
        // Unlike the three-value overload, the switch-off address is not written here.
        UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(7), dimStartBytes, node);
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(32), dimStopBytes, node);
        LockMemoryBank((ushort)ConstantProvider.tb(31), node);
    }
    protected override void WriteDimLevel(int dimLevel, NetworkLayout.NetworkNode node)
    {
        // Convert.ToByte throws for values outside 0 to 255, before the bank is unlocked.
        byte dimLevelByte = Convert.ToByte(dimLevel);
        UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
        // Only the byte at index tb(2) is set, and every other byte of the buffer stays zero.
        byte[] dimLevelBytes = new byte[ConstantProvider.tb(0)];
        dimLevelBytes[ConstantProvider.tb(2)] = dimLevelByte;
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(6), dimLevelBytes, node);
        LockMemoryBank((ushort)ConstantProvider.tb(31), node);
    }
    protected override void HandleDimMessage(CommLayerInterface.CommunicationMessage message)
    {
        if (message.Addr == ConstantProvider.tb(7))
        {
            // Shifts the byte at index tb(0) left by tb(32) and adds the byte at index tb(2), the
            // reverse index order of LevelDimmerB's decoding.
            _dimStart = Convert.ToInt32(message.Data[ConstantProvider.tb(0)] << ConstantProvider.tb(32)) + message.Data[ConstantProvider.tb(2)];
        }
        else if (message.Addr == ConstantProvider.tb(32))
        {
            _dimStop = Convert.ToInt32(message.Data[ConstantProvider.tb(0)] << ConstantProvider.tb(32)) + message.Data[ConstantProvider.tb(2)];
        }
        else if (message.Addr == ConstantProvider.tb(22))
        {
            _switchOff = Convert.ToInt32(message.Data[ConstantProvider.tb(0)] << ConstantProvider.tb(32)) + message.Data[ConstantProvider.tb(2)];
            // Reporting happens only in this branch, so the call passes whatever _dimStart and
            // _dimStop last held alongside the new _switchOff.
            gi(_dimStart, _dimStop, _switchOff);
        }
    }
    protected override void HandleLevelReply(CommLayerInterface.CommunicationMessage message)
    {
        // Uses just one byte of the reply, the same index WriteDimLevel fills.
        gi(message.Data[ConstantProvider.tb(2)]);
    }
}
