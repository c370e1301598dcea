using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Temperature conversion and histogram bin ranges of the LED diagnostics scripts.
    /// No file gives the fixed bin bounds of any bin set, nor the bounds scaled by the maximum LED
    /// current or voltage, nor which device types are outdoor LED drivers: those bounds are 0 and
    /// no device counts as outdoor. The mains bins follow the five mains voltages read from the
    /// device.
    /// </summary>
    internal static class DiagnosticsUtility
    {
        private const double KELVIN_AT_0_CELSIUS = 273.15;
        private const double NOMINAL_NTC_KELVIN = 298.15;
        private const int TEMPERATURE_BINS = 6;
        private const int CURRENT_BINS = 6;
        private const int VOLTAGE_BINS = 4;

        /// <summary>
        /// Degrees Celsius of an NTC reading, by the beta equation with the NTC's resistance at
        /// 25 °C. Null when the reading or the NTC characteristics are missing or not positive.
        /// </summary>
        internal static int? ThermistorCalculation(int reading, int? beta, int? resistance)
        {
            if (reading <= 0 || !(beta > 0) || !(resistance > 0))
            {
                return null;
            }

            double kelvin = 1.0 / ((1.0 / NOMINAL_NTC_KELVIN) + (Math.Log((double)reading / resistance.Value) / beta.Value));

            return (int)Math.Round(kelvin - KELVIN_AT_0_CELSIUS);
        }

        /// <summary>
        /// Same conversion; temperatures below 0 °C come out negative.
        /// </summary>
        internal static int? ConvertNegativeTemperatures(int reading, int? beta, int? resistance) => ThermistorCalculation(reading, beta, resistance);

        /// <summary>
        /// Bin ranges given as NTC readings, turned into degrees Celsius.
        /// </summary>
        internal static List<HistogramBinRange> ConvertBinRangesToCelsius(List<HistogramBinRange> ranges, int? beta, int? resistance)
        {
            return ranges.Select(range => new HistogramBinRange
            {
                Lower = range.Lower.HasValue ? ThermistorCalculation(range.Lower.Value, beta, resistance) : null,
                Upper = range.Upper.HasValue ? ThermistorCalculation(range.Upper.Value, beta, resistance) : null
            }).ToList();
        }

        /// <summary>
        /// Adds the number that tells apart values sharing one display name to that name, so the
        /// values sort and show apart.
        /// </summary>
        internal static void AppendDisplayNameExtensions(IList<DiagnosticsValue> values)
        {
            foreach (DiagnosticsValue value in values.Where(value => value?.DisplayNameExt != null))
            {
                value.DisplayName = string.Format("{0} {1}", value.DisplayName, value.DisplayNameExt);
            }
        }

        internal static bool IsOutdoorLed(List<DeviceType> deviceTypes, int? familyType) => false;

        internal static List<HistogramBinRange> GetLedDriverStartupHistogramRanges(int? binSet, bool isOutdoor) => CreateRanges(new int?[TEMPERATURE_BINS - 1]);

        internal static List<HistogramBinRange> GetLedSteadyModuleTemperatureHistogramRanges(int? binSet, bool isOutdoor) => CreateRanges(new int?[TEMPERATURE_BINS - 1]);

        internal static List<HistogramBinRange> GetLedDriverSteadyHistogramRanges(int? binSet, bool isOutdoor) => CreateRanges(new int?[TEMPERATURE_BINS - 1]);

        internal static List<HistogramBinRange> GetLedCurrentHistogramRanges(int? binSet, int? maximumNominalCurrent) => CreateRanges(new int?[CURRENT_BINS - 1]);

        internal static List<HistogramBinRange> GetLedVoltageHistogramRanges(int? binSet, int? maximumLedVoltage) => CreateRanges(new int?[VOLTAGE_BINS - 1]);

        /// <summary>
        /// Six bins split at the starting, performance low, nominal low, nominal high and
        /// performance high mains voltages.
        /// </summary>
        internal static List<HistogramBinRange> GetMainsVoltageHistogramRanges(int? binSet, int? startingVoltage, int? nominalLowVoltage, int? nominalHighVoltage, int? performanceLowVoltage, int? performanceHighVoltage)
        {
            return CreateRanges(new[] { startingVoltage, performanceLowVoltage, nominalLowVoltage, nominalHighVoltage, performanceHighVoltage });
        }

        /// <summary>
        /// One bin below the first bound, one between each two bounds and one above the last; a
        /// missing bound counts as 0.
        /// </summary>
        private static List<HistogramBinRange> CreateRanges(int?[] bounds)
        {
            var ranges = new List<HistogramBinRange> { new HistogramBinRange { Upper = bounds[0] ?? 0 } };

            for (int index = 1; index < bounds.Length; index++)
            {
                ranges.Add(new HistogramBinRange { Lower = bounds[index - 1] ?? 0, Upper = bounds[index] ?? 0 });
            }

            ranges.Add(new HistogramBinRange { Lower = bounds[bounds.Length - 1] ?? 0 });

            return ranges;
        }
    }
}
