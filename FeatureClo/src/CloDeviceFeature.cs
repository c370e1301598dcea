/*
 * Reads and writes a per-node feature memory bank for the CLO script base: an enabled byte at one
 * offset and a fixed-size block of two-byte scene pairs at the next. Reads pass a handler callback
 * to ReadMemoryBank, and the handler decodes the reply and passes the result to StoreEnabledData
 * or StoreValuesData. Writes first validate and pack the data, then perform the write between
 * unlocking and relocking the bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureClo;
using NetworkLayout;

internal class CloDeviceFeature : CloScript
{
    const int NUMBER_OF_SCENES = 16;
    const ushort FEATURE_MB      = 0x6404;//( 25604 ) Feature Memory Bank
    const byte ENABLED_ADDR = 0x04; // Enabled
    const byte VALUES_ADDR = 0x05; // Lijst Value + Time

    public CloDeviceFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #region Overrides
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { FEATURE_MB });
    }

    protected override void ReadEnabledData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledData, node);
    }

    protected override void ReadValuesData(NetworkNode node)
    {
        // Requests the whole scene block in one read, using the same mx(17) byte length that
        // HandleValuesData checks the reply against.
        ReadMemoryBank(FEATURE_MB, VALUES_ADDR, (byte)ConfigurationValues.mx(17), HandleValuesData, node);
    }

    protected override void WriteEnabledData(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[1] { (byte)(enabled ? 1 : 0) };
        UnlockMemoryBank(FEATURE_MB, node); 
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void WriteValuesData(List<CloScene> scenes, NetworkNode node)
    {
        // The buffer always has the full block length, so a shorter scene list leaves its trailing
        // pairs as zeros. Each scene fills the next two bytes, Time first and then DimLevel.
        byte[] data = new byte[ConfigurationValues.mx(17)];
        int dataPointer = 0;
        foreach (CloScene scene in scenes)
        {
            // Validate
            if (scene.Time > ConfigurationValues.mx(18) || scene.Time < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageLookup.mu(10995), MessageLookup.mu(11000)));
            }
            if (scene.DimLevel > ConfigurationValues.mx(10) || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageLookup.mu(10496), MessageLookup.mu(10516)));
            }

            data[dataPointer] = Convert.ToByte(scene.Time);
            data[dataPointer + 1] = Convert.ToByte(scene.DimLevel);

            dataPointer += 2;
        }

        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, VALUES_ADDR, data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void HandleEnabledData(CommunicationMessage message)
    {
        byte bEnabled = message.Data[0];
        // Only a stored byte of exactly 1 means enabled; 0, 2 or any other value reads as
        // disabled.
        StoreEnabledData(bEnabled == 1);
    }

    protected override void HandleValuesData(CommunicationMessage message)
    {
        if (message.Data.Length != ConfigurationValues.mx(17))
        {
            throw new InvalidOperationException(Strings.CloScheduleIncomplete);
        }

        List<CloScene> schedule = new List<CloScene>();

        // Walks the reply two bytes at a time and turns each pair into one scene, keeping the
        // stored order.
        for (int i = 0; i < message.Data.Length; i += 2)
        {
            schedule.Add(new CloScene(message.Data[i], message.Data[i + 1]));
        }

        StoreValuesData(schedule);
    }
    #endregion
}
