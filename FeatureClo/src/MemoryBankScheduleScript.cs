/*
 * Keeps the schedule in a single memory bank: the enabled flag is one byte at offset 0x03, and the
 * scenes are 32 bytes starting at 0x04, each scene stored as a time byte followed by a dim-level
 * byte. Writes range-check and encode the scenes, then unlock the bank, write it and lock it
 * again. Reads request the same bytes and decode them in the Handle methods before storing them
 * through the base class.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureClo;
using FeatureGenerics;
using NetworkLayout;

internal class MemoryBankScheduleScript : FeatureClo.CloScript
{
    /// <summary>
    /// Each scene takes two bytes, so reads and writes of the values cover 32 bytes.
    /// </summary>
    private const int NUMBER_OF_SCENES = 16;
    private const ushort FEATURE_MB = 0xCB6E;

    private const byte ENABLED_ADDR = 0x03;
    private const byte VALUES_ADDR = 0x04;


    public MemoryBankScheduleScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            FEATURE_MB
        };
    }

    protected override void ReadEnabledData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledData, node);
    }

    protected override void ReadValuesData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, VALUES_ADDR, NUMBER_OF_SCENES * 2, HandleValuesData, node);
    }

    protected override void WriteEnabledData(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[1];

        data[0] = (enabled) ? (byte) 0x01 : (byte) 0x00;

        // Every write goes in the same order: unlock the bank, write to it, then lock it again.
        UnlockMemoryBank(FEATURE_MB, node);

        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);

        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void WriteValuesData(List<CloScene> scenes, NetworkNode node)
    {
        byte[] data = new byte[NUMBER_OF_SCENES * 2];

        int index = 0;

        foreach(CloScene scene in scenes)
        {
            // Time must fit in one byte, and DimLevel is limited to 0-100. For example, scene (10,
            // 50) at index 0 produces data[0]=10 and data[1]=50.
            if (scene.Time < 0 || scene.Time > 255)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.CloTime, "0-255"));

            if (scene.DimLevel > 100 || scene.DimLevel < 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.CloDimmingLevel, "0-100"));

            data[index + 0] = Convert.ToByte(scene.Time);
            data[index + 1] = Convert.ToByte(scene.DimLevel);

            index += 2;
        }

        UnlockMemoryBank(FEATURE_MB, node);

        WriteMemoryBank(FEATURE_MB, VALUES_ADDR, data, node);

        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void HandleEnabledData(CommunicationMessage message)
    {
        // Only the exact byte 0x01 counts as enabled. Any other value is stored as false.
        byte isEnabled = message.Data[0];

        StoreEnabledData(isEnabled == 0x01);
    }

    protected override void HandleValuesData(CommunicationMessage message)
    {
        // A reply that is not exactly 32 bytes is rejected instead of decoded. This also keeps
        // index + 1 inside the array in the loop below.
        if (message.Data.Length != NUMBER_OF_SCENES * 2)
            throw new InvalidOperationException(Strings.CloScheduleIncomplete);

        List<CloScene> scenes = new List<CloScene>();

        int index = 0;

        while (index < message.Data.Length)
        {
            scenes.Add(new CloScene(message.Data[index], message.Data[index + 1]));
            index+= 2;
        }

        StoreValuesData(scenes);
    }
}
