/*
 * Reads and writes a driver's temperature protection settings in memory bank 6, and serves as the
 * base whose bank accesses ExtendedTemperatureProtection overrides. Read methods request bytes
 * from the bank and hand the reply to a callback that adds rows to FeatureData. Write methods run
 * a state machine that fills a buffer when needed, then unlocks bank 6, writes and locks it again
 * before returning. ReadNothing does nothing here.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature implementation us rev 6/7 spec dispite it is better prepared for FSv4.0 features
/// </summary>
class TemperatureProtectionModule : MemoryBankFeatureBase
{

    /// <summary>
    /// Internal, so instances are created only within this assembly; the manager is passed on to
    /// MemoryBankFeatureBase.
    /// </summary>
    internal TemperatureProtectionModule(ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { 6 };

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // One byte at offset 7 of bank 6 holds the enabled flag.
        ReadMemoryBank(6, 7, 1, OnEnabledFlagRead, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte status = (byte)(enabled ? 1 : 0);
        // States run Unlocking, Writing, Locking, CallBack; each case sets the next, so the bank
        // is locked again after the write.
        ConfigurationState state = ConfigurationState.Unlocking;

        while (true)
        {
            switch (state)
            {
                case ConfigurationState.Locking:
                    LockMemoryBank(6, node);
                    state = ConfigurationState.CallBack;
                    break;

                case ConfigurationState.Writing:
                    WriteMemoryBank(6, 7, new byte[1] { status }, node);
                    state = ConfigurationState.Locking;
                    break;

                case ConfigurationState.Unlocking:
                    UnlockMemoryBank(6, node);
                    state = ConfigurationState.Writing;
                    break;

                case ConfigurationState.CallBack: return;
            }
        }
    }

    protected override void ReadTemperatureValues(NetworkNode node)
    {
        // Reads ten bytes from offset 4, since OnTemperatureValuesRead indexes up to Data[9],
        // so it needs ten bytes of reply.
        ReadMemoryBank(6, 4, 10, OnTemperatureValuesRead, node);
    }

    protected override void ReadNothing(NetworkNode node)
    {
    }

    protected override void WriteTemperatureSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Ten bytes map to bank offsets 4 to 13; indexes never assigned below (2, 6 and 7) stay
        // zero from array initialization.
        byte[] e = new byte[10];

        // Starting at CalculatingBlockData fills the buffer before the unlock, write and lock
        // sequence begins.
        ConfigurationState state = ConfigurationState.CalculatingBlockData;

        while (true)
        {
            switch (state)
            {
                case ConfigurationState.CalculatingBlockData:
                    // Layout: DimLevel at index 0 (offset 4), StartDim at 3 (offset 7), StopDim at
                    // 5 (offset 9), ShutDown at 9 (offset 13); the explicit zeros at 1, 4 and 8
                    // equal the array default.
                    e[0] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
                    e[1] = 0;
                    e[3] = values[FeatureSet.DriverTemperatureProtection.StartDim];
                    e[8] = 0;
                    e[5] = values[FeatureSet.DriverTemperatureProtection.StopDim];
                    e[4] = 0;
                    e[9] = values[FeatureSet.DriverTemperatureProtection.ShutDown];
                    state = ConfigurationState.Unlocking;
                    break;

                case ConfigurationState.Locking:
                    LockMemoryBank(6, node);
                    state = ConfigurationState.CallBack;
                    break;

                case ConfigurationState.Writing:
                    // The full ten-byte block is written from offset 4, so every byte from 4 to 13
                    // is overwritten, the unassigned ones with zero.
                    WriteMemoryBank(6, 4, e, node);
                    state = ConfigurationState.Locking;
                    break;

                case ConfigurationState.Unlocking:
                    UnlockMemoryBank(6, node);
                    state = ConfigurationState.Writing;
                    break;

                case ConfigurationState.CallBack: return;
            }
        }       
    }
    
    private void OnEnabledFlagRead(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[0] == 1);
    }

    private void OnTemperatureValuesRead(CommunicationMessage message)
    {
        // Indexes 0, 3, 5 and 9 match where WriteTemperatureSettings puts each value.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[3]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[5]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[9]);
    }
}
