/*
 * Reads and writes a sensor's occupancy and daylight settings, which live in two device memory
 * banks: one holds four timing values and the other holds three on/off flags.
 * ExternalMemoryBanksRead clears the shared OccupancyDaylightState and requests both banks,
 * routing each reply to OnMessageReceived. Each reply fills its half of the state, and the seven
 * values are reported through OccupancyDaylightAttributeValue only once both halves have arrived.
 * WriteSensorConfig goes the other way, packing the values into byte buffers and writing each bank
 * between an unlock call and a lock call.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using CommLayer;
using FeatureGenerics;

namespace FeatureOccupancyDaylight
{
    class OccupancySensorDriver : OccupancySensorImpl
    {
        #region OccupancyDaylightState
        /// <summary>
        /// Collects the two bank replies, which may arrive separately. Each setter marks its half
        /// as received, and the marks stay set until the object is replaced.
        /// </summary>
        internal class OccupancyDaylightState
        {
            public int HoldTime { get; private set; }
            public int ProlongTime { get; private set; }
            public int GraceFading { get; private set; }
            public int BackgroundLightLevel { get; private set; }
            public bool LedIndicator { get; private set; }
            public bool Occupancy { get; private set; }
            public bool DaylightBasedControl { get; private set; }
            public bool IsDataPartOneReceived { get; private set; }
            public bool IsDataPartTwoReceived { get; private set; }

            public void SetTimingValues(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
            {
                HoldTime = holdTime;
                ProlongTime = prolongTime;
                GraceFading = graceFading;
                BackgroundLightLevel = backgroundLightLevel;

                IsDataPartOneReceived = true;
            }
            public void SetFlagValues(bool ledIndicator, bool occupancy, bool daylightBasedControl)
            {
                LedIndicator = ledIndicator;
                Occupancy = occupancy;
                DaylightBasedControl = daylightBasedControl;

                IsDataPartTwoReceived = true;
            }
        }
        #endregion

        internal OccupancySensorDriver(ICommunicationManager commManager) : base(commManager)
        {
        }
        /// <summary>
        /// Both banks this driver reads and writes: the daylight-based timing bank first and the
        /// occupancy flag bank second.
        /// </summary>
        public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)eMemoryBank.Daylightbased, (ushort)eMemoryBank.Occupancy };
        protected override void ExternalMemoryBanksRead(NetworkNode node)
        {
            // A fresh state object is created for each read, so halves from an earlier read cannot
            // combine with a new reply and report mixed values.
            _occupancyDaylightData = new OccupancyDaylightState();
            ReadMemoryBank((ushort)eMemoryBank.Daylightbased, (byte)eOccupancyDaylightByte.NumOfBytes, (byte)eOccupancyDaylightByte.NumOfBytes, new Action<CommunicationMessage>(OnMessageReceived), node);
            ReadMemoryBank((ushort)eMemoryBank.Occupancy, (byte)eOccupancyDaylightByte.NumOfBytes, (byte)eOccupancyDaylightByte.Available, new Action<CommunicationMessage>(OnMessageReceived), node);
        }
        protected override void WriteSensorConfig(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel,
                                                        bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
        {
            byte[] memoryData = new byte[(int)eOccupancyDaylightByte.NumOfBytes];

            // Each value is cast to one byte, so only 0 to 255 is stored intact; 300 would be
            // stored as 44.
            memoryData[(int)eOccupancyDaylightByte.HoldTime] = (byte)holdTime;
            memoryData[(int)eOccupancyDaylightByte.ProlongTime] = (byte)prolongTime;
            memoryData[(int)eOccupancyDaylightByte.GraceFading] = (byte)graceFading;
            memoryData[(int)eOccupancyDaylightByte.BackgroundLightLevel] = (byte)backgroundLightLevel;

            // Each write is bracketed by an unlock and a lock of the same bank, and the timing
            // bank is written completely before the flag bank is touched.
            UnlockMemoryBank((ushort)eMemoryBank.Daylightbased, node);
            WriteMemoryBank((ushort)eMemoryBank.Daylightbased, (byte)eOccupancyDaylightByte.NumOfBytes, memoryData, node);
            LockMemoryBank((ushort)eMemoryBank.Daylightbased, node);

            // A new buffer sized to Available holds the flags, encoded as 1 for true and 0 for
            // false.
            memoryData = new byte[(int)eOccupancyDaylightByte.Available];
            memoryData[(int)eOccupancyDaylightByte.LEDindication] = (byte)(ledIndicator ? 1 : 0);
            memoryData[(int)eOccupancyDaylightByte.OccupancyControl] = (byte)(occupancy ? 1 : 0);
            memoryData[(int)eOccupancyDaylightByte.DaylightControl] = (byte)(daylightBasedControl ? 1 : 0);

            UnlockMemoryBank((ushort)eMemoryBank.Occupancy, node);
            WriteMemoryBank((ushort)eMemoryBank.Occupancy, (byte)eOccupancyDaylightByte.NumOfBytes, memoryData, node);
            LockMemoryBank((ushort)eMemoryBank.Occupancy, node);
        }
        protected override void OnMessageReceived(CommunicationMessage message)
        {
            int holdTime = default, prolongTime = default, graceFading = default, backgroundLightLevel = default;
            bool ledIndicator = default, occupancy = default, daylightBasedControl = default;

            // The message's DC value selects which bank the reply came from. A reply matching
            // neither bank changes nothing but still reaches the completion check below.
            ushort DC = message.DC;
            if (DC == (ushort)eMemoryBank.Daylightbased)
            {
                holdTime = message.Data[(int)eOccupancyDaylightByte.HoldTime];
                prolongTime = message.Data[(int)eOccupancyDaylightByte.ProlongTime];
                graceFading = message.Data[(int)eOccupancyDaylightByte.GraceFading];
                backgroundLightLevel = message.Data[(int)eOccupancyDaylightByte.BackgroundLightLevel];
                _occupancyDaylightData.SetTimingValues(holdTime, prolongTime, graceFading, backgroundLightLevel);
            }
            if (message.DC == (ushort)eMemoryBank.Occupancy)
            {
                // A flag reads as true only when its byte equals the numeric value of
                // eOccupancyDaylightByte.OccupancyControl; any other byte gives false.
                ledIndicator = message.Data[(int)eOccupancyDaylightByte.LEDindication] == (byte)eOccupancyDaylightByte.OccupancyControl;
                occupancy = message.Data[(int)eOccupancyDaylightByte.OccupancyControl] == (byte)eOccupancyDaylightByte.OccupancyControl;
                daylightBasedControl = message.Data[(int)eOccupancyDaylightByte.DaylightControl] == (byte)eOccupancyDaylightByte.OccupancyControl;
                _occupancyDaylightData.SetFlagValues(ledIndicator, occupancy, daylightBasedControl);
            }
            // Example: the timing reply arrives first and sets only part one, so nothing is
            // reported. When the flag reply follows, both parts are set and all seven values go
            // out. The marks are never cleared here, so any later reply before the next read
            // reports again.
            if (_occupancyDaylightData.IsDataPartOneReceived && _occupancyDaylightData.IsDataPartTwoReceived)
            {
                OccupancyDaylightAttributeValue(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime,
                _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel,
                _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl);
            }
        }
    }
}
