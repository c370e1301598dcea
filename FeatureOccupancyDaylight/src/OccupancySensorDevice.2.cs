using CommLayerInterface;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;

/// <summary>
/// Occupancy and daylight settings command processor.
/// </summary>
internal partial class OccupancySensorDevice : CommunicationDevice
{
    /// <summary>
    /// Creates a new instance of the occupancy and daylight settings command processor.
    /// </summary>
    /// <param name="commManager">The communication manager to use.</param>
    internal OccupancySensorDevice(
        CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Checks the memory banks used in the application.
    /// </summary>
    /// <returns>A list of used memory banks.</returns>
    public override List<ushort>
        UsedMemoryBanks()
    {
        // These two banks must stay the same as the ones read, written and decoded below.
        return new List<ushort>() { (ushort)ConstantPool.nq(13), (ushort)ConstantPool.nq(14) };
    }

    /// <summary>
    /// Reads the occupancy and daylight settings of the occupancy daylight sensor.
    /// </summary>
    /// <param name="node">The network node to read the occupancy and daylight settings from.</param>
    protected override void
    __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // A new object clears both received flags, so values are passed on only after both banks
        // have replied again for this read.
        _occupancyDaylightData = new OccupancyDaylightData();

        ReadMemoryBank(
            (ushort)ConstantPool.nq(13),
            (byte)ConstantPool.nq(7),
            (byte)ConstantPool.nq(7),
            HandleSettingsMessage,
            node
        );

        ReadMemoryBank(
            (ushort)ConstantPool.nq(14),
            (byte)ConstantPool.nq(7),
            (byte)ConstantPool.nq(6),
            HandleSettingsMessage,
            node
        );
    }

    /// <summary>
    /// Writes the occupancy and daylight settings of the occupancy daylight sensor.
    /// </summary>
    /// <param name="holdTime">The hold time setting to write.</param>
    /// <param name="prolongTime">The prolong time setting to write.</param>
    /// <param name="graceFading">The grace fading setting to write.</param>
    /// <param name="backgroundLightLevel">The background light level setting to write.</param>
    /// <param name="ledIndicator">The LED indicator setting to write.</param>
    /// <param name="occupancy">The occupancy setting to write.</param>
    /// <param name="daylightBasedControl">The daylight based control setting to write.</param>
    /// <param name="node">The network node to write the occupancy and daylight settings to.</param>
    protected override void
    WriteSettingsToNode(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        byte[] writeData = new byte[ConstantPool.nq(7)];
        // Only the low 8 bits of each value are sent: a hold time of 300 goes out as 44 (300 -
        // 256), and -1 as 255. These byte positions must match the ones decoded in
        // HandleSettingsMessage.
        writeData[ConstantPool.nq(2)] = (byte)holdTime;
        writeData[ConstantPool.nq(0)] = (byte)prolongTime;
        writeData[ConstantPool.nq(1)] = (byte)graceFading;
        writeData[ConstantPool.nq(6)] = (byte)backgroundLightLevel;

        // Each bank is unlocked, written and locked again before the next bank is touched, so only
        // one bank is unlocked at a time.
        UnlockMemoryBank(
            (ushort)ConstantPool.nq(13),
            node
        );

        WriteMemoryBank(
            (ushort)ConstantPool.nq(13),
            (byte)ConstantPool.nq(7),
            writeData,
            node
        );

        LockMemoryBank(
            (ushort)ConstantPool.nq(13),
            node
        );

        // A fresh array starts all zero, so any byte not set below is written as 0.
        writeData = new byte[ConstantPool.nq(6)];
        // True is written as the same byte the reader tests for; the reader takes any other value
        // as false.
        writeData[ConstantPool.nq(2)] = (byte)(ledIndicator ? ConstantPool.nq(0) : ConstantPool.nq(2));
        writeData[ConstantPool.nq(0)] = (byte)(occupancy ? ConstantPool.nq(0) : ConstantPool.nq(2));
        writeData[ConstantPool.nq(1)] = (byte)(daylightBasedControl ? ConstantPool.nq(0) : ConstantPool.nq(2));

        UnlockMemoryBank(
            (ushort)ConstantPool.nq(14),
            node
        );

        WriteMemoryBank(
            (ushort)ConstantPool.nq(14),
            (byte)ConstantPool.nq(7),
            writeData,
            node
        );

        LockMemoryBank(
            (ushort)ConstantPool.nq(14),
            node
        );
    }

    /// <summary>
    /// Processes a received settings message.
    /// </summary>
    /// <param name="message">The communication message to process.</param>
    protected override void
    HandleSettingsMessage(CommunicationMessage message)
    {
        // DC tells which bank a reply came from. A message matching neither bank still reaches the
        // completion check below.
        if (message.DC == ConstantPool.nq(13))
        {
            // These byte positions mirror the layout written by WriteSettingsToNode, and each byte
            // arrives as 0 to 255.
            int holdTime = message.Data[ConstantPool.nq(2)];
            int prolongTime = message.Data[ConstantPool.nq(0)];
            int graceFading = message.Data[ConstantPool.nq(1)];
            int backgroundLightLevel = message.Data[ConstantPool.nq(6)];

            _occupancyDaylightData.SetTimingParameters(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }

        if (message.DC == ConstantPool.nq(14))
        {
            // A flag is true only on an exact match, so an unexpected byte value reads as false.
            bool ledIndicator = message.Data[ConstantPool.nq(2)] == ConstantPool.nq(0);
            bool occupancy = message.Data[ConstantPool.nq(0)] == ConstantPool.nq(0);
            bool daylightBasedControl = message.Data[ConstantPool.nq(1)] == ConstantPool.nq(0);

            _occupancyDaylightData.SetFlagParameters(ledIndicator, occupancy, daylightBasedControl);
        }

        // Both banks arrive as separate messages in either order, so values are passed on only
        // once both halves are held. After that, every later message reaching this method passes
        // the stored values on again until the next read resets them.
        if (
            _occupancyDaylightData.TimingReceived == true &&
            _occupancyDaylightData.FlagsReceived == true
            )
        {
            de(
                _occupancyDaylightData.HoldTime,
                _occupancyDaylightData.ProlongTime,
                _occupancyDaylightData.GraceFading,
                _occupancyDaylightData.BackgroundLightLevel,
                _occupancyDaylightData.LedIndicator,
                _occupancyDaylightData.Occupancy,
                _occupancyDaylightData.DaylightBasedControl
            );
        }
    }

    /// <summary>
    /// Capsule class for the occupancy and daylight data of the occupancy and daylight sensor.
    /// </summary>
    internal class OccupancyDaylightData
    {
        /// <summary>
        /// Current hold time of the device.
        /// </summary>
        public int HoldTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Current prolong time of the device.
        /// </summary>
        public int ProlongTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Current grace fading of the device.
        /// </summary>
        public int GraceFading
        {
            get;
            private set;
        }

        /// <summary>
        /// Current background light level of the device.
        /// </summary>
        public int BackgroundLightLevel
        {
            get;
            private set;
        }

        /// <summary>
        /// Current LED indicator state of the device.
        /// </summary>
        public bool LedIndicator
        {
            get;
            private set;
        }

        /// <summary>
        /// Current occupancy of the device.
        /// </summary>
        public bool Occupancy
        {
            get;
            private set;
        }

        /// <summary>
        /// Current daylight based control of the device.
        /// </summary>
        public bool DaylightBasedControl
        {
            get;
            private set;
        }

        /// <summary>
        /// Whether the system timings have been received.
        /// </summary>
        public bool TimingReceived
        {
            get;
            private set;
        }

        /// <summary>
        /// Whether the general settings have been received.
        /// </summary>
        public bool FlagsReceived
        {
            get;
            private set;
        }

        /// <summary>
        /// Updates the system timings.
        /// </summary>
        /// <param name="holdTime">The current hold time in the device.</param>
        /// <param name="prolongTime">The current prolong time in the device.</param>
        /// <param name="graceFading">The current grace fading in the device.</param>
        /// <param name="backgroundLightLevel">The current background light level in the device.</param>
        public void
        SetTimingParameters(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            TimingReceived = ConstantPool.nq(0) != 0;
        }

        /// <summary>
        /// Updates the general settings.
        /// </summary>
        /// <param name="ledIndicator">The current LED indicator state in the device.</param>
        /// <param name="occupancy">The current occupancy in the device.</param>
        /// <param name="daylightBasedControl">The current daylight based control in the device.</param>
        public void
        SetFlagParameters(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            FlagsReceived = ConstantPool.nq(0) != 0;
        }
    }
}
