/*
 * Reads and writes a sensor's occupancy and daylight settings as two memory banks on a network
 * node: one bank holds four integer settings and the other holds three on/off flags. A read first
 * replaces the cached OccupancyDaylightData, then requests both banks with OnMessageReceived as
 * the callback. Each reply fills one half of the cache, and once both halves are present the
 * combined values are passed to de. WriteConfiguration encodes the settings into the same byte
 * positions that the reply handler decodes, so the two must change together.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

// ReSharper disable once CheckNamespace
internal partial class OccupancySensorDevice : MemoryBankDevice
{
    internal OccupancySensorDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the same two bank ids that the read and write methods use, so keep them in step if a
    /// bank id changes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort) ProtocolConstants.nq(13),
            (ushort) ProtocolConstants.nq(14)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // A fresh object clears both presence flags, so values from an earlier read are never
        // mixed with replies to this one.
        _occupancyDaylightData = new OccupancyDaylightData();

        // Both reads share one callback, and replies may arrive in either order, so
        // OnMessageReceived tells them apart by message.DC.
        base.ReadMemoryBank((ushort) ProtocolConstants.nq(13), (byte) ProtocolConstants.nq(7), (byte) ProtocolConstants.nq(7), OnMessageReceived, node);
        base.ReadMemoryBank((ushort) ProtocolConstants.nq(14), (byte) ProtocolConstants.nq(7), (byte) ProtocolConstants.nq(6), OnMessageReceived, node);
    }

    protected override void WriteConfiguration(int holdTime, int prolongTime, int graceFading,
        int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        byte[] data = new byte[ProtocolConstants.nq(7)];

        // In an unchecked context a cast to byte keeps only the low eight bits, so a setting above
        // 255 wraps instead of failing. These slot positions must match the ones OnMessageReceived
        // reads.
        data[ProtocolConstants.nq(2)] = (byte) holdTime;
        data[ProtocolConstants.nq(0)] = (byte) prolongTime;
        data[ProtocolConstants.nq(1)] = (byte) graceFading;
        data[ProtocolConstants.nq(6)] = (byte) backgroundLightLevel;

        // Each bank is unlocked, written and then locked again, in that order.
        base.UnlockMemoryBank((ushort) ProtocolConstants.nq(13), node);
        base.WriteMemoryBank((ushort) ProtocolConstants.nq(13), (byte) ProtocolConstants.nq(7), data, node);
        base.LockMemoryBank((ushort) ProtocolConstants.nq(13), node);

        data = new byte[ProtocolConstants.nq(6)];
        // True is stored as nq(0) and false as nq(2). The reply handler treats only nq(0) as true,
        // so any other stored byte reads back as false.
        data[ProtocolConstants.nq(2)] = (byte) (ledIndicator ? ProtocolConstants.nq(0) : ProtocolConstants.nq(2));
        data[ProtocolConstants.nq(0)] = (byte) (occupancy ? ProtocolConstants.nq(0) : ProtocolConstants.nq(2));
        data[ProtocolConstants.nq(1)] = (byte) (daylightBasedControl ? ProtocolConstants.nq(0) : ProtocolConstants.nq(2));

        base.UnlockMemoryBank((ushort) ProtocolConstants.nq(14), node);
        base.WriteMemoryBank((ushort) ProtocolConstants.nq(14), (byte) ProtocolConstants.nq(7), data, node);
        base.LockMemoryBank((ushort) ProtocolConstants.nq(14), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        if (message.DC == ProtocolConstants.nq(13))
            _occupancyDaylightData.SetIntegerValues(message.Data[ProtocolConstants.nq(2)], message.Data[ProtocolConstants.nq(0)],
                message.Data[ProtocolConstants.nq(1)], message.Data[ProtocolConstants.nq(6)]);

        if (message.DC == ProtocolConstants.nq(14))
            _occupancyDaylightData.SetBooleanValues(message.Data[ProtocolConstants.nq(2)] == ProtocolConstants.nq(0),
                message.Data[ProtocolConstants.nq(0)] == ProtocolConstants.nq(0), message.Data[ProtocolConstants.nq(1)] == ProtocolConstants.nq(0));

        // Forwarding waits until both banks have been decoded, so one reply on its own never
        // triggers de.
        if (_occupancyDaylightData.HasIntegerValues && _occupancyDaylightData.HasBooleanValues)
            de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading,
                _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy,
                _occupancyDaylightData.DaylightBasedControl);
    }

    internal class OccupancyDaylightData
    {
        public int HoldTime { get; private set; }
        public int ProlongTime { get; private set; }
        public int GraceFading { get; private set; }
        public int BackgroundLightLevel { get; private set; }

        public bool LedIndicator { get; private set; }
        public bool Occupancy { get; private set; }
        public bool DaylightBasedControl { get; private set; }
        public bool HasIntegerValues { get; private set; }
        public bool HasBooleanValues { get; private set; }

        public void SetIntegerValues(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;

            // The flag is computed by comparing nq(0) with zero. OnMessageReceived forwards values
            // only when this flag and HasBooleanValues are both true.
            HasIntegerValues = ProtocolConstants.nq(0) != 0;
        }

        public void SetBooleanValues(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            HasBooleanValues = ProtocolConstants.nq(0) != 0;
        }
    }
}
