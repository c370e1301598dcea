/*
 * Reads and writes an occupancy/daylight sensor's settings, which are held in two memory banks
 * addressed through RegisterMap.nq. A read starts both bank reads with HandleMessage as the
 * callback. Each reply fills one half of a shared OccupancyDaylightData, and de is called only
 * once both halves have arrived. WriteConfiguration packs the same values into two byte buffers,
 * using the same offsets and flag encoding that HandleMessage decodes, and unlocks, writes and
 * locks each bank in turn.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

internal class OccupancySensorDriver : MemoryBankDevice
{
    private OccupancyDaylightData _occupancyDaylightData;

    internal OccupancySensorDriver(CommLayer.ICommunicationManager commManager) : base(commManager)
    { }

    /// <summary>
    /// Lists the two banks this driver touches, which are the same two that the read and write
    /// paths address.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)RegisterMap.nq(13), (ushort)RegisterMap.nq(14) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        // A fresh holder for each read clears both received flags, so de waits for both replies of
        // this read rather than reusing a half left from an earlier read.
        _occupancyDaylightData = new OccupancyDaylightData();
        base.ReadMemoryBank((ushort)RegisterMap.nq(13), (byte)RegisterMap.nq(7), (byte)RegisterMap.nq(7), HandleMessage, node);
        base.ReadMemoryBank((ushort)RegisterMap.nq(14), (byte)RegisterMap.nq(7), (byte)RegisterMap.nq(6), HandleMessage, node);
    }

    protected override void WriteConfiguration(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkLayout.NetworkNode node)
    {
        // Each integer is cast to byte, so only its low 8 bits are stored; for example, a holdTime
        // of 300 is written as 44.
        byte[] memory = new byte[RegisterMap.nq(7)];
        memory[RegisterMap.nq(2)] = (byte)holdTime;
        memory[RegisterMap.nq(0)] = (byte)prolongTime;
        memory[RegisterMap.nq(1)] = (byte)graceFading;
        memory[RegisterMap.nq(6)] = (byte)backgroundLightLevel;
        // The bank is unlocked before the write and locked again after it, in that order for each
        // bank.
        base.UnlockMemoryBank((ushort)RegisterMap.nq(13), node);
        base.WriteMemoryBank((ushort)RegisterMap.nq(13), (byte)RegisterMap.nq(7), memory, node);
        base.LockMemoryBank((ushort)RegisterMap.nq(13), node);
        memory = new byte[RegisterMap.nq(6)];
        // Flags are encoded as RegisterMap.nq(0) for true and RegisterMap.nq(2) for false, which
        // matches the comparison HandleMessage uses to decode them.
        memory[RegisterMap.nq(2)] = (byte)(ledIndicator ? RegisterMap.nq(0) : RegisterMap.nq(2));
        memory[RegisterMap.nq(0)] = (byte)(occupancy ? RegisterMap.nq(0) : RegisterMap.nq(2));
        memory[RegisterMap.nq(1)] = (byte)(daylightBasedControl ? RegisterMap.nq(0) : RegisterMap.nq(2));
        base.UnlockMemoryBank((ushort)RegisterMap.nq(14), node);
        base.WriteMemoryBank((ushort)RegisterMap.nq(14), (byte)RegisterMap.nq(7), memory, node);
        base.LockMemoryBank((ushort)RegisterMap.nq(14), node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // message.DC selects which bank a reply belongs to. A reply from any other bank stores
        // nothing but still reaches the completion check below.
        if (message.DC == RegisterMap.nq(13))
        {
            int holdTime = message.Data[RegisterMap.nq(2)];
            int prolongTime = message.Data[RegisterMap.nq(0)];
            int graceFading = message.Data[RegisterMap.nq(1)];
            int backgroundLightLevel = message.Data[RegisterMap.nq(6)];
            _occupancyDaylightData.SetTimingValues(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }
        else if (message.DC == RegisterMap.nq(14))
        {
            // A flag reads true only when its byte equals RegisterMap.nq(0); any other byte,
            // including RegisterMap.nq(2), reads false.
            bool ledIndicator = message.Data[RegisterMap.nq(2)] == RegisterMap.nq(0);
            bool occupancy = message.Data[RegisterMap.nq(0)] == RegisterMap.nq(0);
            bool daylightBasedControl = message.Data[RegisterMap.nq(1)] == RegisterMap.nq(0);
            _occupancyDaylightData.SetFlagValues(ledIndicator, occupancy, daylightBasedControl);
        }

        // The received flags are never cleared after de runs. Once both groups have arrived, every
        // later reply for either bank calls de again with the merged values.
        if (_occupancyDaylightData.IntegerGroupReceived && _occupancyDaylightData.BooleanGroupReceived)
            de(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy,
                _occupancyDaylightData.DaylightBasedControl);
    }

    /// <summary>
    /// Collects the two halves of a read; each setter stores its group of values and marks that
    /// group as received.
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
        public bool IntegerGroupReceived { get; private set; } = false;
        public bool BooleanGroupReceived { get; private set; } = false;

        public void SetTimingValues(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            // The received flag is set from whether RegisterMap.nq(0) is nonzero, in the same way
            // as in SetFlagValues.
            IntegerGroupReceived = RegisterMap.nq(0) != 0;
        }

        public void SetFlagValues(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            BooleanGroupReceived = RegisterMap.nq(0) != 0;
        }
    }
}
