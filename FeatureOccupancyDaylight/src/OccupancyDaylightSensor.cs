using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using System.Collections.Generic;
using System.Linq;
using Utility;
using NetworkLayout;

/// <summary>
/// Reads and writes the sensor's settings through two memory banks: one holding timings and one
/// holding option flags.
/// </summary>
internal class OccupancyDaylightSensor : MemoryBankDevice
{
    internal OccupancyDaylightSensor(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Returns the list of memory banks that are associated with the supported feature.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Keep this list in step with the banks read in GetOccupancyAndDaylightData and written in
        // WriteConfigurationBanks.
        return new List<ushort>() { (ushort)ParameterMap.nq(13), (ushort)ParameterMap.nq(14) };
    }

    #region Get Occupancy / Daylight Data

    /// <summary>
    /// Requests the settings of the Occupancy and Daylight sensor
    /// </summary>
    /// <remarks>
    /// The stored settings are reset and both memory banks are read again.
    /// </remarks>
    /// <param name="node">The device from whom to retrieve the configuration</param>
    protected override void GetOccupancyAndDaylightData(NetworkNode node)
    {
        // A fresh state clears TimingsSet and FlagsSet, so nothing is reported until both banks
        // have been read again for this request.
        _occupancyDaylightData = new OccupancyDaylightState();
        // Both reads share one callback, and OnMessageReceived does not depend on which bank
        // answers first.
        ReadMemoryBank((ushort)ParameterMap.nq(13), (byte)ParameterMap.nq(7), (byte)ParameterMap.nq(7), OnMemoryBankRead, node);
        ReadMemoryBank((ushort)ParameterMap.nq(14), (byte)ParameterMap.nq(7), (byte)ParameterMap.nq(6), OnMemoryBankRead, node);
        return;
    }

    #endregion

    #region Set Occupancy / Daylight Data

    /// <summary>
    /// Sets the configuration in the Occupancy and Daylight sensor
    /// </summary>
    /// <param name="holdTime">Hold time</param>
    /// <param name="prolongTime">Prolong light on time</param>
    /// <param name="graceFading">Transition grace fading</param>
    /// <param name="backgroundLightLevel">Background light level</param>
    /// <param name="ledIndicator">True if to enable the sensor's LED indicator</param>
    /// <param name="occupancy">True if should enable the occupancy detection</param>
    /// <param name="daylightBasedControl">True if to enable daylight based control</param>
    /// <param name="node">The device to configure</param>
    protected override void WriteConfigurationBanks(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        byte[] dataToWrite;
        dataToWrite = new byte[ParameterMap.nq(7)];

        // These offsets must match the ones read back in OnMessageReceived. The byte cast keeps
        // only the low eight bits, so 300 is stored as 44.
        dataToWrite[ParameterMap.nq(2)] = (byte)holdTime;
        dataToWrite[ParameterMap.nq(0)] = (byte)prolongTime;
        dataToWrite[ParameterMap.nq(1)] = (byte)graceFading;
        dataToWrite[ParameterMap.nq(6)] = (byte)backgroundLightLevel;

        // Each bank is unlocked before its write and locked again after it.
        UnlockMemoryBank((ushort)ParameterMap.nq(13), node);
        WriteMemoryBank((ushort)ParameterMap.nq(13), (byte)ParameterMap.nq(7), dataToWrite, node);
        LockMemoryBank((ushort)ParameterMap.nq(13), node);

        dataToWrite = new byte[ParameterMap.nq(6)];
        // A flag is stored as one of two byte values. On read, only the first value counts as
        // true, and any other byte reads as false.
        dataToWrite[ParameterMap.nq(2)] = (byte)(ledIndicator ? ParameterMap.nq(0) : ParameterMap.nq(2));
        dataToWrite[ParameterMap.nq(0)] = (byte)(occupancy ? ParameterMap.nq(0) : ParameterMap.nq(2));
        dataToWrite[ParameterMap.nq(1)] = (byte)(daylightBasedControl ? ParameterMap.nq(0) : ParameterMap.nq(2));

        UnlockMemoryBank((ushort)ParameterMap.nq(14), node);
        WriteMemoryBank((ushort)ParameterMap.nq(14), (byte)ParameterMap.nq(7), dataToWrite, node);
        LockMemoryBank((ushort)ParameterMap.nq(14), node);

        return;
    }

    #endregion


    /// <summary>
    /// Process the memory bank reads from the device, the actual handling occurs
    /// when data from both banks has been read.
    /// </summary>
    /// <param name="message"></param>
    protected override void OnMessageReceived(CommunicationMessage message)
    {
        ushort node = message.DC;

        // Messages are matched against the two bank values by DC. Anything else only reaches the
        // completeness check below.
        if (node == ParameterMap.nq(13))
        {
            int holdTime = message.Data[ParameterMap.nq(2)];
            int prolongTime = message.Data[ParameterMap.nq(0)];
            int graceFading = message.Data[ParameterMap.nq(1)];
            int backgroundLightLevel = message.Data[ParameterMap.nq(6)];

            _occupancyDaylightData.SetTimings(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }
        if (message.DC == ParameterMap.nq(14))
        {
            bool ledIndicator = message.Data[ParameterMap.nq(2)] == ParameterMap.nq(0);
            bool occupancy = message.Data[ParameterMap.nq(0)] == ParameterMap.nq(0);
            bool daylightBasedControl = message.Data[ParameterMap.nq(1)] == ParameterMap.nq(0);

            _occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
        }
        // This reports only once both parts have arrived since the last request. After that, any
        // further message reports again with the current values.
        if (_occupancyDaylightData.TimingsSet && _occupancyDaylightData.FlagsSet)
        {
            OnOccupancyDaylightDataRead(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.OccupancyDetected, _occupancyDaylightData.DaylightBasedControl);
        }
    }

    /// <summary>
    /// Internal class for storing Occupancy / Daylight data.
    /// </summary>
    internal class OccupancyDaylightState
    {
        public int HoldTime { get; private set; }
        public int ProlongTime { get; private set; }
        public int GraceFading { get; private set; }
        public int BackgroundLightLevel { get; private set; }
        public bool LedIndicator { get; private set; }
        public bool OccupancyDetected { get; private set; }
        public bool DaylightBasedControl { get; private set; }
        public bool TimingsSet { get; private set; }
        public bool FlagsSet { get; private set; }

        /// <summary>
        /// Stores the timing settings of the sensor
        /// </summary>
        /// <param name="holdTime">How long the lights will stay on after the last motion</param>
        /// <param name="prolongTime">Prolong light on time</param>
        /// <param name="graceFading">Transition grace fading</param>
        /// <param name="backgroundLightLevel">Background light level</param>
        public void SetTimings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            this.HoldTime = holdTime;
            this.ProlongTime = prolongTime;
            this.GraceFading = graceFading;
            this.BackgroundLightLevel = backgroundLightLevel;
            // Checked together with FlagsSet before the settings are reported.
            this.TimingsSet = ParameterMap.nq(0) != 0;
        }

        /// <summary>
        /// Stores the option flags of the sensor
        /// </summary>
        /// <param name="ledIndicator">Is indication light on</param>
        /// <param name="occupancy">Should the fixture detect occupancy</param>
        /// <param name="daylightBasedControl">Should the fixture be using daylight based control</param>
        public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            OccupancyDetected = occupancy;
            DaylightBasedControl = daylightBasedControl;
            FlagsSet = ParameterMap.nq(0) != 0;
        }
    }
}
