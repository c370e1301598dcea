/*
 * Reads the sensor's occupancy and daylight settings from two device memory banks, decodes each
 * reply into an OccupancySettings instance, and hands all seven values to base.de once both banks
 * have been decoded. Writing goes the other way: the same values are packed into one byte array
 * per bank, and each array is written between an unlock and a lock of that bank. The
 * _occupancyDaylightData field is shared between the read start and the reply handler, so
 * __n5af0acca57065538ce20fc86 must run before any reply reaches OnMessageReceived.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;

internal class OccupancySensorNode : NodeMemoryBase
{
    /// <summary>
    /// Holds the decoded values until both halves have arrived; it is replaced at the start of each
    /// read cycle.
    /// </summary>
    private OccupancySettings _occupancyDaylightData;

    internal OccupancySensorNode(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the same two bank numbers, nq(13) and nq(14), that the read and write paths address.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantTable.nq(13),
            (ushort)ConstantTable.nq(14)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        // A fresh instance starts with both Has flags false, so no result from an earlier cycle
        // can complete this one.
        this._occupancyDaylightData = new OccupancySettings();
        // Both bank reads go out back to back and may answer in either order; each reply goes to
        // OnMessageReceived.
        base.ReadMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(7), (byte)ConstantTable.nq(7), new Action<CommunicationMessage>(OnMessageReceived), node);
        base.ReadMemoryBank((ushort)ConstantTable.nq(14), (byte)ConstantTable.nq(7), (byte)ConstantTable.nq(6), new Action<CommunicationMessage>(OnMessageReceived), node);
    }

    protected override void WriteOccupancySettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkLayout.NetworkNode node)
    {
        // Slots not assigned below stay zero. Each int is cast to byte and keeps only its low
        // eight bits, so a holdTime of 300 is stored as 44.
        byte[] array = new byte[ConstantTable.nq(7)];
        array[ConstantTable.nq(2)] = (byte)holdTime;
        array[ConstantTable.nq(0)] = (byte)prolongTime;
        array[ConstantTable.nq(1)] = (byte)graceFading;
        array[ConstantTable.nq(6)] = (byte)backgroundLightLevel;
        // The bank is unlocked before the write and locked again afterwards, in that order.
        base.UnlockMemoryBank((ushort)ConstantTable.nq(13), node);
        base.WriteMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(7), array, node);
        base.LockMemoryBank((ushort)ConstantTable.nq(13), node);

        array = new byte[ConstantTable.nq(6)];
        // True is stored as nq(0) and false as nq(2), matching the decoding in OnMessageReceived.
        array[ConstantTable.nq(2)] = (byte)(ledIndicator ? ConstantTable.nq(0) : ConstantTable.nq(2));
        array[ConstantTable.nq(0)] = (byte)(occupancy ? ConstantTable.nq(0) : ConstantTable.nq(2));
        array[ConstantTable.nq(1)] = (byte)(daylightBasedControl ? ConstantTable.nq(0) : ConstantTable.nq(2));
        base.UnlockMemoryBank((ushort)ConstantTable.nq(14), node);
        base.WriteMemoryBank((ushort)ConstantTable.nq(14), (byte)ConstantTable.nq(7), array, node);
        base.LockMemoryBank((ushort)ConstantTable.nq(14), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // A message is routed by its bank number; the two checks are independent ifs.
        ushort dC = message.DC;
        if (dC == ConstantTable.nq(13))
        {
            // The byte positions mirror those written in WriteOccupancySettings, so a change here
            // must be matched there.
            int holdTime = message.Data[ConstantTable.nq(2)];
            int prolongTime = message.Data[ConstantTable.nq(0)];
            int graceFading = message.Data[ConstantTable.nq(1)];
            int backgroundLightLevel = message.Data[ConstantTable.nq(6)];
            _occupancyDaylightData.Apply(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }
        if (message.DC == ConstantTable.nq(14))
        {
            // Only a byte exactly equal to nq(0) decodes as true; every other value, including
            // nq(2), reads as false.
            bool ledIndicator = message.Data[ConstantTable.nq(2)] == ConstantTable.nq(0);
            bool occupancy = message.Data[ConstantTable.nq(0)] == ConstantTable.nq(0);
            bool daylightBasedControl = message.Data[ConstantTable.nq(1)] == ConstantTable.nq(0);
            _occupancyDaylightData.Apply(ledIndicator, occupancy, daylightBasedControl);
        }
        // The check runs after every reply. Once both flags are set, each later reply for either
        // bank calls base.de again with the updated values.
        if (_occupancyDaylightData.HasBaseData && _occupancyDaylightData.HasLightData)
        {
            base.de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
        }
    }

    /// <summary>
    /// Each Apply overload overwrites one half of the settings and then sets that half's Has flag.
    /// </summary>
    internal class OccupancySettings
    {
        public int HoldTime { get; private set; }

        public int ProlongTime { get; private set; }

        public int GraceFading { get; private set; }

        public int BackgroundLightLevel { get; private set; }

        public bool LedIndicator { get; private set; }

        public bool Occupancy { get; private set; }

        public bool DaylightBasedControl { get; private set; }

        public bool HasBaseData { get; private set; }

        public bool HasLightData { get; private set; }

        public void Apply(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            HasBaseData = ConstantTable.nq(0) != 0;
        }

        public void Apply(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            HasLightData = ConstantTable.nq(0) != 0;
        }
    }
}
