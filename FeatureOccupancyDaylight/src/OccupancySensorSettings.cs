/*
 * Reads and writes a node's occupancy and daylight settings, which are held in two memory banks:
 * one for timing values and one for option flags. A read starts in __n5af0acca57065538ce20fc86,
 * which replaces the _occupancyDaylightData holder and requests both banks. Replies reach
 * OnMessageReceived, which uses the message's DC to decide whether to decode timing or options
 * into the holder. Once both halves are present, OnMessageReceived passes all seven values to de.
 * WriteSettings packs the same fields into byte buffers at the byte positions OnMessageReceived
 * reads back, and writes each bank between an unlock and a lock.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using DeviceLayerInterface;

internal partial class OccupancySensorSettings : MemoryDeviceBase
{
    internal OccupancySensorSettings(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// These are the same two bank identifiers that the read and write paths below use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueTable.nq(13), (ushort)ValueTable.nq(14) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // A new holder starts with both received flags unset, so values from an earlier read
        // cannot take part in the combined report for this read.
        _occupancyDaylightData = new OccupancyDaylightData();
        ReadMemoryBank((ushort)ValueTable.nq(13), (byte)ValueTable.nq(7), (byte)ValueTable.nq(7), new Action<CommunicationMessage>(de), node);
        ReadMemoryBank((ushort)ValueTable.nq(14), (byte)ValueTable.nq(7), (byte)ValueTable.nq(6), new Action<CommunicationMessage>(de), node);
    }

    /// <summary>
    /// Each integer is cast to a byte, so values outside 0–255 wrap: for example, 300 is stored as
    /// 44.
    /// </summary>
    protected override void WriteSettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        byte[] setting = new byte[ValueTable.nq(7)];
        setting[ValueTable.nq(2)] = (byte)holdTime;
        setting[ValueTable.nq(0)] = (byte)prolongTime;
        setting[ValueTable.nq(1)] = (byte)graceFading;
        setting[ValueTable.nq(6)] = (byte)backgroundLightLevel;
        // The bank is unlocked before the write and locked again afterwards, and the second bank
        // follows the same sequence.
        UnlockMemoryBank((ushort)ValueTable.nq(13), node);
        WriteMemoryBank((ushort)ValueTable.nq(13), (byte)ValueTable.nq(7), setting, node);
        LockMemoryBank((ushort)ValueTable.nq(13), node);

        setting = new byte[ValueTable.nq(6)];
        // A true flag is stored as exactly the byte that OnMessageReceived compares against, and
        // false is stored as a different byte, so a written flag reads back the same.
        setting[ValueTable.nq(2)] = (byte)(ledIndicator ? ValueTable.nq(0) : ValueTable.nq(2));
        setting[ValueTable.nq(0)] = (byte)(occupancy ? ValueTable.nq(0) : ValueTable.nq(2));
        setting[ValueTable.nq(1)] = (byte)(daylightBasedControl ? ValueTable.nq(0) : ValueTable.nq(2));
        UnlockMemoryBank((ushort)ValueTable.nq(14), node);
        WriteMemoryBank((ushort)ValueTable.nq(14), (byte)ValueTable.nq(7), setting, node);
        LockMemoryBank((ushort)ValueTable.nq(14), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // The byte positions here match the positions WriteSettings fills for this bank.
        if (message.DC == ValueTable.nq(13))
        {
            int holdTime = message.Data[ValueTable.nq(2)];
            int prolong = message.Data[ValueTable.nq(0)];
            int grace = message.Data[ValueTable.nq(1)];
            int backgroundLightLevel = message.Data[ValueTable.nq(6)];
            _occupancyDaylightData.SetTiming(holdTime, prolong, grace, backgroundLightLevel);
        }
        if (message.DC == ValueTable.nq(14))
        {
            bool ledIndicator = message.Data[ValueTable.nq(2)] == ValueTable.nq(0);
            bool occupancy = message.Data[ValueTable.nq(0)] == ValueTable.nq(0);
            bool daylightBasedControl = message.Data[ValueTable.nq(1)] == ValueTable.nq(0);
            _occupancyDaylightData.SetOptions(ledIndicator, occupancy, daylightBasedControl);
        }
        // The received flags are only reset when a new holder is created. After both halves have
        // arrived, every later message, whatever its DC, calls de again with the current values.
        if (_occupancyDaylightData.TimingReceived && _occupancyDaylightData.OptionsReceived)
            de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel,
                _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
    }


    /// <summary>
    /// Holds one read's decoded values along with a flag for each bank, showing whether that bank's
    /// reply has been stored.
    /// </summary>
    internal class OccupancyDaylightData
    {
        public int HoldTime { get; private set; }
        public int ProlongTime { get; private set; }
        public int GraceFading { get; private set; }
        public int BackgroundLightLevel { get; private set; }
        public bool LedIndicator { get; private set; }
        public bool Occupancy { get; private set; }
        public bool DaylightBasedControl { get; private set; }
        public bool TimingReceived { get; private set; }
        public bool OptionsReceived { get; private set; }

        public void SetTiming(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            this.HoldTime = holdTime;
            this.ProlongTime = prolongTime;
            this.GraceFading = graceFading;
            this.BackgroundLightLevel = backgroundLightLevel;
            this.TimingReceived = ValueTable.nq(0) != 0;
        }

        public void SetOptions(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            this.LedIndicator = ledIndicator;
            this.Occupancy = occupancy;
            this.DaylightBasedControl = daylightBasedControl;
            this.OptionsReceived = ValueTable.nq(0) != 0;
        }
    }
}
