using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal partial class NtcSettingsController : EnabledFeature
{
    /// <summary>
    /// Queues a read of the current NTC settings from the node
    /// </summary>
    internal void RefreshNtcSettings(NetworkLayout.NetworkNode node)
    {
        // Initialize Data table
        FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        // The table is emptied before the read is queued, so no old value is shown while the read
        // is pending.
        QueueAction(() => ReadNtcSetting(node), Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting, (CommLayerInterface.ReadWriteStatus)ConstantProvider.tb(3), node);
    }

    /// <summary>
    /// Sets the NTC settings of the node.
    /// </summary>
    /// <param name="setting">The NTC setting that is being set.</param>
    internal void ApplyNtcSetting(FeatureFenraraIndoor.NtcSetting setting, NetworkLayout.NetworkNode node)
    {
        // The enum's default value is rejected before the table is cleared or anything is queued,
        // so a failed call leaves the current row in place.
        if (setting == default(FeatureFenraraIndoor.NtcSetting))
        {
            throw new ArgumentOutOfRangeException(nameof(setting), FeatureFenraraIndoor.Strings.SetNtcSetting_UnknownSetting);
        }

        // Clear the list
        FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(() => WriteNtcSetting(setting, node), Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting, (CommLayerInterface.ReadWriteStatus)ConstantProvider.tb(1), node);
    }

    /// <summary>
    /// Reads the NTC settings memory bank of the node
    /// </summary>
    private void ReadNtcSetting(NetworkLayout.NetworkNode node)
    {
        // The read result arrives through the callback, which adds the row to the table.
        ReadMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(37), (byte)ConstantProvider.tb(0), (message) => EvaluateCommunicationMessage(message), node);
    }

    /// <summary>
    /// Writes the NTC setting into the memory bank of the node
    /// </summary>
    private void WriteNtcSetting(FeatureFenraraIndoor.NtcSetting setting, NetworkLayout.NetworkNode node)
    {
        var data = new BitArray(ConstantProvider.tb(32));
        var index = ConstantProvider.tb(2);

        // index advances in step with lookUpIndex, so each bit position matches its position in
        // _settingLookUp; every matching entry sets its bit.
        for (var lookUpIndex = ConstantProvider.tb(2); lookUpIndex < _settingLookUp.Length; lookUpIndex += ConstantProvider.tb(0))
        {
            var value = _settingLookUp[lookUpIndex];
            if (setting == value)
            {
                data[index] = ConstantProvider.tb(0) != 0;
            }
            index += ConstantProvider.tb(0);
        }

        var bytes = new byte[ConstantProvider.tb(0)];

        // put the bytes into the array
        data.CopyTo(bytes, ConstantProvider.tb(2));

        UnlockMemoryBank((ushort)ConstantProvider.tb(31), node);
        WriteMemoryBank((ushort)ConstantProvider.tb(31), (byte)ConstantProvider.tb(37), bytes, node);
        // Unlocking comes before the write and locking after it, so the bank is left locked again
        // once the write completes.
        LockMemoryBank((ushort)ConstantProvider.tb(31), node);
    }

    /// <summary>
    /// Evaluates the current NTC status
    /// </summary>
    private void EvaluateCommunicationMessage(CommLayerInterface.CommunicationMessage message)
    {
        // the list that will eventually contain the NTC setting(s)
        List<FeatureFenraraIndoor.NtcSetting> returnValue = new List<FeatureFenraraIndoor.NtcSetting>();

        BitArray convertData;

        // convert an array of bytes to working format
        convertData = new BitArray(message.Data);

        // go through looking for bits that are set
        for (int index = ConstantProvider.tb(2); index < ConstantProvider.tb(32); index += ConstantProvider.tb(0))
        {
            // The bit position is used directly as the _settingLookUp index. Data shorter than the
            // loop range makes the BitArray indexer throw ArgumentOutOfRangeException.
            if (convertData[index])
            {
                // The item is set, look it up
                returnValue.Add(_settingLookUp[index]);
            }
        }

        // Get the items in the list out.   Only one should really be in there
        FeatureFenraraIndoor.NtcSetting measurement;
        if (returnValue.Count > ConstantProvider.tb(0))
        {
            measurement = (FeatureFenraraIndoor.NtcSetting)ConstantProvider.tb(0);
        }
        else if (returnValue.Any())
        {
            measurement = returnValue.First();
        }
        else
        {
            measurement = (FeatureFenraraIndoor.NtcSetting)ConstantProvider.tb(0);
        }

        // Add the current NTC setting to the FeatureFenraraIndoor.SelectedNtcSetting data table
        FeatureData[Utility.FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(measurement);
    }
}
