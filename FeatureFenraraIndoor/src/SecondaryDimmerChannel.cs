using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;

/// <summary>
/// Feature for FENRARA with support for discrimination and delegation.
/// </summary>
/// <requirement docId="CX.0281.0039.03" section="2.1.2" />
/// <requirement docId="CX.0281.0039.03" section="2.2.2" />
/// <requirement docId="CX.0281.0039.03" section="2.3.2" />
/// <requirement docId="CX.0281.0039.03" section="2.4.2" />
/// <requirement docId="CX.0281.0039.03" section="2.6.2" />
/// <requirement docId="CX.0281.0039.03" section="2.7.2" />
/// <requirement docId="CX.0281.0039.03" section="2.12.2" />
internal class SecondaryDimmerChannel : CommandBase
{
    #region Constructor
    /// <summary>
    /// Initialize the SecondaryDimmerChannel class.
    /// </summary>
    /// <param name="commManager">CommManager instance</param>
    internal SecondaryDimmerChannel(ICommunicationManager commManager)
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
        // The order matters here as well: Configuration is raised only in the OffTime case of
        // HandleDimMessage.
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStart, (byte)ConfigurationLength.DimStart,
                          ProcessConfiguration, node);
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStop, (byte)ConfigurationLength.DimStop,
                          ProcessConfiguration, node);
        // The OffTime read must stay last so that dim start and dim stop have been decoded before
        // the values are reported.
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.OffTime, (byte)ConfigurationLength.OffTime,
                          ProcessConfiguration, node);
    }

    /// <summary>
    /// Reads the dim level of the FENRARA device from memory.
    /// </summary>
    /// <param name="node">NetworkNode that contains this device</param>
    protected override void RequestStatus(NetworkNode node)
    {
        // The dim level is one byte and is read without any byte-order handling.
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimLevel, (byte)ConfigurationLength.DimLevel,
                          HandleLevelMessage, node);
    }

    /// <summary>
    /// Saves configuration values to the device.
    /// The Dim Start, Dim Stop and Off Time values are written to memory in
    /// big-endian format - therefore the byte order needs
    /// to be reversed on computers that use little-endian format.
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

        //as the memory value is written big-endian, the bytes need to be reversed
        //if the system using the API is little-endian.  
        if (BitConverter.IsLittleEndian)
        {
            //reverse byte[2] arrays 
            Array.Reverse(_dimStart);
            // The reversal is the opposite of the little-endian channel. On a little-endian host,
            // GetBytes(300) gives {0x2C, 0x01}, which becomes {0x01, 0x2C}, with the high byte
            // first.
            Array.Reverse(_dimStop);
            Array.Reverse(_switchOff);
        }
        
        //we have to unlock config in order to write
        UnlockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);

        //write dim start, dim stop and off time
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStart, _dimStart, node);
        // The writes must stay between UnlockMemoryBank and LockMemoryBank. The values have
        // already been range-checked by Convert.ToUInt16, so an out-of-range argument throws
        // before the unlock.
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStop, _dimStop, node);
        // OffTime is written in the same big-endian order, so HandleDimMessage decodes it with the
        // same formula.
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.OffTime, _switchOff, node);

        //finished, lock config back
        LockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);
    }

    /// <summary>
    /// Saves the dim start and dim stop values to the device.
    /// The Dim Start and Dim Stop values are written to memory in
    /// big-endian format - therefore the byte order needs
    /// to be reversed on computers that use little-endian format.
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

        //as the memory value is written big-endian, the bytes need to be reversed
        //if the system using the API is little-endian.  
        if (BitConverter.IsLittleEndian)
        {
            //reverse byte[2] arrays 
            Array.Reverse(_dimStart);
            // Only dim start and dim stop are reordered and written; OffTime on the device keeps
            // its value.
            Array.Reverse(_dimStop);
        }
        
        //we have to unlock config in order to write
        UnlockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);

        //write dim start and dim stop
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStart, _dimStart, node);
        // The lock follows right after the last write, so the bank is unlocked only for these two
        // writes.
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.DimStop, _dimStop, node);

        //finished, lock config back
        LockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);
    }

    //<requirement docId = "CX.0281.0039.03" section="2.12.2" />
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
    /// <requirement docId="CX.0281.0039.03" section="2.4.2" />
    protected override void HandleDimMessage(CommunicationMessage message)
    {
        //we receive responses from several messages, need to actively check the right address
        switch (message.Addr)
        {
            //Dim Start, message data is MSB/LSB order
            case (byte)ConfigurationAddress.DimStart:
                // Here the byte in the LSB slot is used as the high byte, to match the big-endian
                // write. For example, Data[LSB] 0x01 and Data[MSB] 0x2C give 300.
                _dimStart = (message.Data[(int)MessagePayLoad.LSB] << 8) + message.Data[(int)MessagePayLoad.MSB];
                break;

            //Dim Stop, message data is MSB/LSB order
            case (byte)ConfigurationAddress.DimStop:
                // Same decoding as dim start; the result ranges from 0 to 65535.
                _dimStop = (message.Data[(int)MessagePayLoad.LSB] << 8) + message.Data[(int)MessagePayLoad.MSB];
                break;

            //OffTime, message data is MSB/LSB order
            case (byte)ConfigurationAddress.OffTime:
                // OffTime is the last value read by PollDimLevel, so this case completes the set.
                _switchOff = (message.Data[(int)MessagePayLoad.LSB] << 8) + message.Data[(int)MessagePayLoad.MSB];
                // The values are reported only here. Dim start and dim stop come from earlier
                // responses and are not cleared between polls.
                Configuration(_dimStart, _dimStop, _switchOff);
                break;
        }

    }

    /// <summary>
    /// Callback for processing Dim Level of FENRARA device.
    /// </summary>
    /// <param name="message">A CommunicationMessage</param>
    /// <requirement docId="CX.0281.0039.03" section="2.4.2" />
    protected override void HandleLevelMessage(CommunicationMessage message)
    {
        // The single-byte level needs no byte-order handling in either channel.
        DimLevel((int)message.Data[(int)MessagePayLoad.LSB]);
    }
    #endregion //Private Methods
}
