/*
 * Reads and writes an occupancy sensor's settings, which are held in two memory banks: nq(13)
 * holds four integer levels and nq(14) holds three on/off flags. __n5af0acca57065538ce20fc86
 * starts a fresh OccupancyDaylightData and requests both banks, with each reply going to
 * OnMessageReceived. That method stores the bank's fields and calls de with all seven values once
 * both halves are marked set. WriteConfigBanks uses the same byte positions and encodings that
 * OnMessageReceived decodes.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using FeatureGenerics;

class OccupancySensor : MemoryBankDevice
{
    private OccupancyDaylightData _occupancyDaylightData;

    internal OccupancySensor(ICommunicationManager commManager) : base(commManager)
    {
        
    }

    /// <summary>
    /// Lists the two bank IDs this device uses; they must match the IDs used in the reads, the
    /// writes and the DC checks below.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>()
        {
            (UInt16)ConstantLookup.nq(13),
            (UInt16)ConstantLookup.nq(14)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        // A new object clears both set markers, so values from an earlier round cannot trigger de
        // before both banks are read again.
        _occupancyDaylightData = new OccupancyDaylightData ();
        ReadMemoryBank((UInt16)ConstantLookup.nq(13), (byte)ConstantLookup.nq(7),
        (byte)ConstantLookup.nq(7),
        OnMessageReceived,
        node);
        ReadMemoryBank((UInt16)ConstantLookup.nq(14), (byte)ConstantLookup.nq(7),
        (byte)ConstantLookup.nq(6),
        OnMessageReceived,
        node);
    }

    protected override void WriteConfigBanks(int holdTime,
        int prolongTime,
        int graceFading,
        int backgroundLightLevel,
        bool ledIndicator,
        bool occupancy,
        bool daylightBasedControl,
        NetworkLayout.NetworkNode node)
    {
        // Each int is narrowed by a byte cast, so values outside 0–255 wrap: a holdTime of 300 is
        // stored as 44.
        byte[] data = new byte[ConstantLookup.nq(7)];

        data[ConstantLookup.nq(2)] = (byte)holdTime;
        data[ConstantLookup.nq(0)] = (byte)prolongTime;
        data[ConstantLookup.nq(1)] = (byte)graceFading;
        data[ConstantLookup.nq(6)] = (byte)backgroundLightLevel;
        // Each bank is unlocked, written and then locked again, in that order.
        UnlockMemoryBank((UInt16)ConstantLookup.nq(13), node);
        WriteMemoryBank((UInt16)ConstantLookup.nq(13), (byte)ConstantLookup.nq(7), data, node);
        LockMemoryBank((UInt16)ConstantLookup.nq(13), node);

        data = new byte[ConstantLookup.nq(6)];
        // A true flag is stored as nq(0) and a false one as nq(2); OnMessageReceived treats only
        // nq(0) as true, so any other byte read back becomes false.
        data[ConstantLookup.nq(2)] = (byte)((ledIndicator == true) ? ConstantLookup.nq(0) : ConstantLookup.nq(2));
        data[ConstantLookup.nq(0)] = (byte)((occupancy == true) ? ConstantLookup.nq(0) : ConstantLookup.nq(2));
        data[ConstantLookup.nq(1)] = (byte)((daylightBasedControl == true) ? ConstantLookup.nq(0) : ConstantLookup.nq(2));
        UnlockMemoryBank((UInt16)ConstantLookup.nq(14), node);
        WriteMemoryBank((UInt16)ConstantLookup.nq(14), (byte)ConstantLookup.nq(7), data, node);
        LockMemoryBank((UInt16)ConstantLookup.nq(14), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Replies are routed by message.DC; a message matching neither bank still reaches the
        // completeness check below.
        if (message.DC == (UInt16)ConstantLookup.nq(13))
        {
            // These byte positions mirror the ones written in WriteConfigBanks.
            int holdTime = (int)message.Data[ConstantLookup.nq(2)];
            int prolongTime = (int)message.Data[ConstantLookup.nq(0)];
            int graceFading = (int)message.Data[ConstantLookup.nq(1)];
            int backgroundLightLevel = (int)message.Data[ConstantLookup.nq(6)];
            _occupancyDaylightData.SetLevels(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }

        if (message.DC == (UInt16)ConstantLookup.nq(14))
        {
            bool ledIndicator = message.Data[ConstantLookup.nq(2)] == ConstantLookup.nq(0);
            bool occupancy = message.Data[ConstantLookup.nq(0)] == ConstantLookup.nq(0);
            bool daylightBasedControl = message.Data[ConstantLookup.nq(1)] == ConstantLookup.nq(0);

            _occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
        }

        bool stopProcessing;
        // de is called only when both IsIntegerPartSet and IsBoolPartSet are true, so the second
        // bank reply triggers it, and every later reply while both stay set calls it again.
        if (_occupancyDaylightData.IsIntegerPartSet == false)
        {
            stopProcessing = false;
        }
        else if (_occupancyDaylightData.IsBoolPartSet == false)
        {
            stopProcessing = false;
        }
        else
        {
            stopProcessing = true;
        }


        if (stopProcessing == true)
        {
            de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
        }
    }


    /// <summary>
    /// Holds the two halves read from the banks; the properties change only through SetLevels and
    /// SetFlags, and each of these sets its own marker.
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
        public bool IsIntegerPartSet { get; private set; }
        public bool IsBoolPartSet { get; private set; }
        public void SetLevels(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            // The marker takes the result of comparing nq(0) with zero; SetFlags uses the same
            // expression, so both markers behave alike.
            IsIntegerPartSet = ConstantLookup.nq(0) != 0;
        }
        public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            IsBoolPartSet = ConstantLookup.nq(0) != 0;
        }
    }
    
}
