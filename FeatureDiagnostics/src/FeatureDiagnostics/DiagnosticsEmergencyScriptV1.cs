/*
 * Reads emergency diagnostics from one memory bank and turns the bytes into display values.
 * ReadSpecificDiagnostics queues an 18-byte read starting at offset 4, and
 * HandleEmergencyDiagnostics is the callback that handles the reply. The callback parses four
 * big-endian 32-bit second counters and one 16-bit cycle count, and appends a
 * SingleDiagnosticsValue for each to the inherited list. A counter whose bits are all ones means
 * no value and becomes null.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using CommLayer;

namespace FeatureDiagnostics
{
    public class DiagnosticsEmergencyScriptV1 : DiagnosticsScript
    {
        private const ushort DIAGNOSTICS_MB = 0xBE44;
        private const byte START_BYTE_ADDR = 0x04;
        /// <summary>
        /// These 18 bytes hold four 4-byte counters at indices 0 to 15 and one 2-byte count at
        /// indices 16 and 17, which are the indices HandleEmergencyDiagnostics reads.
        /// </summary>
        private const byte READ_LENGTH = 0x12;
        private const int HOURS_PER_DAY = 24;
        private const int MINUTES_PER_HOUR = 60;

        public DiagnosticsEmergencyScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { DIAGNOSTICS_MB };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The read is wrapped in an action and queued rather than run here, so the values are
            // added only when the reply reaches HandleEmergencyDiagnostics.
            Action Method = () => ReadMemoryBank(DIAGNOSTICS_MB, START_BYTE_ADDR, READ_LENGTH, HandleEmergencyDiagnostics, node);
            QueueAction(Method, FeatureSet.DiagnosticsEmergency.Values, ReadWriteStatus.ReadEmergencyDiagnostics, node);
        }

        /// <summary>
        /// Expects message.Data to hold at least 18 bytes in read order, with each field stored
        /// most significant byte first.
        /// </summary>
        protected void HandleEmergencyDiagnostics(CommunicationMessage message)
        {
            // Total operation time in seconds.
            uint totalOperatingTimeParsed = (uint)(message.Data[0] << 24 | message.Data[1] << 16 | message.Data[2] << 8 | message.Data[3]);

            SingleDiagnosticsValues.Add(
            new SingleDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.LampEmergencyTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Hours,
                DriverValue = ConvertSecondsToHours(totalOperatingTimeParsed)
            })
            ;
            // Operating hours in seconds.
            uint operatingTimeParsed = (uint)message.Data[4] << 24 | (uint)message.Data[5] << 16 | (uint)message.Data[6] << 8 | message.Data[7];
            SingleDiagnosticsValues.Add(
            new SingleDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.LampTotalOperationTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Hours,
                DriverValue = ConvertSecondsToHours(operatingTimeParsed)
            });
            //Duration test 
            uint durationTestTimeParsed = (uint)message.Data[8] << 24 | (uint)message.Data[9] << 16 | (uint)message.Data[10] << 8 | message.Data[11];
            SingleDiagnosticsValues.Add(
            new SingleDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.LastDurationTestTime,
                DisplayUnit = DiagnosticsTextResource.Unit.Minutes,
                DriverValue = ConvertSecondsToMinutes(durationTestTimeParsed)
            });
            // This field gets its display unit from its own size, so the unit can change between
            // reads.
            uint timeSinceLastDuration = (uint)message.Data[12] << 24 | (uint)message.Data[13] << 16 | (uint)message.Data[14] << 8 | message.Data[15];
            // For example, 90000 s is 1 day and 1 hour, so Days is picked and the value shown is
            // 1. With uint.MaxValue, Days is picked but ConvertToUnit returns null.
            string displayUnit = GetUnit(timeSinceLastDuration);
            SingleDiagnosticsValues.Add(
            new SingleDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.TimeSinceLastDurationTest,
                DisplayUnit = displayUnit,
                DriverValue = ConvertToUnit(timeSinceLastDuration, displayUnit)
            });

            // 0xFFFF is treated as no count and shown as null.
            ushort cycleCount = (ushort)(message.Data[16] << 8 | message.Data[17]);
            SingleDiagnosticsValues.Add(
            new SingleDiagnosticsValue()
            {
                DisplayName = DiagnosticsTextResource.TotalNumberOfDischargeCycles,
                DriverValue = (cycleCount != 0xFFFF) ? cycleCount : (ushort?)null
            });
        }

        /// <summary>
        /// Whole hours are computed as Days * 24 plus the Hours component, and leftover minutes are
        /// dropped. For example, 93600 s is 1 day and 2 h, which gives 26.
        /// </summary>
        static uint? ConvertSecondsToHours(uint seconds)
        {
            return seconds == uint.MaxValue
                ? null
                : Convert.ToUInt32(TimeSpan.FromSeconds(seconds).Hours + TimeSpan.FromSeconds(seconds).Days * 24);
        }

        /// <summary>
        /// Whole minutes are summed over days, hours and minutes, and leftover seconds are dropped.
        /// For example, 3725 s is 1 h, 2 min and 5 s, which gives 62.
        /// </summary>
        static uint? ConvertSecondsToMinutes(uint seconds)
        {
            return seconds == uint.MaxValue
                ? null
                : Convert.ToUInt32(TimeSpan.FromSeconds(seconds).Minutes + TimeSpan.FromSeconds(seconds).Hours * 60 + TimeSpan.FromSeconds(seconds).Days * 24 * 60);
        }

        /// <summary>
        /// Picks the largest unit with a nonzero component. Anything under one hour, including
        /// under 60 s, falls to minutes.
        /// </summary>
        private static string GetUnit(uint seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            if (time.Days > 0)
            {
                return DiagnosticsTextResource.Unit.Days;
            }
            else if (time.Hours > 0)
            {
                return DiagnosticsTextResource.Unit.Hours;
            }
            return DiagnosticsTextResource.Unit.Minutes;
        }

        static uint? ConvertToUnit(uint seconds, string unit)
        {
            return seconds == uint.MaxValue ? null : GetTimeSpanValueByUnit(seconds, unit);
        }

        /// <summary>
        /// Returns only the component for the given unit, so with days the remaining hours are
        /// dropped. Because GetUnit picks the largest nonzero unit, the hours and minutes
        /// components are full totals in those cases. Any other unit string falls through to
        /// minutes.
        /// </summary>
        static uint? GetTimeSpanValueByUnit(uint seconds, string unit)
        {
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            if (unit.Equals(DiagnosticsTextResource.Unit.Days))
            {
                return Convert.ToUInt32(time.Days);
            }
            else if (unit.Equals(DiagnosticsTextResource.Unit.Hours))
            {
                return Convert.ToUInt32(time.Hours);
            }
            return Convert.ToUInt32(time.Minutes);
        }
    }
}
