/*
 * Writes line-switch settings to a device as separate memory-bank writes instead of the base
 * class's single command entry, and reads back the enabled flag and one level byte. Each write
 * method unlocks memory bank MB9, writes its fields, then locks it again, so the lock call must
 * stay last. Read responses arrive through callbacks that pass the first data byte on to
 * base-class handlers.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using DeviceConstants;
using DeviceConstants.CyrotoSpecificConstants;
// ReSharper disable once CheckNamespace
using Utility;

class ExtendedLineSwitchController : LineSwitchController
{
    internal ExtendedLineSwitchController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Each level is cast to ushort and written as two big-endian bytes, so 300 becomes 0x01 0x2C;
    /// polarity is cast to a single byte.
    /// </summary>
    protected override void SetLevelsAndPolarity(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBank.MB9, node); // Unlock memory bank in case device is Locked

        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)AdvancedLightSensingBlockMemBankConstants.DayLevelChannelStart, Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)AdvancedLightSensingBlockMemBankConstants.NightLevelChannelStart, Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)UtilityLightMemBankConstants.EmergencyPolarityChannelStart, new byte[1]{(Byte)polarity}, node);
        LockMemoryBank((ushort)MemoryBank.MB9, node);
    }

    /// <summary>
    /// Both fade times are written as one byte each, while the switch off delay is written as two
    /// big-endian bytes at its own channel.
    /// </summary>
    protected override void WriteFadeSettings(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBank.MB9, node); // Unlock memory bank in case device is Locked

        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)LineSwitchMemBankConstants.MotionStartChannelStart, new byte[1]{(Byte)fadeOnTime}, node);
        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)LineSwitchMemBankConstants.MotionOffDelayChannelStart, Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)LineSwitchMemBankConstants.MotionOffFadeChannelStart, new byte[1]{(Byte)fadeOffTime}, node);
        LockMemoryBank((ushort)MemoryBank.MB9, node);
    }

    /// <summary>
    /// The flag is converted to one byte before being written.
    /// </summary>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBank.MB9, node); //Unlock memory bank in case device is Locked

        //SAVE
        WriteMemoryBank((ushort)MemoryBank.MB9, (Byte)UtilityLightMemBankConstants.EmergencyEnabledChannelStart, new byte[1]{Conversion.ToByte(enabled)}, node);
        LockMemoryBank((ushort)MemoryBank.MB9, node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads a single byte, and the response goes to OnReadResponse.
        ReadMemoryBank((ushort)MemoryBank.MB9, (Byte)UtilityLightMemBankConstants.EmergencyEnabledChannelStart, 1, OnReadResponse, node);
    }

    protected override void ReadLevels(NetworkNode node)
    {
        // Reads from MB14, not MB9, and takes only one byte.
        ReadMemoryBank((ushort)MemoryBank.MB14, (Byte)AdvancedLightSensingBlockMemBankConstants.DayLevelChannelStart, 1, OnLevelsRead, node);
    }

    protected override void OnReadResponse(CommunicationMessage message)
    {
        // Convert.ToBoolean on a byte gives true for any nonzero value, so 2 also counts as
        // enabled.
        AddFeatureRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void OnLevelsRead(CommunicationMessage message)
    {
        RetrieveEmergencyDaylightSetPoint(message.Data[0]);
    }
}
