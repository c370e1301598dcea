/*
 * Reads and writes a node's selected NTC setting, stored as one bit per entry of _settingLookUp in
 * a single byte of a memory bank. The public methods clear the SelectedNtcSetting rows and queue
 * the real work on the base class. A read requests one byte, and FeatureFenraraIndoor_CB1 turns it
 * back into a setting row. A write builds the byte from the setting, then unlocks, writes and
 * relocks the bank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureFenraraIndoor;
using NetworkLayout;
using Utility;

internal partial class FenraraIndoorSettings : EnabledFeature
{
    /// <summary>
    /// The read itself happens later, when the queued action runs; its callback adds the new row.
    /// </summary>
    internal void ResetAndReadSettings(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        base.QueueAction( () => { ReadNtcSetting( node ); }, FeatureSet.FenraraIndoor.SelectedNtcSetting, (ReadWriteStatus)ProtocolConstants.tb(3), node );
    }

    private void ReadNtcSetting(NetworkNode node)
    {
        ReadMemoryBank ( (ushort)ProtocolConstants.tb(29), (byte)ProtocolConstants.tb(35), 0x01, (CommunicationMessage message) => { FeatureFenraraIndoor_CB1(message); }, node );
    }

    internal void ResetAndWriteSetting(NtcSetting setting, NetworkNode node)
    {
        // Zero is rejected before any rows are cleared or any action is queued.
        if ( setting == 0 )
            throw new ArgumentOutOfRangeException ( $"setting", Strings.xn );

        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Clear();
        base.QueueAction( () => { WriteNtcSetting( setting, node ); }, FeatureSet.FenraraIndoor.SelectedNtcSetting, (ReadWriteStatus)ProtocolConstants.tb(1), node );
    }

    private void WriteNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // Bit i is set when _settingLookUp[i] equals the setting, so the bit's position encodes
        // the choice.
        var bitArray = new BitArray(ProtocolConstants.tb(30));
        int bit = 0;
        foreach (var val in _settingLookUp)
        {
            if (setting == val)
                bitArray[bit] = true;
            bit++;
        }

        var data = new byte[1];

        // Runs steps 0 to 3 in fixed order and returns at step 4, so the bank is unlocked before
        // the write and locked after it.
        for (int walk = 0; ;walk++)
        {
            switch (walk)
            {
                case 0:
                    // CopyTo needs data to hold every bit, so the bit count must fit in this one
                    // byte.
                    bitArray.CopyTo(data, 0);
                    break;
                case 1:
                    UnlockMemoryBank ( (ushort)ProtocolConstants.tb(29), node );
                    break;
                case 2:
                    WriteMemoryBank ( (ushort)ProtocolConstants.tb(29), (byte)ProtocolConstants.tb(35), data, node );
                    break;
                case 3:
                    LockMemoryBank ( (ushort)ProtocolConstants.tb(29), node );
                    break;
                case 4:
                    return;
                default:
                    break;
            }
        }
    }

    private void FeatureFenraraIndoor_CB1(CommunicationMessage message)
    {
        var bitArray = new BitArray(message.Data);
        var listForSetting = new List<NtcSetting>();
        for ( int bit = 0; bit < ProtocolConstants.tb(30); bit++ )
        {
            if ( bitArray.Get(bit) == true )
            {
                listForSetting.Add (_settingLookUp[bit]);
            }
        }

        // Exactly one set bit selects its lookup entry; no set bits or several fall back to
        // (NtcSetting)1. For example, a byte with only bit 2 set gives _settingLookUp[2], while
        // bits 0 and 2 together give (NtcSetting)1.
        NtcSetting setting = listForSetting.Count <= 1 && listForSetting.Any()? listForSetting.First()
                                    : (NtcSetting)1;
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(setting);
    }
}
