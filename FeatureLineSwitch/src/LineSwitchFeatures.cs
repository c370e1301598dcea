using System;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayer.DeviceClasses;
using Utility;

using NetworkLayout;

/// <summary>
/// Class for the line switch feature.
/// </summary>
internal class LineSwitchFeatures : LineSwitchControl
{
    #region Constructors

    /// <summary>
    /// One single-column table per setting, keyed by the same name, so the handlers can look each
    /// table up by that name and add one value per read.
    /// </summary>
    internal LineSwitchFeatures(ICommunicationManager commManager)
        : base(commManager)
    {
        // Create the data tables.
        DataTable levelTwoEnabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        // The column type must match what the callbacks add: bool for enabled, int for the two
        // numbers.
        levelTwoEnabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        this.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabled);

        DataTable levelTwoDelayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        levelTwoDelayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        this.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTime);

        DataTable levelTwoValue = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        levelTwoValue.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        this.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoValue);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Called to request a read of the line switch option.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    internal void RequestEnabledRefresh(NetworkNode node)
    {
        // Clearing before queueing makes the table empty while the request is outstanding, so
        // callers can tell a stale value from a pending one; the callback adds a fresh row.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        this.QueueAction(new Action(() => this.GetLevelTwoEnabledUncalled(node)), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.ReadOnly, node);
    }

    /// <summary>
    /// Called to request a read of the number of seconds to delay switching to level two.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    internal void RequestDelayTimeRefresh(NetworkNode node)
    {
        // Cleared first so a fresh read replaces the old row instead of adding a second one.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        this.QueueAction(new Action(() => this.GetLevelTwoDelayTimeUncalled(node)), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.ReadOnly, node);
    }

    /// <summary>
    /// Called to request a read of the level two value.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    internal void RequestLevelTwoValueRefresh(NetworkNode node)
    {
        // Cleared first so the single row reflects only the newest response.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        this.QueueAction(new Action(() => this.GetLevelTwoValueUncalled(node)), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.ReadOnly, node);
    }

    /// <summary>
    /// Called to set the line switching enabled or disabled.
    /// </summary>
    /// <param name="enabled">True to enable level two output based on current sensing line switching, false to disable.</param>
    /// <param name="node">The node to set the line switching.</param>
    internal void SetLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        // The table is cleared but not refilled after the write; a refresh request is needed to
        // show the new state.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        // Queued as ManualWrite so the unlock, write and lock run together as one queued action
        // for this node.
        this.QueueAction(new Action(() => this.SetLevelTwoEnabledUncalled(enabled, node)), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.ManualWrite, node);
    }

    /// <summary>
    /// Called to set the number of seconds to delay switching to level two.
    /// </summary>
    /// <param name="levelTwoDelayTime">The number of seconds to delay switching to level two.</param>
    /// <param name="node">The node to set the delay time for.</param>
    internal void SetDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        // As with the other setters, this empties the table without reading back the written
        // value.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        this.QueueAction(new Action(() => this.SetLevelTwoDelayTimeUncalled(levelTwoDelayTime, node)), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.ManualWrite, node);
    }

    /// <summary>
    /// Called to set the level two value.
    /// </summary>
    /// <param name="levelTwo">The level two value to set.</param>
    /// <param name="node">The node to set the value for.</param>
    internal void SetLevelTwoValue(int levelTwo, NetworkNode node)
    {
        // Emptied here; the table stays empty until a later refresh reads the value back.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        this.QueueAction(new Action(() => this.SetLevelTwoValueUncalled(levelTwo, node)), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.ManualWrite, node);
    }

    #endregion

    #region Level Methods

    /// <summary>
    /// Read the level two enabled status.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    private void GetLevelTwoEnabledUncalled(NetworkNode node)
    {
        // The read only queues a request; the row is added later by the callback, so the table
        // stays empty until the response arrives.
        this.ReadMemoryBank(DeviceMemory.Bank, DeviceMemory.LevelTwoEnabledAddr, DeviceMemory.LevelTwoEnabledCountInBytes, this.GetLevelTwoEnabledUncalledCallback, node);
    }

    /// <summary>
    /// Called when a response message is received that is a result of the getting of the
    /// level two enabled status.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void GetLevelTwoEnabledUncalledCallback(CommunicationMessage message)
    {
        // Any byte other than the enabled marker reads as false, so an unexpected device value
        // shows as disabled rather than failing.
        bool levelTwoEnabled = message.Data[0] == DeviceMemory.FeatureEnabledByte;

        // Insert the level two enabled into the table.
        this.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(levelTwoEnabled);
    }

    /// <summary>
    /// Uncalled to read the number of seconds to delay switching to level two.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    private void GetLevelTwoDelayTimeUncalled(NetworkNode node)
    {
        // Delay and value both need two bytes, and the callback assumes Data holds at least that
        // many.
        this.ReadMemoryBank(DeviceMemory.Bank, DeviceMemory.LevelTwoDelayTimeAddr, DeviceMemory.LevelTwoDelayTimeCountInBytes, this.GetLevelTwoNumberUncalledCallback, node);
    }

    /// <summary>
    /// Uncalled to read the level two value.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    private void GetLevelTwoValueUncalled(NetworkNode node)
    {
        this.ReadMemoryBank(DeviceMemory.Bank, DeviceMemory.LevelTwoValueAddr, DeviceMemory.LevelTwoValueCountInBytes, this.GetLevelTwoNumberUncalledCallback, node);
    }

    /// <summary>
    /// Called when a response message is received that is a result of the getting of either the
    /// number of seconds to delay switching to level two or the level two value.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void GetLevelTwoNumberUncalledCallback(CommunicationMessage message)
    {
        // The delay and value reads share this callback, so the response address is the only thing
        // that picks the destination table; a response at any other address adds no row.
        if (message.Addr == DeviceMemory.LevelTwoDelayTimeAddr)
        {
            // Convert the bytes to an actual number value.
            int value = (message.Data[0] << 7) + message.Data[1];

            // Insert the value into the data table.
            this.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(value);
        }
        else if (message.Addr == DeviceMemory.LevelTwoValueAddr)
        {
            // Get the level two value.
            int value = (message.Data[0] << 7) + message.Data[1];

            // Insert the value into the data table.
            this.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(value);
        }
    }

    /// <summary>
    /// Uncalled to set the level two enabled value.
    /// </summary>
    /// <param name="enabled">True to enable, false to disable.</param>
    /// <param name="node">The node to write the value to.</param>
    private void SetLevelTwoEnabledUncalled(bool enabled, NetworkNode node)
    {
        // Convert to a byte array.
        byte[] data = new byte[1] { enabled ? DeviceMemory.FeatureEnabledByte : DeviceMemory.FeatureDisabledByte };

        // Unlock the memory bank.
        this.UnlockMemoryBank(DeviceMemory.Bank, node);

        // Write the bits back to the device.
        this.WriteMemoryBank(DeviceMemory.Bank, DeviceMemory.LevelTwoEnabledAddr, data, node);

        // Lock the memory bank.
        this.LockMemoryBank(DeviceMemory.Bank, node);
    }

    /// <summary>
    /// Uncalled to set the number of seconds to delay switching to level two.
    /// </summary>
    /// <param name="levelTwoDelayTime">The number of seconds to set.</param>
    /// <param name="node">The node to set.</param>
    private void SetLevelTwoDelayTimeUncalled(int levelTwoDelayTime, NetworkNode node)
    {
        // Convert the number of seconds to two bytes.
        byte[] data = new byte[2];
        // Values are stored as two 7-bit bytes, high part first, so only 0 to 16383 round-trip;
        // higher bits are dropped by the mask. For example, 300 seconds becomes 0x02 and 0x2C, and
        // the read side rebuilds (2 << 7) + 44 = 300.
        data[0] = (byte)((levelTwoDelayTime >> 7) & 0x7F);
        data[1] = (byte)(levelTwoDelayTime & 0x7F);

        // Unlock the memory bank.
        this.UnlockMemoryBank(DeviceMemory.Bank, node);

        // Write the data to the device.
        this.WriteMemoryBank(DeviceMemory.Bank, DeviceMemory.LevelTwoDelayTimeAddr, data, node);

        // Lock the memory bank.
        this.LockMemoryBank(DeviceMemory.Bank, node);
    }

    /// <summary>
    /// Uncalled to set the level two value.
    /// </summary>
    /// <param name="levelTwoValue">The level two value to set.</param>
    /// <param name="node">The node to set the value for.</param>
    private void SetLevelTwoValueUncalled(int levelTwoValue, NetworkNode node)
    {
        // Convert the number to bytes.
        byte[] data = new byte[2];
        // Same two 7-bit byte encoding as the delay time: 0 to 16383 round-trips, and a negative
        // or larger value is silently truncated by the 0x7F masks rather than rejected.
        data[0] = (byte)((levelTwoValue >> 7) & 0x7F);
        data[1] = (byte)(levelTwoValue & 0x7F);

        // Unlock the memory bank.
        this.UnlockMemoryBank(DeviceMemory.Bank, node);

        // Write the data to the device.
        this.WriteMemoryBank(DeviceMemory.Bank, DeviceMemory.LevelTwoValueAddr, data, node);

        // Lock the memory bank.
        this.LockMemoryBank(DeviceMemory.Bank, node);
    }

    #endregion
}
