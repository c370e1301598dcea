using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceConstants;
using NetworkLayout;
using Utility;
using DeviceConstants.DeviceSpecificConstants;
using DeviceConstants.CyrotoSpecificConstants;
// ReSharper disable once CheckNamespace

class LineSwitchController : LineSwitchFeature
{
    public LineSwitchController(ICommunicationManager commManager) : base(commManager)
    {
        // One table holds the fade values. Its three int columns must stay in the same order as
        // the arguments ConfigureLineSwitchTable passes to Rows.Add.
        DataTable table = new DataTable(FeatureSet.LineSwitch.FadeValues);
        table.Columns.Add("Fade On Time", typeof(int));
        table.Columns.Add("Switch Off Delay Time", typeof(int));
        table.Columns.Add("Fade Off Time", typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, table);
    }

    /// <summary>
    /// Only MB9 is listed. The fade reads and writes in this class, and the extended class's
    /// writes, all address MB9.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort) MemoryBank.MB9
        };
    }

    #region Reads

    // Get the Line Switch configuration of a device.
    //
    // Clears the displayed values and queues a read of the fade values.
    // 
    //  node - node object
    internal void ReloadFadeValues(NetworkNode node)
    {
        // The table is cleared before the read is queued. A reload therefore replaces the old row
        // instead of adding a second one.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(() => GetFadeValuesInternal(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
    }

    // Read the fade on time, the switch off delay time and the fade off time
    //
    //  node - node object
    private void GetFadeValuesInternal(NetworkNode node)
    {
        // Get the fade on time
        ReadMemoryBank((ushort)MemoryBank.MB9, (Byte)LineSwitchMemBankConstants.MotionStartChannelStart, 1, OnFadeValueRead, node);

        // Get the switch off delay time
        ReadMemoryBank((ushort)MemoryBank.MB9, (Byte)LineSwitchMemBankConstants.MotionOffDelayChannelStart, 2, OnFadeValueRead, node);

        // Get the fade off time
        ReadMemoryBank((ushort)MemoryBank.MB9, (Byte)LineSwitchMemBankConstants.MotionOffFadeChannelStart, 1, OnFadeValueRead, node);
    }

    #endregion //Reads

    #region Writes

    // Configure the line switch
    //
    // Check the values, then queue the write.
    //
    //  fadeOnTime - turn on, integer value
    //  switchOffDelayTime - all on and all off, integer value
    //  fadeOffTime - return to off, integer value
    //  node - node object
    internal void WriteFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // The bounds are inclusive. A value outside them throws before anything is queued, so the
        // device is never partly written.
        if (fadeOnTime < (int) Bytes.Byte1 || fadeOnTime > (int) Bytes.Byte19)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Script.DeviceAdal_FadeOnTime, FeatureGenerics.FeatureGenericStrings.TimingInSec_Validation));
        }

        // The switch-off delay allows one more step at the top than the two fade times. Its
        // message uses the separate Max20 validation text.
        if (switchOffDelayTime < (int) Bytes.Byte1 || switchOffDelayTime > (int) Bytes.Byte20)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Script.DeviceAdal_SwitchOffDelayTime, FeatureGenerics.FeatureGenericStrings.TimingInSecMax20_Validation));
        }

        if (fadeOffTime < (int) Bytes.Byte1 || fadeOffTime > (int) Bytes.Byte19)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Script.DeviceAdal_FadeOffTime, FeatureGenerics.FeatureGenericStrings.TimingInSec_Validation));
        }

        QueueAction(() => WriteFadeSettings(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues,
            ReadWriteStatus.Write, node);
    }

    // Write the fade values to the device in one command
    //
    //  fadeOnTime - time in seconds
    //  switchOffDelayTime - time in seconds
    //  fadeOffTime - time in seconds
    //  node - node object
    protected virtual void WriteFadeSettings(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        // The command payload has a fixed size. Bytes 4 to 6 and 8 to 11 stay zero. Byte 0 is fade
        // off, bytes 1 and 2 are the delay, byte 3 is fade on, and byte 7 is the channel.
        byte[] bytes = new byte[12];

        // Fade off time
        bytes[0] = (byte)fadeOffTime;

        // Switch off delay time
        bytes[1] = (Byte)(switchOffDelayTime >> 7 & 255);   // high byte
        // The delay is split at 7 bits, which matches the << 7 used when it is read back. For
        // example, 20 gives a high byte of 0 and a low byte of 20.
        bytes[2] = (Byte)(switchOffDelayTime & 255);        // low  byte

        // Fade on time
        bytes[3] = (byte)fadeOnTime;

        // Byte 7 selects the channel the values apply to.
        bytes[7] = (Byte)PER_CHANNEL.CHANNEL1; // set value
        WriteCommandEntry((ushort)CommandSet.ConfigureLineSwitch, (byte)ConfigureLineSwitch.FadeValues, bytes, node, true);
    }

    #endregion //Writes

    #region Callback Functions

    // Store a fade value read from the device
    // and add a row once the last value has arrived
    // 
    //  message - read response
    private void OnFadeValueRead(CommunicationMessage message)
    {
        // The responses are told apart by start address, so each address constant must stay
        // distinct.
        if (message.Addr == (Byte)LineSwitchMemBankConstants.MotionStartChannelStart)
        {
            this._fadeOnTime = message.Data[0]; // 1st position holds the fade on time
            return;
        }

        if (message.Addr == (Byte)LineSwitchMemBankConstants.MotionOffDelayChannelStart)
        {
            // This rebuilds the delay with the same 7-bit shift used to write it. For example,
            // Data = {0, 20} gives 20.
            _switchOffDelayTime = (message.Data[0] << 7) + message.Data[1]; // byte 0 is high, byte 1 is low
            return;
        }

        // Fade off is the last of the three reads queued. Its arrival adds the row using the
        // values stored by the two earlier callbacks. If it arrives before them, the row holds
        // stale or default values.
        if (message.Addr == (Byte)LineSwitchMemBankConstants.MotionOffFadeChannelStart)
        {
            this._fadeOffTime = message.Data[0];
            ConfigureLineSwitchTable(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    // Configure the line switch fade rates and off delay time
    // Redisplay the data on the client
    //
    //  fadeOnTime - time in seconds
    //  switchOffDelayTime - time in seconds
    //  fadeOffTime - time in seconds
    private void ConfigureLineSwitchTable(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
    {
        // Add values to the DataTable
        FeatureData[FeatureSet.LineSwitch.FadeValues].Rows.Add(fadeOnTime, switchOffDelayTime, fadeOffTime);
    }
    #endregion // Callback Functions
}
