/*
 * Two dimmer profiles read and write dim settings through memory bank A of a network node, using
 * the memory-bank read, write, unlock and lock calls inherited from MemoryBankDevice. A read of
 * the dim level sends three memory-bank reads whose replies go to OnReadDimMessage.
 * ParseDimMessage stores the start and stop values from those replies and reports all three values
 * once the switch-off reply arrives. Writes wrap their memory-bank writes between an unlock and a
 * lock of bank A. The two profiles differ only in byte order: profile A puts the low byte of each
 * 16-bit value first, and profile B puts the high byte first.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Communication;
using FeatureFenraraIndoor.src;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Dimmer profile that stores its 16-bit dim values in bank A with the low byte first, whatever the
/// byte order of the host.
/// </summary>
internal class DimmerProfileA : MemoryBankDevice
{
    internal DimmerProfileA(ICommunicationManager commManager) : base(commManager)
    {
    }
    /// <summary>
    /// Bank A is the only bank this profile reads or writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBank.A_MemoryBank };
    }
    #region Implementation

    /// <summary>
    /// The switch-off read is sent last because ParseDimMessage reports the trio only when the
    /// switch-off reply arrives. If replies come back in another order, the report can carry start
    /// or stop values from an earlier read.
    /// </summary>
    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStart, (byte)MemoryBankReadLength.A_FenraraDimmerDim, OnReadDimMessage, node);
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStop, (byte)MemoryBankReadLength.A_FenraraDimmerDim, OnReadDimMessage, node);
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerSwitchOffValue, (byte)MemoryBankReadLength.A_FenraraDimmerDim, OnReadDimMessage, node);
    }


    protected override void ReadDimValue(NetworkNode node)
    {       
        // Reads the current state; HandleDimValue gets the reply rather than ParseDimMessage.
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerState, (byte)MemoryBankReadLength.A_FenraraDimmerState, HandleDimValue, node);
    }


    /// <summary>
    /// Writes start, stop and switch-off as two bytes each. Convert.ToUInt16 throws
    /// OverflowException for a value outside 0 to 65535, and it does so before anything is unlocked
    /// or written.
    /// </summary>
    protected override void WriteDimValue(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        byte[] dimSwitchOff;
        byte[] dimStopBytes;
        byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        // BitConverter gives host order, so reversing only on a big-endian host leaves the low
        // byte first on every host. For example, 300 (0x012C) becomes {0x2C, 0x01}.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartBytes);
            dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            Array.Reverse(dimStopBytes);
            dimSwitchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

            Array.Reverse(dimSwitchOff);
        }
        else
        {
            dimStopBytes = dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            dimSwitchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        }
        ///try to prepare writing by unlocking memory bank 
        UnlockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
        // All writes sit between the unlock before them and the lock after them, so bank A is
        // locked again after the last value.
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStart, dimStartBytes, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStop, dimStopBytes, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerSwitchOffValue, dimSwitchOff, node);
        LockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
    }
    /// <summary>
    /// Same as the overload above without the switch-off value. The byte order is again low byte
    /// first on every host.
    /// </summary>
    protected override void WriteDimValue(int dimStart, int dimStop, NetworkNode node)
    {
        byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
        }
        //try to prepare writing by unlocking memory bank 
        UnlockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStart, dimStartBytes, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStop, dimStopBytes, node);
        LockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
    }
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException for a level outside 0 to 255, so nothing is sent
        // in that case.
        byte rawValue = Convert.ToByte(dimLevel);
        //try to prepare writing by unlocking memory bank 
        UnlockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
        // The level goes in the third byte of a four-byte payload, with the other three bytes
        // zero.
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerRawValue, new byte[] { 0, 0, rawValue, 0 }, node);
        LockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
    }


    /// <summary>
    /// The reply's address shows which value it carries; a reply whose address matches none of the
    /// three is ignored.
    /// </summary>
    protected override void ParseDimMessage(CommunicationMessage message)
    {
        byte adress = message.Addr;

        if (adress == (byte)MemoryBankAdress.A_FenraraDimmerDimStart)
        {
            // Data[2] is the low byte and Data[4] the high byte, the same order used for writing.
            // For example, Data[2]=0x2C and Data[4]=0x01 give 300.
            _dimStart = (int)((message.Data[2]) | (message.Data[4] << 8));
            return;//avoid unecessary if statements
        }

        if (adress == (byte)MemoryBankAdress.A_FenraraDimmerDimStop)
        {
            _dimStop = (int)((message.Data[2]) | (message.Data[4] << 8));
            return;//avoid unecessary if statements
        }

        if (adress == (byte)MemoryBankAdress.A_FenraraDimmerSwitchOffValue)
        {
            _switchOff = (int)((message.Data[2]) | (message.Data[4] << 8));
            // Start and stop come from earlier replies and keep their previous values if those
            // replies have not arrived yet.
            OnRawValueRead(_dimStart, _dimStop, _switchOff);
        }
    }
    /// <summary>
    /// The state is the single byte at Data[2], widened to int.
    /// </summary>
    protected override void HandleDimValue(CommunicationMessage message)
    {
        OnRawValueRead((int)message.Data[2]);
    }
    #endregion
}
/// <summary>
/// Same layout as DimmerProfileA, except that 16-bit values are stored high byte first.
/// </summary>
internal class DimmerProfileB : MemoryBankDevice
{
    internal DimmerProfileB(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBank.A_MemoryBank };
    }
    #region Implementation    
    /// <summary>
    /// As in profile A, the switch-off read goes last so that its reply completes the trio reported
    /// by ParseDimMessage.
    /// </summary>
    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStart, (byte)MemoryBankReadLength.A_FenraraDimmerDim, OnReadDimMessage, node);
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStop, (byte)MemoryBankReadLength.A_FenraraDimmerDim, OnReadDimMessage, node);
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerSwitchOffValue, (byte)MemoryBankReadLength.A_FenraraDimmerDim, OnReadDimMessage, node);
    }


    protected override void ReadDimValue(NetworkNode node)
    {       
        ReadMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerState, (byte)MemoryBankReadLength.A_FenraraDimmerState, HandleDimValue, node);
    }
    /// <summary>
    /// Convert.ToUInt16 limits each value to 0 to 65535 and throws OverflowException before
    /// anything is written.
    /// </summary>
    protected override void WriteDimValue(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        byte[] dimSwitchOff;
        byte[] dimStopBytes;
        byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        // The reversal here is inverted from profile A, so the high byte always comes first. For
        // example, 300 (0x012C) is sent as {0x01, 0x2C} on any host.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartBytes);
            dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            Array.Reverse(dimStopBytes);
            dimSwitchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

            Array.Reverse(dimSwitchOff);
        }
        else
        {
            dimStopBytes = dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

            dimSwitchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        }
        ///try to prepare writing by unlocking memory bank 
        UnlockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
        // The writes are wrapped between an unlock and a lock of bank A, as in profile A.
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStart, dimStartBytes, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStop, dimStopBytes, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerSwitchOffValue, dimSwitchOff, node);
        LockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
    }
    protected override void WriteDimValue(int dimStart, int dimStop, NetworkNode node)
    {
        byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        // Reverses on a little-endian host so that both values go out high byte first.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
        }
        //try to prepare writing by unlocking memory bank 
        UnlockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStart, dimStartBytes, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerDimStop, dimStopBytes, node);
        LockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
    }
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // Convert.ToByte throws for a level outside 0 to 255. The level is placed in the third of
        // four bytes.
        byte rawValue = Convert.ToByte(dimLevel);
        //try to prepare writing by unlocking memory bank 
        UnlockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
        WriteMemoryBank((ushort)MemoryBank.A_MemoryBank, (byte)MemoryBankAdress.A_FenraraDimmerRawValue, new byte[] { 0, 0, rawValue, 0 }, node);
        LockMemoryBank((ushort)MemoryBank.A_MemoryBank, node);
    }

    protected override void ParseDimMessage(CommunicationMessage message)
    {
        byte adress = message.Addr;

        if (adress == (byte)MemoryBankAdress.A_FenraraDimmerDimStart)
        {
            // The byte order is reversed from profile A: Data[2] is the high byte and Data[4] the
            // low byte. For example, Data[2]=0x01 and Data[4]=0x2C give 300.
            _dimStart = (int)((message.Data[4]) | (message.Data[2] << 8));
            return;//avoid unecessary if statements
        }

        if (adress == (byte)MemoryBankAdress.A_FenraraDimmerDimStop)
        {
            _dimStop = (int)((message.Data[4]) | (message.Data[2] << 8));
            return;//avoid unecessary if statements
        }

        if (adress == (byte)MemoryBankAdress.A_FenraraDimmerSwitchOffValue)
        {
            _switchOff = (int)((message.Data[4]) | (message.Data[2] << 8));
            // Reports using start and stop from earlier replies, so the switch-off reply must come
            // last for all three to be fresh.
            OnRawValueRead(_dimStart, _dimStop, _switchOff);
        }
    }
    protected override void HandleDimValue(CommunicationMessage message)
    {
        // The state is read from the same single byte as in profile A, so byte order does not
        // matter here.
        OnRawValueRead((int)message.Data[2]);
    }
    #endregion
}
