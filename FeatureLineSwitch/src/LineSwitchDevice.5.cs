/*
 * Reads and writes three line-switch settings on a network node's energy-saver memory bank: an
 * enabled flag, a delay time and a level value. The constructor gives each setting a one-column
 * DataTable in FeatureData, keyed by the setting's name. The public methods queue a lambda
 * together with that key, a priority and the node. Read lambdas pass a handler to ReadMemoryBank,
 * and the handler decodes the reply and adds a row to the matching table. Write lambdas encode the
 * value and put each WriteMemoryBank between UnlockMemoryBank and LockMemoryBank on the same bank.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class LineSwitchDevice : LegacyLineSwitchFeature
{
    #region Constructor

    internal LineSwitchDevice(ICommunicationManager commManager) : base(commManager)
    {
        // Each table and its single column both take the setting's name, which is also the
        // FeatureData key used by the methods below.
        DataTable featureDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        featureDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, featureDataTable);
        featureDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        featureDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, featureDataTable);
        featureDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        featureDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, featureDataTable);
    }


    #endregion

    #region Public Methods

    internal void RequestEnabledRead(NetworkNode node)
    {
        // Clearing before queueing means the table only holds a row once the new reply has been
        // handled.
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        // Reads are queued at High priority and writes at Medium.
        QueueAction(() => ReadLineSwitchEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.High, node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        QueueAction(() => WriteLevelTwoEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Medium, node);
    }

    internal void RequestDelayRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        QueueAction(() => ReadLevelTwoDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.High, node);
    }

    internal void RequestValueRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        QueueAction(() => ReadLevelTwoValue(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.High, node);
    }

    internal void RequestDelayWrite(int levelTwoDelayTime, NetworkNode node)
    {
        QueueAction(() => WriteLevelTwoDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Medium, node);
    }

    internal void RequestValueWrite(int levelTwo, NetworkNode node)
    {
        QueueAction(() => WriteLevelTwoValue(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Medium, node);
    }
    #endregion

    #region Private Methods         
    
    private void ReadLineSwitchEnabled(NetworkNode node)
    {
        ReadMemoryBank(MemoryAddress.EnergySaverBank, MemoryOffsets.LineSwitchEnabled, 
            MemoryCounts.EnergySaverEnable, HandleLineSwitchEnabledResponse, node);
    }        


    /// <summary>
    /// Both the delay and the level reads use this handler, so it picks the table from the reply's
    /// address; a reply for any other address adds nothing.
    /// </summary>
    private void HandleLevelTwoResponse(CommunicationMessage message)
    {
        if (message.Addr == MemoryOffsets.LineSwitchDelayTime)
        {
            // Two 7-bit bytes rebuild the value. For example, Data 2 and 5 give (2 << 7) + 5 =
            // 261.
            int levelTwoDelayTime = (message.Data[0] << 7) + message.Data[1];
            FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(levelTwoDelayTime);
        }
        else if (message.Addr == MemoryOffsets.LineSwitchLevel)
        {
            int levelTwoValue = (message.Data[0] << 7) + message.Data[1];
            FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(levelTwoValue);
        }
    }

    private void HandleLineSwitchEnabledResponse(CommunicationMessage message)
    {
        // Only a byte equal to LowLevelEnable.Enable counts as enabled; any other byte is stored
        // as false.
        bool lowLevelEnabled = message.Data[0] == (int)LowLevelEnable.Enable;
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(lowLevelEnabled);
    }

    private void WriteLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        byte[] controlByteDataArray = new byte[] { (byte) (enabled ? LowLevelEnable.Enable : LowLevelEnable.Disable) };
        
        // The unlock, write and lock calls are made in this order on the same bank for every write
        // in this class.
        UnlockMemoryBank(MemoryAddress.EnergySaverBank, node);
        WriteMemoryBank(MemoryAddress.EnergySaverBank, MemoryOffsets.LineSwitchEnabled, 
            controlByteDataArray, node);
        
        LockMemoryBank(MemoryAddress.EnergySaverBank, node);
    }

    private void WriteLevelTwoDelayTime(int secondDelayTime, NetworkNode node)
    {
        byte[] controlByteDataArray = new byte[3];
        // This splits the value into 7-bit bytes, the reverse of HandleLevelTwoResponse. For
        // example, 261 gives 2 and 5. Only 0 to 16383 fit; the masks drop any higher bits.
        controlByteDataArray[0] = (byte)((secondDelayTime >> 7) & 0x7F);
        // The third byte of the array is left at zero.
        controlByteDataArray[1] = (byte)(secondDelayTime & 0x7F);
        
        UnlockMemoryBank(MemoryAddress.EnergySaverBank, node);
        WriteMemoryBank(MemoryAddress.EnergySaverBank, MemoryOffsets.LineSwitchDelayTime, 
            controlByteDataArray, node);
        LockMemoryBank(MemoryAddress.EnergySaverBank, node);
    }

    private void WriteLevelTwoValue(int levelTwoValue, NetworkNode node)
    {
        byte[] controlByteDataArray = new byte[3];
        // This uses the same 7-bit split as the delay time, so the read handler decodes it the
        // same way.
        controlByteDataArray[0] = (byte)((levelTwoValue >> 7) & 0x7F);
        controlByteDataArray[1] = (byte)(levelTwoValue & 0x7F);
        UnlockMemoryBank(MemoryAddress.EnergySaverBank, node);
        WriteMemoryBank(MemoryAddress.EnergySaverBank, MemoryOffsets.LineSwitchLevel, 
            controlByteDataArray, node);
        LockMemoryBank(MemoryAddress.EnergySaverBank, node);
    }

    private void ReadLevelTwoDelayTime(NetworkNode node)
    {
        // The reply comes back through HandleLevelTwoResponse, which checks for the delay-time
        // offset.
        ReadMemoryBank(MemoryAddress.EnergySaverBank, MemoryOffsets.LineSwitchDelayTime, 
            MemoryCounts.LineSwitchDelayTime, HandleLevelTwoResponse, node);
    }

    private void ReadLevelTwoValue(NetworkNode node)
    {
        ReadMemoryBank(MemoryAddress.EnergySaverBank, MemoryOffsets.LineSwitchLevel, 
            MemoryCounts.LineSwitchLevel, HandleLevelTwoResponse, node);
    }

    #endregion
}
