using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;

/// <summary>
/// Feature for FENRARA that stores its configuration values in little-endian format.
/// </summary>
internal class PrimaryDimmerChannel : CommandBase
{
    #region Constructor
    /// <summary>
    /// Initialize the PrimaryDimmerChannel class.
    /// </summary>
    /// <param name="commManager">CommManager instance</param>
    internal PrimaryDimmerChannel(ICommunicationManager commManager)
        : base(commManager)
    {}
    #endregion

    #region Public Operations
    /// <summary>
    /// Retrieves a list of memory banks that will be used by this feature.
    /// </summary>
    /// <returns>A list of memory banks that are used by the feature.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBanks.ConfigurationMemory };
    }

    /// <summary>
    /// <para>Reads the dim start, dim stop and off time values from memory.</para>
    /// <para>This allows the Device Configuration Tool to get the current values from the device from
    /// which user changes are made.</para>
    /// </summary>
    /// <param name="node">NetworkNode that contains this device</param>
    protected override void PollDimLevel(NetworkNode node)
    {
        // The three reads are issued in this order because HandleDimMessage reports the
        // configuration only when the OffTime response arrives. Dim start and dim stop must have
        // been stored by then.
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStart, (byte)ConfigurationLength.DimStart,
                          ProcessConfiguration, node);
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStop, (byte)ConfigurationLength.DimStop,
                          ProcessConfiguration, node);
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.OffTime, (byte)ConfigurationLength.OffTime,
                          ProcessConfiguration, node);
    }

    /// <summary>
    /// Reads the dim level of the FENRARA device from memory.
    /// </summary>
    /// <param name="node">NetworkNode that contains this device</param>
    protected override void RequestStatus(NetworkNode node)
    {
        // The dim level is a single byte, so only the LSB slot of the response is used.
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimLevel, (byte)ConfigurationLength.DimLevel,
                          HandleLevelMessage, node);
    }

    /// <summary>
    /// Saves configuration values to the device.
    /// The values are written to memory in
    /// little-endian format - therefore the byte order needs
    /// to be reversed on computers that use big-endian format (if needed).
    /// </summary>
    /// <param name="dimStart">The dim start value.</param>
    /// <param name="dimStop">The dim stop value.</param>
    /// <param name="switchOff">The off time value.</param>
    /// <param name="node">NetworkNode that contains this device</param>
    protected override void SendConfiguration(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        //will convert dim start from integer into 2-byte array
        byte[] _dimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        //will convert dim stop from integer into 2-byte array
        byte[] _dimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        //will convert switch off from integer into 2-byte array
        byte[] _switchOff = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        //as the memory value is written little-endian, the bytes need to be reversed
        //if the system using the API is big-endian.  
        if (!BitConverter.IsLittleEndian)
        {
            //reverse byte[2] arrays 
            Array.Reverse(_dimStart);
            Array.Reverse(_dimStop);
            Array.Reverse(_switchOff);
        }

        //we have to unlock config in order to write
        UnlockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);

        //write dim start, dim stop and off time
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStart, _dimStart, node);
        // Convert.ToUInt16 has already run before the unlock. A value below 0 or above 65535
        // throws an OverflowException there, so the bank is never left unlocked by a bad argument.
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStop, _dimStop, node);
        // All writes sit between one unlock and one lock. Moving a write after LockMemoryBank
        // would send it to a locked bank.
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.OffTime, _switchOff, node);

        //finished, lock config back
        LockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);
    }

    /// <summary>
    /// Saves the dim start and dim stop values to the device.
    /// The values are written to memory in
    /// little-endian format - therefore the byte order needs
    /// to be reversed on computers that use big-endian format (if needed).
    /// </summary>
    /// <param name="dimStart">The dim start value.</param>
    /// <param name="dimStop">The dim stop value.</param>
    /// <param name="node">NetworkNode that contains this device</param>
    protected override void SendConfiguration(int dimStart, int dimStop, NetworkNode node)
    {
        //will convert dim start from integer into 2-byte array
        byte[] _dimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        //will convert dim stop from integer into 2-byte array
        byte[] _dimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        //as the memory value is written little-endian, the bytes need to be reversed
        //if the system using the API is big-endian.  
        if (!BitConverter.IsLittleEndian)
        {
            //reverse byte[2] arrays 
            Array.Reverse(_dimStart);
            Array.Reverse(_dimStop);
        }

        //we have to unlock config in order to write
        UnlockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);

        //write dim start and dim stop
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStart, _dimStart, node);
        // This overload leaves OffTime untouched on the device. Only dim start and dim stop are
        // rewritten.
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStop, _dimStop, node);

        //finished, lock config back
        LockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);
    }

    /// <summary>
    /// Sets the dim level of a FENRARA device.
    /// </summary>
    /// <param name="dimLevel">The dim level for the FENRARA device.</param>
    /// <param name="node">The network node of the device.</param>
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        //convert Dim Level from Integer to Byte
        byte _dimLevel = Convert.ToByte(dimLevel);

        //we have to unlock config in order to write
        UnlockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);

        //write dim level
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimLevel, new byte[1] { _dimLevel }, node);

        //lock config (safety)
        LockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);
    }
    #endregion //Public Operations

    #region Private Methods
    /// <summary>
    /// Callback for process configuration responses. This 
    /// method extracts the Dim Start, Dim Stop and
    /// Off Time values and passes it to the delegated function.
    /// </summary>
    /// <param name="message">A CommunicationMessage</param>
    protected override void HandleDimMessage(CommunicationMessage message)
    {
        //we receive responses from several messages, need to actively check the right address
        switch (message.Addr)
        {
            //Dim Start, message data is LSB/MSB order
            case (byte)ConfigurationAddress.DimStart:
                // Little-endian payload: the MSB slot is shifted up and the LSB slot added. For
                // example, MSB 0x01 and LSB 0x2C give 256 + 44 = 300.
                _dimStart = (message.Data[(int)MessagePayLoad.MSB] << 8) + message.Data[(int)MessagePayLoad.LSB];
                break;

            //Dim Stop, message data is LSB/MSB order
            case (byte)ConfigurationAddress.DimStop:
                // Decoded the same way as dim start, giving a value from 0 to 65535.
                _dimStop = (message.Data[(int)MessagePayLoad.MSB] << 8) + message.Data[(int)MessagePayLoad.LSB];
                break;

            //OffTime, message data is LSB/MSB order
            case (byte)ConfigurationAddress.OffTime:
                // This is the last of the three reads, so only here are all three values known and
                // reported together.
                _switchOff = (message.Data[(int)MessagePayLoad.MSB] << 8) + message.Data[(int)MessagePayLoad.LSB];
                // The fields hold whatever earlier responses stored. If the OffTime response comes
                // before the others, stale dim start or dim stop values are reported.
                Configuration(_dimStart, _dimStop, _switchOff);
                break;
        }

    }

    /// <summary>
    /// Callback for processing Dim Level of FENRARA device.
    /// </summary>
    /// <param name="message">A CommunicationMessage</param>
    protected override void HandleLevelMessage(CommunicationMessage message)
    {
        // Only one byte is read, so the reported level is always 0 to 255.
        DimLevel((int)message.Data[(int)MessagePayLoad.LSB]);
    }
    #endregion //Private Methods
}
