/*
 * Reads and writes a node's NTC setting through queued actions. Both public entry points clear the
 * SelectedNtcSetting table first, then queue work for the node. A read fetches one byte from a
 * memory bank and hands the response to NtcRead_UpdateView, which adds a row. A write encodes the
 * setting as bits and writes it between an unlock and a lock of the same bank.
 */
using System;
using System.Collections;
using CommLayerInterface;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;

internal partial class FenraraIndoorFeature : EnabledFeature
{
    internal void RefreshNtcSettings(NetworkNode node)
    {
        // incase we have anything
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(
            () => ReadNodeNTCSetting(node)
            ,
            FeatureSet.FenraraIndoor.SelectedNtcSetting
            ,
            (ReadWriteStatus)ConstantLookup.Get(3)
            ,
            node
        );
    }

    internal void RequestNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // Zero is rejected before the table is cleared or anything is queued.
        if (setting == 0)
        {
            throw new ArgumentOutOfRangeException("SelectedNtcSetting", Strings.xn);
        }

        // incase we have anything
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();

        QueueAction(
            () => WriteNodeNTCSetting(setting, node)
            ,
            FeatureSet.FenraraIndoor.SelectedNtcSetting
            ,
            (ReadWriteStatus)ConstantLookup.Get(1)
            ,
            node
        );
    }

    void ReadNodeNTCSetting(NetworkNode node)
    {
        // Start read
        ReadMemoryBank(
                (ushort)ConstantLookup.Get(29),
                (byte)ConstantLookup.Get(35),
                (byte)1,
                recv => NtcRead_UpdateView(recv),
                node
           );
    }

    void WriteNodeNTCSetting(NtcSetting setting, NetworkNode node)
    {
        BitArray settingSwitcher = new BitArray(ConstantLookup.Get(30));
        int startIndex = 0, stopIndex;
        NtcSetting[] lookuparray;

        // look up what are the indexes for the selected setting.
        lookuparray = _settingLookUp;
        // Each bit position is the setting's index in _settingLookUp, the same order the read path
        // decodes with. Every matching entry sets its bit, and no match leaves all bits zero.
        for (stopIndex = 0; stopIndex < lookuparray.Length; stopIndex++)
        {
            if (setting == lookuparray[stopIndex])
            {
                // startIndex always equals stopIndex here.
                settingSwitcher[startIndex] = true;
            }
            startIndex++;
        }

        // prepare buffer for writing data.
        byte[] buffer = new byte[1];

        // Bit 0 lands in the lowest bit of the byte, so a match at index 2 gives 0x04. This only
        // fits if the bit array has at most 8 bits.
        settingSwitcher.CopyTo(buffer, 0);

        // unlock
        UnlockMemoryBank(
            (ushort)ConstantLookup.Get(29),
            node);

        //write 
        WriteMemoryBank(
            (ushort)ConstantLookup.Get(29),
            (byte)ConstantLookup.Get(35),
            buffer,
            node);

        // lock
        LockMemoryBank(
            (ushort)ConstantLookup.Get(29),
            node);
    }
}
