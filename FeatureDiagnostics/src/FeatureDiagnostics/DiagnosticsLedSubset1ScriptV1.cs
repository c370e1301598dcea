/*
 * Reads LED diagnostic counters and temperatures from memory bank 0x2600 of a node and turns each
 * reply into a display entry. ReadSpecificDiagnostics hands three batches of reads to
 * QueueActions: NTC characteristics, single values and time values. Each Read method sends one
 * ReadMemoryBank request for one address and names the handler that will receive the reply. The
 * handlers switch on message.Addr, rebuild big-endian integers from the reply bytes, and append to
 * SingleDiagnosticsValues or TimeDiagnosticsValues. Temperature entries are converted with the
 * driver or LED-module Beta and R values as they stand when each reply is handled.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

using DM = DeviceModels.TMA2911V1;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset1ScriptV1 : DiagnosticsScript
    {

        #region -- Constants --

        /// <summary>
        /// Every read in this class targets this one bank, and only the address within it changes.
        /// </summary>
        private const UInt16 DIAGNOSTICS_MB = 0x2600;

        /// <summary>
        /// Offsets within DIAGNOSTICS_MB. The on-time counters at 0x06 and 0x0A are four bytes
        /// apart and the other values two, which is the width each handler decodes.
        /// </summary>
        private const Byte SYSTEM_STARTS_ADDR = 0x04;
        private const Byte SYSTEM_ON_TIME_ADDR = 0x06;
        private const Byte LAMP_ON_TIME_ADDR = 0x0A;
        private const Byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;
        private const Byte ABS_TEMP_DRIVER_MIN_ADDR = 0x10;
        private const Byte ABS_TEMP_MODULE_MAX_ADDR = 0x12;
        private const Byte ABS_TEMP_MODULE_MIN_ADDR = 0x14;
        private const Byte OVERVOLTAGE_COUNT_ADDR = 0x16;

        #endregion
        #region -- Constructors --

        public DiagnosticsLedSubset1ScriptV1(ICommunicationManager commManager) : base(commManager)
        {

        }

        #endregion
        #region -- Methods --

        public override List<UInt16> UsedMemoryBanks()
        {
            // Returns a one-entry list holding the device model's subscription constant, and
            // derived scripts inherit it unchanged.
            return new List<UInt16>() { DM.AddressCrossReferences.DIAGNOSTICS_MB_SUBSCRIPTION };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            List<Action> actions = null;

            // The order of this list is the order in which the three batches are handed to
            // QueueActions.
            actions = new List<Action>()
            {
                () => ReadNtcCharacteristics(node),
                () => ReadSingleValues(node),
                () => ReadTimeValues(node)
            };

            // The batches go to QueueActions together with the DiagnosticsLed feature set and the
            // lamp-failure request code used by every read here.
            QueueActions(actions, Utility.FeatureSet.DiagnosticsLed.Values, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, node);
        }

        protected void ReadTimeValues(NetworkNode node)
        {
            // Both on-time counters share HandleTimeValuesData, which tells the two replies apart
            // only by message.Addr.
            ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_ON_TIME_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleTimeValuesData, node);
            ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_TIME_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleTimeValuesData, node);
        }

        /// <summary>
        /// Virtual so that a newer layout can extend it; V2 calls this and then adds a
        /// lamp-on-cycles read.
        /// </summary>
        protected virtual void ReadSingleValues(NetworkNode node)
        {
            ReadSystemStarts(node);
            ReadDriverMaxTemperature(node);
            ReadDriverMinTemperature(node);
            ReadModuleMaxTemperature(node);
            ReadModuleMinTemperature(node);
            ReadOvervoltageCount(node);
        }

        /// <summary>
        /// Not virtual and bound to this class's private address, so derived scripts still read
        /// system starts at 0x04 and rely on this class's handler to decode it.
        /// </summary>
        protected void ReadSystemStarts(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_STARTS_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// The temperature and overvoltage reads are virtual because V2 moves their addresses; each
        /// overriding address needs a matching case in the overriding handler, or the reply is
        /// decoded by the V1 rules.
        /// </summary>
        protected virtual void ReadDriverMaxTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MAX_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        protected virtual void ReadDriverMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MIN_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleMaxTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MAX_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MIN_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        protected virtual void ReadOvervoltageCount(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, OVERVOLTAGE_COUNT_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Decodes the four-byte on-time counters into TimeDiagnosticsValues, one entry per reply.
        /// </summary>
        protected void HandleTimeValuesData(CommunicationMessage message)
        {
            UInt32 value;

            switch(message.Addr)
            {
                case SYSTEM_ON_TIME_ADDR:
                    // The four data bytes are combined most significant first: bytes 0x00, 0x01,
                    // 0x86, 0xA0 give 0x000186A0 = 100000.
                    value = (((UInt32)message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 24)
                                   | ((UInt32)message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB + 1] << 16)
                                   | ((UInt32)message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB] << 8)
                                   | message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB + 1]);

                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue { DisplayName = DiagnosticsTextResource.SystemOnTime, DriverValue = value });
                    break;

                case LAMP_ON_TIME_ADDR:
                    value = (((UInt32)message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 24)
                                   | ((UInt32)message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB + 1] << 16)
                                   | ((UInt32)message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB] << 8)
                                   | message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB + 1]);

                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue { DisplayName = DiagnosticsTextResource.ModuleOnTime, DriverValue = value });
                    break;

                // Replies from any other address add no entry.
                default:
                    break;
            }
        }

        /// <summary>
        /// Decodes the two-byte single values. It is virtual, and it is also the callback passed to
        /// ReadMemoryBank, so V2 replies reach V2's override first.
        /// </summary>
        protected virtual void HandleSingleValuesData(CommunicationMessage message)
        {

            // When FeatureAvailable rejects the reply data, no entry is added for this address.
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            Int32 value;     // single value, different variables needed for 2 or 4byte values

            switch (message.Addr)
            {
                // A plain 16-bit count: MSB 0x01 and LSB 0x2C give 0x012C = 300.
                case SYSTEM_STARTS_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.SystemStarts,
                        DriverValue = message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8 |
                                      message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB]
                    });
                    break;

                case ABS_TEMP_DRIVER_MAX_ADDR:
                    // The raw 16-bit reading is passed with the driver's Beta and R to
                    // ConvertNegativeTemperatures, and the result is stored in degrees Celsius.
                    value = (message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8) | message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.ConvertNegativeTemperatures(value, DriverBeta, DriverR)
                    });
                    break;

                case ABS_TEMP_DRIVER_MIN_ADDR:
                    value = (message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8) | message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.ConvertNegativeTemperatures(value, DriverBeta, DriverR)
                    });
                    break;

                // Module temperatures go through separate helpers so that V2's handler can reuse
                // the same decoding at its own addresses.
                case ABS_TEMP_MODULE_MAX_ADDR:
                    HandleSingleValuesDataModuleMaxTemperature(message);
                    break;

                case ABS_TEMP_MODULE_MIN_ADDR:
                    HandleSingleValuesDataModuleMinTemperature(message);
                    break;

                // The overvoltage count is decoded as a 16-bit value, the same way as system
                // starts.
                case OVERVOLTAGE_COUNT_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MainsOvervoltageCount,
                        DriverValue = message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8 |
                                      message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB]
                    });
                    break;

                // Unknown addresses are ignored, including those that V2 passes down from its
                // default branch.
                default:
                    break;
            }
        }

        /// <summary>
        /// Decodes a two-byte module reading and converts it with the LED module's Beta and R
        /// rather than the driver's. V1 and V2 reach this code from different addresses.
        /// </summary>
        protected void HandleSingleValuesDataModuleMaxTemperature(CommunicationMessage message)
        {
            Int32 value;

            value = (message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8) | message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB];

            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MaximumRecordedLedModuleTemperature,
                DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                DriverValue = DiagnosticsUtility.ConvertNegativeTemperatures(value, LedModuleBeta, LedModuleR)
            });
        }

        /// <summary>
        /// The same decoding as the maximum, giving the minimum recorded LED-module temperature.
        /// </summary>
        protected void HandleSingleValuesDataModuleMinTemperature(CommunicationMessage message)
        {
            Int32 value;

            value = (message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8) | message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB];
            
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MinimumRecordedLedModuleTemperature,
                DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                DriverValue = DiagnosticsUtility.ConvertNegativeTemperatures(value, LedModuleBeta, LedModuleR)
            });
        }
    }

    #endregion
}
