using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Contains logic to collect diagnostics feature data.
    /// </summary>
    public abstract partial class DiagnosticsScript : FeatureScript
    {
        private const ushort FENRARA_MB = 52998;
        private const ushort LED_PRODUCT_PROPERTIES_MB = 53042;
        private const byte NTC_CHARACTERISTICS_ADDRESS = 13;
        private const byte CURRENT_AND_VOLTAGE_ADDRESS = 6;
        private const byte HISTOGRAM_CONFIGURATION_ADDRESS = 22;
        private const int FEATURE_NOT_AVAILABLE_VALUE_PER_BYTE = 0xFF;

        // Histogram layout given by the subset 3 byte counts: 24-byte histograms hold six bins of
        // four bytes, the 16-byte LED voltage histogram four bins of four bytes.
        protected const int HIST_BIN_OFFSET_INDEX = 6;
        protected const int START_ADDRESS_INDEX = 4;

        /// <summary>
        /// Since diagnostics values are read from several memory banks, we need a way to signal that all diagnostics values
        /// were read. For this purpose, this method need to be overridden by the last implementing diagnostics script.
        /// Call the last to read memory bank from this method, so it's read in the same thread as all the others.
        /// </summary>
        /// <param name="node"></param>
        protected abstract void ReadSpecificDiagnostics(NetworkNode node);

        #region temperature diagnostics
        protected int? DriverBeta { get; private set; }

        protected int? DriverR { get; private set; }
        #endregion temperature diagnostics

        #region fenrara diagnostics
        protected int? DiagnosticsBinSetNumber { get; private set; }
        #endregion fenrara diagnostics

        #region mains histogram diagnostics
        protected int? MainsStartingVoltage { get; set; }

        protected int? MainsNominalLowVoltage { get; set; }

        protected int? MainsNominalHighVoltage { get; set; }

        protected int? MainsPerformanceLowVoltage { get; set; }

        protected int? MainsPerformanceHighVoltage { get; set; }
        #endregion mains histogram diagnostics

        #region current & voltage histograms
        protected bool CanCreateMainsVoltageHistogram { get; set; }

        protected bool CanCreateLedCurrentHistogram { get; set; }

        protected bool CanCreateLedVoltageHistogram { get; set; }

        /// <summary>
        /// Beta value of external LED module' temperature sensor in Kelvins.
        /// </summary>
        protected int LedModuleBeta { get; set; }

        /// <summary>
        /// Resistance of external LED module's temperature sensors in Ohms at 25 °C
        /// </summary>
        protected int LedModuleR { get; set; }

        protected int? MaximumNominalCurrent { get; set; }

        protected int? MaximumLedVoltage { get; set; }
        #endregion current & voltage histograms

        #region diagnostics types values
        /// <summary>
        /// Contains single diagnostics values (are part of single diagnostics types) read from device.
        /// </summary>
        protected IList<SingleDiagnosticsValue> SingleDiagnosticsValues { get; set; }

        /// <summary>
        /// Contains time diagnostics values (are part of time diagnostics types) read from device.
        /// </summary>
        protected IList<TimeDiagnosticsValue> TimeDiagnosticsValues { get; set; }

        /// <summary>
        /// Contains bit diagnostics values (are part of bit diagnostics types) read from device.
        /// </summary>
        protected IList<BitDiagnosticsValue> BitDiagnosticsValues { get; set; }

        /// <summary>
        /// Contains list diagnostics values (are part of list diagnostics types) read from device. List diagnostics values feature multiple diagnostics values in one RDW response.
        /// </summary>
        protected IList<ListDiagnosticsValue> ListDiagnosticsValues { get; set; }
        #endregion diagnostics types values

        /// <summary>
        /// Collects all diagnostics values internally read by the script and makes them avaiable in either one or many distinct ways by converting them into DiagnosticsValues, which can be used when rendreing the UI.
        /// </summary>
        /// <returns></returns>
        internal IList<DiagnosticsValue> GetAllDiagnosticsValues()
        {
            // The capacity is preset to the sum of the four list sizes; each list must be
            // non-null, or this throws.
            var diagnosticsValues = new List<DiagnosticsValue>(SingleDiagnosticsValues.Count + TimeDiagnosticsValues.Count + BitDiagnosticsValues.Count + ListDiagnosticsValues.Count);

            // The order single, time, bit, list sets the order in which values are returned for
            // display.
            diagnosticsValues.AddRange(SingleDiagnosticsValues);
            diagnosticsValues.AddRange(TimeDiagnosticsValues);
            diagnosticsValues.AddRange(BitDiagnosticsValues);
            diagnosticsValues.AddRange(ListDiagnosticsValues);

            return diagnosticsValues;
        }

        /// <summary>
        /// Starts reading feature diagnostics values.
        /// </summary>
        /// <param name="node"></param>
        internal void ReloadDiagnostics(NetworkNode node)
        {
            // These two are reset because ReadNtcCharacteristics fills them again on every reload,
            // whereas the nullable limits and mains values are kept and only read when still
            // unknown.
            LedModuleBeta = 0;
            LedModuleR = 0;
            SingleDiagnosticsValues.Clear();
            TimeDiagnosticsValues.Clear();
            BitDiagnosticsValues.Clear();
            ListDiagnosticsValues.Clear();

            // The derived script issues the reads, and the last one in the chain signals
            // completion, so the lists must be cleared before this call.
            ReadSpecificDiagnostics(node);
        }

        internal void SetDriverParameters(int? betaValue, int? resistanceValue)
        {
            DriverBeta = betaValue;
            DriverR = resistanceValue;
        }

        internal void SetMaximumLimits(int? maximumNominalCurrent, int? maximumLedVoltage)
        {
            MaximumNominalCurrent = maximumNominalCurrent;
            MaximumLedVoltage = maximumLedVoltage;
        }

        /// <summary>
        /// Sets the known mains values, which lets ReadDeviceHistogramProperties skip the memory
        /// bank read.
        /// </summary>
        internal void SetMainsParameters(int? binSetValue, int? mainsStartingVoltage, int? mainsNominalLowVoltage, int? mainsNominalHighVoltage, int? mainsPerformanceLowVoltage, int? mainsPerformanceHighVoltage)
        {
            DiagnosticsBinSetNumber = binSetValue;
            MainsStartingVoltage = mainsStartingVoltage;
            MainsNominalLowVoltage = mainsNominalLowVoltage;
            MainsNominalHighVoltage = mainsNominalHighVoltage;
            MainsPerformanceLowVoltage = mainsPerformanceLowVoltage;
            MainsPerformanceHighVoltage = mainsPerformanceHighVoltage;
        }

        internal List<DiagnosticsValueListItem> CreateHistogramItems(byte[] driverData, int numberOfBins, int numberOfBytesInBin, List<HistogramBinRange> displayableBinRanges)
        {
            var histogramBins = new List<DiagnosticsValueListItem>();
            for (var start = 0; start < numberOfBins; start++)
            {
                var histogramBin = new DiagnosticsValueListItem()
                {
                    DisplayName = GetDisplayableBinRange(displayableBinRanges[start])
                };

                // Bins lie back to back in driverData: with 4 bytes per bin, bin 2 occupies bytes
                // 8 to 11. driverData must hold at least numberOfBins * numberOfBytesInBin bytes,
                // or Array.Copy throws.
                var startIndex = start * numberOfBytesInBin;
                var binData = new byte[numberOfBytesInBin];

                Array.Copy(driverData, startIndex, binData, 0, numberOfBytesInBin);

                // The unsigned bin count is cast to int, so a count above int.MaxValue would wrap
                // to a negative number.
                histogramBin.DriverValue = (int)Conversion.ToUInt(binData);
                histogramBins.Add(histogramBin);
            }

            return histogramBins;
        }

        protected void ReadNtcCharacteristics(NetworkNode node)
        {
            // Four bytes: two for beta and two for resistance, handled in
            // HandleDriverPropertiesResponse.
            ReadMemoryBank(FENRARA_MB, NTC_CHARACTERISTICS_ADDRESS, 4, HandleDriverPropertiesResponse, node);
        }

        protected void ReadDeviceProperties(NetworkNode node)
        {
            // The memory bank is read only when either limit is still unknown; when both are
            // known, the histograms are enabled at once without a device round trip.
            if (MaximumLedVoltage == null || MaximumNominalCurrent == null)
            {
                ReadMemoryBank(LED_PRODUCT_PROPERTIES_MB, CURRENT_AND_VOLTAGE_ADDRESS, 4, HandleProductProperties, node);
            }
            else
            {
                CanCreateLedCurrentHistogram = true;
                CanCreateLedVoltageHistogram = true;
            }
        }

        /// <summary>
        /// Reads the mains voltage histogram properties unless they are already known.
        /// </summary>
        /// <param name="node"></param>
        protected void ReadDeviceHistogramProperties(NetworkNode node)
        {
            // When all mains values are already known, the histogram is enabled without reading
            // the device.
            if (!MainsParametersKnown())
            {
                ReadMemoryBank(LED_PRODUCT_PROPERTIES_MB, HISTOGRAM_CONFIGURATION_ADDRESS, 11, HandleHistogramProperties, node);
            }
            else
            {
                CanCreateMainsVoltageHistogram = true;
            }
        }

        /// <summary>
        /// True unless every byte is 0xFF; an all-0xFF block means the device does not support the
        /// feature. An empty array counts as not available, because All is true on no elements.
        /// </summary>
        protected bool FeatureAvailable(byte[] data) => data.All(byteValues => byteValues.Equals(FEATURE_NOT_AVAILABLE_VALUE_PER_BYTE)) == false;

        private string GetDisplayableBinRange(HistogramBinRange binRange)
        {
            // A missing lower bound marks the first, open-ended bin and only the upper bound is
            // shown; a missing upper bound marks the last bin.
            if (binRange.Lower == null)
            {
                return string.Format(ResourceIds.rj(37094), binRange.Upper);
            }

            if (binRange.Upper == null)
            {
                return string.Format(ResourceIds.rj(37103), binRange.Lower);
            }

            return string.Format(Strings.ResourceText5, binRange.Lower, binRange.Upper);
        }

        private void HandleHistogramProperties(CommunicationMessage message)
        {
            // Responses for other addresses or failed reads are ignored, so the flag stays false
            // and the cached voltages keep their earlier values.
            if (message.Result == Result.Ok && message.Addr == HISTOGRAM_CONFIGURATION_ADDRESS)
            {
                CanCreateMainsVoltageHistogram = true;
                // Each value is two bytes, high byte first: bytes 0x00 0xE6 give 230. Bytes 0 to 9
                // hold five voltages and byte 10 holds the bin set number, which is why eleven
                // bytes are requested.
                MainsStartingVoltage = (message.Data[0] << 8) | message.Data[1];
                MainsNominalLowVoltage = (message.Data[2] << 8) | message.Data[3];
                MainsNominalHighVoltage = (message.Data[4] << 8) | message.Data[5];
                MainsPerformanceLowVoltage = (message.Data[6] << 8) | message.Data[7];
                MainsPerformanceHighVoltage = (message.Data[8] << 8) | message.Data[9];
                DiagnosticsBinSetNumber = message.Data[10];
            }
        }

        private void HandleDriverPropertiesResponse(CommunicationMessage message)
        {
            if (message.Result != Result.Ok || message.Addr != NTC_CHARACTERISTICS_ADDRESS)
            {
                return;
            }

            // Beta and resistance are big-endian 16-bit values, so each lies in 0 to 65535. Only a
            // successful response for this address is used.
            LedModuleBeta = (message.Data[0] << 8) | message.Data[1];
            LedModuleR = (message.Data[2] << 8) | message.Data[3];
        }

        /// <summary>
        /// Handle LED product properties response.
        /// </summary>
        /// <param name="message"></param>
        private void HandleProductProperties(CommunicationMessage message)
        {
            // The histogram flags are set only when a successful response for this address arrives,
            // so they stay false if the read fails or never answers.
            if (message.Result == Result.Ok && message.Addr == CURRENT_AND_VOLTAGE_ADDRESS)
            {
                CanCreateLedCurrentHistogram = true;
                CanCreateLedVoltageHistogram = true;
                // Both limits are big-endian 16-bit values read from the four bytes at this
                // address.
                MaximumNominalCurrent = (message.Data[0] << 8) | message.Data[1];
                MaximumLedVoltage = (message.Data[2] << 8) | message.Data[3];
            }
        }
    }
}
