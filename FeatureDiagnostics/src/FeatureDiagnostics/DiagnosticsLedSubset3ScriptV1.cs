/*
 * Reads six usage histograms for an LED driver from one diagnostics memory bank and turns each
 * into a labelled list of bins for display. ReadSpecificDiagnostics queues four reads, with the
 * histogram reads last. ReadHistogramValues first records whether the node is an outdoor LED, then
 * issues one memory-bank read per histogram. Each read's reply goes to its own handler. A handler
 * checks that the feature is available and, where one applies, that its inherited gate flag or
 * calibration value allows it. It then gets bin ranges from DiagnosticsUtility and appends a
 * ListDiagnosticsValue to the shared ListDiagnosticsValues.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

namespace FeatureDiagnostics 
{
    public class DiagnosticsLedSubset3ScriptV1 : DiagnosticsScript
    {
        /// <summary>
        /// The only bank named by UsedMemoryBanks; every histogram read in this class targets it.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 10240;
        /// <summary>
        /// The six histogram regions sit back to back in the bank: 0x4+24=0x1C, 0x1C+12=0x28,
        /// 0x28+12=0x34, 0x34+24=0x4C, 0x4C+16=0x5C. A new length passed to ReadMemoryBank must
        /// keep these offsets consistent.
        /// </summary>
        private const byte HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR = 0x4;
        private const byte HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR = 0x1C;
        private const byte HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR = 0x28;
        private const byte HISTOGRAM_LED_CURRENT_BINS_ADDR = 0x34;
        private const byte HISTOGRAM_LED_VOLTAGE_BINS_ADDR = 0x4C;
        private const byte HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR = 0x5C;
        /// <summary>
        /// Set in ReadHistogramValues and read by the three temperature handlers to pick indoor or
        /// outdoor bin ranges.
        /// </summary>
        private bool _isOutdoor = false;

       public DiagnosticsLedSubset3ScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        /// <summary>
        /// Reports the bank this script reads so the caller knows which memory it touches.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { DIAGNOSTICS_MB };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // Order matters: histogram values are queued after the device, histogram-property and
            // NTC reads. Their handlers use inherited values such as DiagnosticsBinSetNumber,
            // LedModuleBeta and MaximumNominalCurrent.
            List<Action> itemsToAction = new List<Action>
            {
                () => ReadDeviceProperties(node),
                () => ReadDeviceHistogramProperties(node),
                () => ReadNtcCharacteristics(node),
                () => ReadHistogramValues(node)
            };
            QueueActions(itemsToAction, FeatureSet.DiagnosticsLed.Values, (ReadWriteStatus)1, node);
        }

        protected void ReadHistogramValues(NetworkNode node)
        {
            // For a node that is not a DeviceNode, _isOutdoor keeps whatever value it last held
            // (false on a fresh instance).
            if (node as DeviceNode != null)
            {
                var devNode = (DeviceNode)node;
                _isOutdoor = DiagnosticsUtility.IsOutdoorLed(devNode.DeviceType, devNode.FamilyType);
            }

            // Each call reads a length of bytes at a bank offset and routes the reply to the named
            // handler; the lengths match the gaps between the address constants.
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_LED_VOLTAGE_BINS_ADDR, 16, HandleHistogramLedVoltage, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_LED_CURRENT_BINS_ADDR, 24, HandleHistogramLedCurrent, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR, 24, HandleHistogramDriverTempStartUp, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR, 12, HandleHistogramModuleTempSteadyState, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR, 12, HandleHistogramDriverTempSteadyState, node);
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR, 24, HandleHistogramMainVoltage, node);
        }

        protected void HandleHistogramDriverTempStartUp(CommunicationMessage message)
        {
            // When the message data does not report the feature as available, nothing is added for
            // this histogram.
            bool isAvailable = FeatureAvailable(message.Data);

            if (isAvailable == true)
            {
                // Bin ranges depend on both the bin-set number and the indoor/outdoor flag
                // captured before the read was issued.
                var histogramRanges = DiagnosticsUtility.GetLedDriverStartupHistogramRanges(DiagnosticsBinSetNumber, _isOutdoor);

                var driverTempStartUpHistogram = new ListDiagnosticsValue
                {
                    DisplayName = DiagnosticsTextResource.StartupDriverTemperatureHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                    ListItems = CreateHistogramItems(
                        message.Data,
                        HIST_BIN_OFFSET_INDEX,
                        START_ADDRESS_INDEX,
                        histogramRanges)
                };

                ListDiagnosticsValues.Add(driverTempStartUpHistogram);
            }
        }

        protected void HandleHistogramModuleTempSteadyState(CommunicationMessage message)
        {
            bool isAvailable = FeatureAvailable(message.Data);

            // Bin set 1 yields no module temperature histogram at all, even when the feature is
            // available.
            if (isAvailable == true && DiagnosticsBinSetNumber != 1)
            {
                var histogramRanges = DiagnosticsUtility.GetLedSteadyModuleTemperatureHistogramRanges(DiagnosticsBinSetNumber, _isOutdoor);                

                // Both module NTC values must be positive; if either is zero or negative the
                // histogram is silently skipped.
                if (LedModuleBeta > 0 && LedModuleR > 0)
                {
                    // Unlike the other histograms, no DisplayUnit is set here.
                    var driverLedModuleTempSteadyState = new ListDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.SteadyStateLedModuleTemperatureHistogram,
                        ListItems = CreateHistogramItems(
                            message.Data,
                            HIST_BIN_OFFSET_INDEX,
                            1,
                            histogramRanges)
                    };

                    ListDiagnosticsValues.Add(driverLedModuleTempSteadyState);
                }
            }
        }

        protected void HandleHistogramDriverTempSteadyState(CommunicationMessage message)
        {
            bool isAvailable = FeatureAvailable(message.Data);

            if (isAvailable == true)
            {
                var histogramRanges = DiagnosticsUtility.GetLedDriverSteadyHistogramRanges(DiagnosticsBinSetNumber, _isOutdoor);

                var driverTempSteadyStateHistogram = new ListDiagnosticsValue
                {
                    DisplayName = DiagnosticsTextResource.SteadyStateDriverTemperatureHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                    ListItems = CreateHistogramItems(
                        message.Data,
                        HIST_BIN_OFFSET_INDEX,
                        1,
                        histogramRanges)
                };

                ListDiagnosticsValues.Add(driverTempSteadyStateHistogram);
            }
        }

        protected void HandleHistogramLedCurrent(CommunicationMessage message)
        {
            bool isAvailable = FeatureAvailable(message.Data);

            // CanCreateLedCurrentHistogram is an inherited gate; when false the reply is ignored
            // even if the feature is available.
            if (isAvailable == true && CanCreateLedCurrentHistogram == true)
            {
                // Ranges are scaled from the inherited MaximumNominalCurrent rather than from the
                // indoor/outdoor flag.
                var histogramRanges = DiagnosticsUtility.GetLedCurrentHistogramRanges(DiagnosticsBinSetNumber, MaximumNominalCurrent);

                var ledCurrentHistogram = new ListDiagnosticsValue
                {
                    DisplayName = DiagnosticsTextResource.LedModuleCurrentHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
                    ListItems = CreateHistogramItems(
                        message.Data,
                        HIST_BIN_OFFSET_INDEX,
                        START_ADDRESS_INDEX,
                        histogramRanges)
                };

                ListDiagnosticsValues.Add(ledCurrentHistogram);
            }
        }

        protected void HandleHistogramLedVoltage(CommunicationMessage message)
        {
            bool isAvailable = FeatureAvailable(message.Data);

            // Gated by CanCreateLedVoltageHistogram, with ranges derived from MaximumLedVoltage.
            if (isAvailable == true && CanCreateLedVoltageHistogram == true)
            {
                var histogramRanges = DiagnosticsUtility.GetLedVoltageHistogramRanges(DiagnosticsBinSetNumber, MaximumLedVoltage);

                var ledVoltageHistogram = new ListDiagnosticsValue
                {
                    DisplayName = DiagnosticsTextResource.LampVoltageHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                    ListItems = CreateHistogramItems(
                        message.Data,
                        START_ADDRESS_INDEX,
                        START_ADDRESS_INDEX,
                        histogramRanges)
                };

                ListDiagnosticsValues.Add(ledVoltageHistogram);
            }
        }

        protected void HandleHistogramMainVoltage(CommunicationMessage message)
        {
            bool isAvailable = FeatureAvailable(message.Data);

            if (isAvailable == true && CanCreateMainsVoltageHistogram == true)
            {
                // Five inherited mains thresholds shape the bin ranges together with the bin-set
                // number.
                var histogramRanges = DiagnosticsUtility.GetMainsVoltageHistogramRanges(DiagnosticsBinSetNumber, MainsStartingVoltage, MainsNominalLowVoltage, MainsNominalHighVoltage, MainsPerformanceLowVoltage, MainsPerformanceHighVoltage);

                var mainsVoltageHistogram = new ListDiagnosticsValue
                {
                    DisplayName = DiagnosticsTextResource.MainsVoltageHistogram,
                    DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                    ListItems = CreateHistogramItems(
                        message.Data,
                        HIST_BIN_OFFSET_INDEX,
                        START_ADDRESS_INDEX,
                        histogramRanges)
                };

                ListDiagnosticsValues.Add(mainsVoltageHistogram);
            }
        }
    }
}
