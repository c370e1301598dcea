/*
 * Reads and writes a driver's temperature protection settings in memory bank 10, overriding every
 * bank access of TemperatureProtectionModule with other offsets and layouts, and also reads
 * maximum temperature values from bank 12. Reads are asynchronous: each passes a callback that
 * unpacks reply bytes into rows of FeatureData. Both writes run a small state machine that issues
 * unlock, write and lock for bank 10 in that order, then returns.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature implementation us rev 9 spec
/// </summary>
class ExtendedTemperatureProtection : TemperatureProtectionModule
{
    public ExtendedTemperatureProtection(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Lists bank 10, the bank both writes here unlock, write and lock.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { 10 };

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // One byte at offset 11 of bank 10 holds the flag, which OnEnabledFlagRead turns into the
        // Enabled row.
        ReadMemoryBank(10, 11, 1, OnEnabledFlagRead, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        // True becomes 1 and false 0, matching OnEnabledFlagRead, which treats only 1 as enabled.
        byte status = (byte)(enabled ? 1 : 0);
        // Starting at Unlocking drives the loop through Unlocking, Writing, Locking and CallBack,
        // so the bank is unlocked before the write and locked again after it; the order of the
        // cases in the switch doesn't matter, only the next state each one sets.
        ConfigurationState state = ConfigurationState.Unlocking;

        while (true)
        {
            switch (state)
            {
                case ConfigurationState.Locking:
                    LockMemoryBank(10, node);
                    state = ConfigurationState.CallBack;
                    break;

                case ConfigurationState.Writing:
                    WriteMemoryBank(10, 11, new byte[1] { status }, node);
                    state = ConfigurationState.Locking;
                    break;

                case ConfigurationState.Unlocking:
                    UnlockMemoryBank(10, node);
                    state = ConfigurationState.Writing;
                    break;

                case ConfigurationState.CallBack: return;
            }
        }
    }

    protected override void ReadTemperatureValues(NetworkNode node)
    {
        // Nine bytes from offset 5, because the handler reads Data[8], so the reply must hold at
        // least nine bytes.
        ReadMemoryBank(10, 5, 9, OnTemperatureValuesRead, node);
    }

    /// <summary>
    /// Eight bytes from offset 13 of bank 12 go to OnTMaxValuesRead.
    /// </summary>
    protected override void ReadNothing(NetworkNode node)
    {
        //read T_MAX
        ReadMemoryBank(12, 13, 8, OnTMaxValuesRead, node);
    }

    protected override void WriteTemperatureSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Nine bytes cover bank offsets 5 to 13: DimLevel at 5, StartDim at 6, StopDim at 8 and
        // ShutDown at 13, with zeros elsewhere; these are the indexes OnTemperatureValuesRead
        // reads back. A key missing from values throws KeyNotFoundException before any bank is
        // touched.
        byte[] data = new byte[] 
        { 
            values[FeatureSet.DriverTemperatureProtection.DimLevel],
            values[FeatureSet.DriverTemperatureProtection.StartDim],
            00,
            values[FeatureSet.DriverTemperatureProtection.StopDim],
            00,
            00,
            00,
            00,
            values[FeatureSet.DriverTemperatureProtection.ShutDown]
        };

        // Same unlock, write, lock sequence as WriteEnabledFlag, with the whole nine-byte block
        // sent in one write.
        ConfigurationState state = ConfigurationState.Unlocking;

        while (true)
        {
            switch (state)
            {
                case ConfigurationState.Locking:
                    LockMemoryBank(10, node);
                    state = ConfigurationState.CallBack;
                    break;

                case ConfigurationState.Writing:
                    WriteMemoryBank(10, 5, data, node);
                    state = ConfigurationState.Locking;
                    break;

                case ConfigurationState.Unlocking:
                    UnlockMemoryBank(10, node);
                    state = ConfigurationState.Writing;
                    break;

                case ConfigurationState.CallBack: return;
            }
        }
    }
    
    private void OnEnabledFlagRead(CommunicationMessage message)
    {
        // Any byte other than 1 yields false.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[0] == 1);
    }

    private void OnTemperatureValuesRead(CommunicationMessage message)
    {
        // Indexes 0, 1, 3 and 8 match the positions WriteTemperatureSettings fills; bytes 2 and 4
        // to 7 are ignored.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[3]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[8]);
    }

    private void OnTMaxValuesRead(CommunicationMessage message)
    {
        // Uses bytes 0, 1 and 3 of the eight-byte reply, that is, offsets 13, 14 and 16 of bank
        // 12.
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(message.Data[3]);
    }
}
