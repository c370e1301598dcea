#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

using FeatureGenerics;

using NetworkLayout;
using Utility;

#endregion

/// <summary>
/// Defines the <see cref="AmpDimFeature" />
/// </summary>
internal class AmpDimFeature : FeatureModuleBase
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AmpDimFeature"/> class.
    /// </summary>
    /// <param name="commManager">The commManager<see cref="ICommunicationManager"/></param>
    internal AmpDimFeature(ICommunicationManager commManager) : base(commManager) {
        // The table name and its single bool column share one key; AddEnabledRow depends on there
        // being exactly this one column.
        DataTable dataTable = new DataTable(FeatureSet.AmpDim.Enabled);
        
        // Add enabled column (AmpDim gets or sets if the feature is enabled)
        dataTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));

        // Add enabled dic entry (holds the enabled state from the last request)
        FeatureData.Add(FeatureSet.AmpDim.Enabled, dataTable);
    }
    #endregion Constructors

    #region Methods

    /// <summary>
    /// Return a list of the memory bank numbers used by this feature
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks() {
        // Keep this in step with the bank that ReadDimensionBank reads.
        return new List<ushort> { (ushort)ConstantTable.mr(15) };
    }

    #region Get Linear Ampdim settings

    /// <summary>
    /// The GetValues function gets the most recent AmpDim data. 
    /// </summary>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    internal override void GetValues(NetworkNode node) {
        // remove any existing values before adding a new entry
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        // The table is cleared before queuing, so it stays empty until the device replies and then
        // holds only the latest result.
        QueueAction(() => ReadDimensionBank(node), FeatureSet.AmpDim.Values, ReadWriteStatus.Read, node);
    }

    #endregion

    #region Get Enabled

    /// <summary>
    /// ReadEnabledState gets whether or not the device is in Amplitude Dimming Mode.
    /// </summary>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    internal void ReadEnabledState(NetworkNode node) {
        // remove any existing values before adding a new entry
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadStatusBank(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Read, node);
    }

    #endregion

    #region Set Amplitude Dimming values (linear)

    /// <summary>
    /// SetVoltageAndLevelRange sets the startVoltage, stopVoltage, startLevel, and stopLevel.
    /// </summary>
    /// <param name="startVoltage">The startVoltage<see cref="int"/></param>
    /// <param name="stopVoltage">The stopVoltage<see cref="int"/></param>
    /// <param name="startlevel">The startLevel<see cref="int"/></param>
    /// <param name="stopLevel">The stopLevel<see cref="int"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    internal override void SetVoltageAndLevelRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node) {
        // All four checks run before anything is cleared or queued, so a rejected call throws
        // ArgumentException and leaves the previous values and queue untouched.
        if (startVoltage < ConstantTable.mr(16)
           || startVoltage > ConstantTable.mr(17)) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureGenericStrings.StartVoltage,
                                                      $" {FeatureGenericConstants.AmpDim_MIN_STARTVOLTAGE} to {FeatureGenericConstants.AmpDim_MAX_STARTVOLTAGE}"));
        }
        if (stopVoltage < ConstantTable.mr(18)
           || stopVoltage > ConstantTable.mr(11)) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureGenericStrings.StopVoltage,
                                                      $" {FeatureGenericConstants.AmpDim_MIN_STOPVOLTAGE} to {FeatureGenericConstants.AmpDim_MAX_STOPVOLTAGE}"));
        }
        // The level is multiplied by ConstantTable.mr(6) before sending. This upper bound keeps
        // the product small, but only its low 16 bits are sent.
        if (startlevel > ConstantTable.mr(6) || startlevel < 0) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                     FeatureGenericStrings.StartLevel,
                                                     $" {FeatureGenericConstants.AmpDim_MIN_STARTLEVEL} to {FeatureGenericConstants.AmpDim_MAX_STARTLEVEL}"));
        }
        if (stopLevel > ConstantTable.mr(6) || stopLevel < 0) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                 FeatureGenericStrings.StopLevel,
                                                 $" {FeatureGenericConstants.AmpDim_MIN_STARTLEVEL} to {FeatureGenericConstants.AmpDim_MAX_STARTLEVEL}"));
        }
        // remove any existing values before adding a new entry
        FeatureData[FeatureSet.AmpDim.Values].Clear();

        // The arguments are captured by the lambda and written only when the queued action runs.
        QueueAction(() => WriteVoltageCommand(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Set Amplitude Dimming Enabled

    /// <summary>
    /// The WriteEnabledState sets or clears the amplitude dimming enabled state. 
    /// </summary>
    /// <param name="enabled">The enabled<see cref="bool"/></param>
    /// <param name="node">The node<see cref="NetworkNode"/></param>
    internal void WriteEnabledState(bool enabled, NetworkNode node) {
        // remove any existing values before adding a new entry
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Write, node);
    }

    #endregion
    #endregion

    #region Overrides

    /// <summary>
    /// Gets the device set-up for the amplitude dimming feature
    /// </summary>
    /// <param name="node"></param> network node
    protected override void ReadDimensionBank(NetworkNode node) {
        //Updates dictionary
        ReadMemoryBank((ushort)ConstantTable.mr(15), (byte)ConstantTable.mr(2), 8, GetValues_Action, node);
    }

    /// <summary>
    /// Gets the current amplitude dimming setting for the device
    /// </summary>
    /// <param name="node"></param> network node
    protected virtual void ReadStatusBank(NetworkNode node) {
        //Updates dictionary
        ReadMemoryBank((ushort)ConstantTable.mr(19), (byte)ConstantTable.mr(20), 1, ParseEnabledMessage, node);
    }

    /// <summary>
    /// Sets the linear minimum and maximum levels for the amplitude dimming setting
    /// </summary>
    /// <param name="startVoltage"></param>
    /// <param name="stopVoltage"></param>
    /// <param name="startlevel"></param>
    /// <param name="stopLevel"></param>
    /// <param name="node"></param>
    protected override void WriteVoltageCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node) {
        // Levels are scaled up for the device. GetValues_Action divides by the same factor, so a
        // level survives a round trip only if it is an integer.
        int stopLevelMask = stopLevel * ConstantTable.mr(6);
        int startLevelMask = startlevel * ConstantTable.mr(6);

        // Eight bytes, the same length that ReadDimensionBank reads. Each ConstantTable index
        // below must be under 8, or the write throws IndexOutOfRangeException.
        byte[] data = new byte[8];
        // Each value is split big-endian. Shift binds tighter than mask, so 300 (0x012C) gives
        // 0x01 in the first byte and 0x2C in the second.
        data[0] = (byte)(stopLevelMask >> 8 & 0xFF);
        data[1] = (byte)(stopLevelMask & 0xFF);
        data[ConstantTable.mr(3)] = (byte)(startLevelMask >> 8 & 0xFF);
        data[ConstantTable.mr(4)] = (byte)(startLevelMask & 0xFF);
        data[ConstantTable.mr(2)] = (byte)(stopVoltage >> 8 & 0xFF);
        data[ConstantTable.mr(13)] = (byte)(stopVoltage & 0xFF);
        data[ConstantTable.mr(12)] = (byte)(startVoltage >> 8 & 0xFF);
        data[ConstantTable.mr(20)] = (byte)(startVoltage & 0xFF);
        WriteCommandEntry((ushort)ConstantTable.mr(22), (byte)ConstantTable.mr(23), data, node, true);
    }

    /// <summary>
    /// Writes the amp dimming enabled setting for the device
    /// </summary>
    /// <param name="enabled"></param> amp dimming mode status
    /// <param name="node"></param> network node
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node) {
        // The length must be at least 2 because index 1 is written below.
        byte[] data = new byte[ConstantTable.mr(3)];
        data[1] = (byte)ConstantTable.mr(20);
        data[0] = (byte)(enabled ? 1 : 0);
        WriteCommandEntry((ushort)ConstantTable.mr(22), (byte)ConstantTable.mr(3), data, node, true);
    }

    /// <summary>
    /// Adds the AmpDim enabled state to the FeatureData datatable
    /// </summary>
    /// <param name="enabled">The enabled state for the amplitude dimming settings</param>
    protected void AddEnabledRow(bool enabled) {
        // add enabled to the Data Table
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }


    /// <summary>
    /// Any bit of the ConstantTable.mr(24) mask in the first byte counts as enabled. An empty Data
    /// array throws here and adds no row.
    /// </summary>
    protected virtual void ParseEnabledMessage(CommunicationMessage message) {
        // add enabled to the Data Table
        bool enabled = ((message.Data[0] & ConstantTable.mr(24)) > 0);
        AddEnabledRow(enabled);
    }

    /// <summary>
    /// This is the command return actions used by the feature 
    /// </summary>
    /// <param name="message"></param> communication message return from device
    private void GetValues_Action(CommunicationMessage message) {
        // Two bytes are recombined big-endian, so 0x01 and 0x2C give (1 << 8) + 44 = 300. The
        // reply must hold every index used here.
        int startVoltage = (message.Data[0] << 8) + message.Data[1];
        int stopVoltage = (message.Data[ConstantTable.mr(3)] << 8) + message.Data[ConstantTable.mr(4)];
        // Integer division truncates toward zero, so a raw value that is not a multiple of the
        // ConstantTable.mr(6) factor loses its remainder.
        int startLevel = ((message.Data[ConstantTable.mr(2)] << 8) + message.Data[ConstantTable.mr(13)]) / ConstantTable.mr(6);
        int stopLevel = ((message.Data[ConstantTable.mr(12)] << 8) + message.Data[ConstantTable.mr(20)]) / ConstantTable.mr(6);

        // add values to Data Table
        FeatureData[FeatureSet.AmpDim.Values].Rows.Add(startVoltage, stopVoltage, startLevel, stopLevel);
    }

    #endregion //Overrides
}
