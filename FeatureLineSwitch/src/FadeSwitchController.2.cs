using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Xml.Serialization;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenericsInterface;
using DeviceLayerInterface;
using Utility;
using __LegacySafeFeatureCommandIndices = DeviceLayerInterface.__LegacySafeFeatureCommandIndices;

/// <summary>
/// Line Switch definition
/// </summary>
internal class FadeSwitchController : LineSwitchController
{
    
    /// <summary>
    /// Initialize the line switch script utility
    /// </summary>
    /// <param name="commManager">Communication manager to the devices</param>
    public FadeSwitchController(ICommunicationManager commManager)
        : base(commManager)
    {
        /* Initialize the feature specific datatables */
        DataTable fadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
        // Each row holds one complete read of the three fade values, in this column order, which
        // matches the order rows are added in the completion handler.
        fadeValues.Columns.Add(FeatureDataColumns.LineSwitch_FadeValues_FadeOnTime, typeof(Int32));
        fadeValues.Columns.Add(FeatureDataColumns.LineSwitch_FadeValues_SwitchOffDelayTime, typeof(Int32));
        fadeValues.Columns.Add(FeatureDataColumns.LineSwitch_FadeValues_FadeOffTime, typeof(Int32));

        FeatureData.Add(FeatureSet.LineSwitch.FadeValues, fadeValues);
    }

    /// <summary>
    /// Return a list of the memory banks utilized by this feature.
    /// </summary>
    /// <returns>List of memory banks used by the feature</returns>
    public override List<UInt16> UsedMemoryBanks()
    { 
        // Only the fade bank is reported, although the level and enable writes in derived
        // controllers use addresses named under other banks.
        return new List<UInt16>()
        {
            MemoryBankValues.FADE.ToUInt16()
        };
    }

    /// <summary>
    /// Clears the fade values table and queues a read of all fade values from the device
    /// </summary>
    internal void RefreshFadeValues(NetworkNode node)
    {
        // Clearing first means that after the read completes the table holds only the values from
        // this refresh.
        FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
        QueueAction(() => ReadFadeMemory(node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Checks the fade values and queues them to be written to the device
    /// </summary>
    internal void WriteFadeValues(Int32 fadeOnTime, Int32 switchOffDelayTime, Int32 fadeOffTime, NetworkNode node)
    {
        #region Error Checking
        // The fade times are checked against 8 bits, because both writers store each one as a single
        // byte.
        if(fadeOnTime < 0x0000 || fadeOnTime > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,"fadeOnTime","255"));
        }

        // The switch-off delay is limited to 12 bits (0 to 4095) before it is split into high and
        // low parts.
        if(switchOffDelayTime < 0x0000 || switchOffDelayTime > 0x0FFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,"switchOffDelayTime","4095"));
        }

        if(fadeOffTime < 0x0000 || fadeOffTime > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,"fadeOffTime","255"));
        }

        #endregion

        QueueAction(() => WriteFadeCommand(fadeOnTime, switchOffDelayTime, fadeOffTime, node), FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// Reads the fade on time, switch off delay time and fade off time from the device
    /// </summary>
    private void ReadFadeMemory(NetworkNode node)
    {
        // Three separate reads are issued and all share one completion handler, which tells them
        // apart by start address.
        ReadMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.FADE.__FADE_ON_TIME.StartAddress, 1, __LineSwitchScriptUtility_FadeOnTimeCompleted, node);
        ReadMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.FADE.__SWITCH_OFF_DELAY_TIME_HIGH.StartAddress, 2, __LineSwitchScriptUtility_FadeOnTimeCompleted, node);
        // This read must stay last, because its completion is what adds the table row.
        ReadMemoryBank(MemoryBankValues.FADE.ToUInt16(), (byte)MemoryBankValues.FADE.__FADE_OFF_TIME.StartAddress, 1, __LineSwitchScriptUtility_FadeOnTimeCompleted, node);
    }

    /// <summary>
    /// Event handler for ReadMemoryBank completion. This handler stores the returned information
    /// down in the logical table to be called up later
    /// </summary>
    /// <param name="message">Communications layer message return information</param>
    private void __LineSwitchScriptUtility_FadeOnTimeCompleted(CommunicationMessage message)
    {
        if (message.Addr == MemoryBankValues.FADE.__FADE_ON_TIME.StartAddress)
        {
            _fadeOnTime = message.Data[0];
        }
        else if (message.Addr == MemoryBankValues.FADE.__SWITCH_OFF_DELAY_TIME_HIGH.StartAddress)
        {
            // The high byte is shifted by 7 rather than 8, to match the split in WriteFadeCommand.
            // For example, bytes 0x03 and 0x10 give 3*128 + 16 = 400.
            _switchOffDelayTime = (message.Data[0] << 7) + message.Data[1];
        }
        else if (message.Addr == MemoryBankValues.FADE.__FADE_OFF_TIME.StartAddress)
        {
            _fadeOffTime = message.Data[0];
            
            // A row is added only when the fade-off reply arrives, using whatever on and delay
            // values were stored last.
            __LineSwitchScriptUtility_FadeOnTimeCompleted(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
        }
    }

    /// <summary>
    /// Adds a row with the read fade values to the fade values table
    /// </summary>
    private void __LineSwitchScriptUtility_FadeOnTimeCompleted(Int32 fadeOnTime, Int32 switchOffDelayTime, Int32 fadeOffTime)
    {
        DataRowCollection dataRows = FeatureData[FeatureSet.LineSwitch.FadeValues].Rows;
        // Values are added in column order: fade on, switch-off delay, fade off.
        dataRows.Add(fadeOnTime, switchOffDelayTime, fadeOffTime);
    }

    /// <summary>
    /// Set all the fade values
    /// </summary>
    /// <param name="fadeOnTime">Fade on time</param>
    /// <param name="switchOffDelayTime">Switch off delay time</param>
    /// <param name="fadeOffTime">Fade off time</param>
    /// <param name="node">Device to write to</param>
    protected virtual void WriteFadeCommand(Int32 fadeOnTime, Int32 switchOffDelayTime, Int32 fadeOffTime, NetworkNode node)
    {
        byte[] dataBytes = new byte[5];

        /* Byte encode the input values */
        dataBytes[(int)__LegacySafeFeatureCommandIndices.__FADE__FADE_ON_TIME] = (byte)fadeOnTime;
        // The high part is the value shifted right by 7, so it matches the read handler. For
        // example, 400 gives 0x03.
        dataBytes[(int)__LegacySafeFeatureCommandIndices.__FADE__SWITCH_OFF_DELAY_TIME_HIGH] = (byte)((switchOffDelayTime >> 7) & (0x00FF));
        // The low part keeps the lower 7 bits, so it does not overlap the high part. For
        // example, 400 gives 0x10, which reads back as 3*128 + 0x10 = 400.
        dataBytes[(int)__LegacySafeFeatureCommandIndices.__FADE__SWITCH_OFF_DELAY_TIME_LOW] = (byte)(switchOffDelayTime & (0x007F));
        dataBytes[(int)__LegacySafeFeatureCommandIndices.__FADE__FADE_OFF_TIME] = (byte)fadeOffTime;
        // The last byte of the command is always set to 1.
        dataBytes[4] = 1;

        /* Write to the device */
        this.WriteCommandEntry(FeatureSet.LineSwitch.Fade, FeatureKeys.LineSwitch.__QuerySet, dataBytes, node, true);
    }
}
