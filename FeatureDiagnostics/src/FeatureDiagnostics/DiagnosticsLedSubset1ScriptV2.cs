/*
 * Adapts the V1 LED diagnostics script to a bank 0x2600 layout in which each driver temperature is
 * one byte. As a result the module temperatures and the overvoltage count sit lower, and a
 * lamp-on-cycles count occupies 0x16. The virtual reads are overridden with the new addresses.
 * System starts and the time values are still read by V1's non-virtual methods at V1's addresses.
 * Replies arrive at this class's HandleSingleValuesData, which matches the new addresses first and
 * passes any other address to V1's handler.
 */
using System;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

using DM = DeviceModels.TMA2911V1;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset1ScriptV2 : DiagnosticsLedSubset1ScriptV1
    {
        #region -- Constants --

        /// <summary>
        /// These private constants are separate from V1's, and V1 methods that are not overridden
        /// keep using V1's values.
        /// </summary>
        private const UInt16 DIAGNOSTICS_MB = 0x2600;

        private const Byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;
        /// <summary>
        /// Several values now mean something other than in V1: 0x10 was the driver minimum there
        /// and 0x16 the overvoltage count. The override must therefore claim them before falling
        /// back to base.
        /// </summary>
        private const Byte ABS_TEMP_DRIVER_MIN_ADDR = 0x0F;
        private const Byte ABS_TEMP_MODULE_MAX_ADDR = 0x10;
        private const Byte ABS_TEMP_MODULE_MIN_ADDR = 0x12;
        private const Byte OVERVOLTAGE_COUNT_ADDR = 0x14;
        private const Byte LAMP_ON_CYCLES_ADDR = 0x16;

        /// <summary>
        /// Offset subtracted from the one-byte driver reading: raw 80 gives 25 °C, raw 0 gives -55,
        /// and raw 255 gives 200.
        /// </summary>
        private const Int32 DRIVER_TEMPERATURE_CALCULATION = 55;
        #endregion
        #region -- Constructors --

        public DiagnosticsLedSubset1ScriptV2(ICommunicationManager commManager) : base (commManager)
        {

        }

        #endregion
        #region -- Methods --

	    /// <summary>
	    /// Issues seven reads per node: V1's six, with system starts still at 0x04 and the rest at
	    /// the overridden addresses, followed by the lamp-on-cycles read.
	    /// </summary>
	    protected override void ReadSingleValues(NetworkNode node)
        {
            base.ReadSingleValues(node);
            ReadLampOnCycles(node);
        }

        /// <summary>
        /// Reads the Driver's max absolute temperature
        /// </summary>
        /// <param name="node">Target node</param>
        protected override void ReadDriverMaxTemperature(NetworkNode node)
        {
            // Driver temperature reads use the lamp-failure request code, like the other reads in
            // this class.
            ReadMemoryBank(DiagnosticsLedSubset1ScriptV2.DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MAX_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Reads the Driver's min absolute temperature
        /// </summary>
        /// <param name="node">Target node</param>
        protected override void ReadDriverMinTemperature(NetworkNode node)
        {
            // The minimum sits at 0x0F, directly after the maximum, because each driver reading
            // now takes a single byte.
            ReadMemoryBank(DiagnosticsLedSubset1ScriptV2.DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MIN_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Reads the Module's max absolute temperature
        /// </summary>
        /// <param name="node">Target node</param>
        protected override void ReadModuleMaxTemperature(NetworkNode node)
        {
            ReadMemoryBank(DiagnosticsLedSubset1ScriptV2.DIAGNOSTICS_MB, ABS_TEMP_MODULE_MAX_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Reads the Module's min absolute temperature
        /// </summary>
        /// <param name="node">Target node</param>
        protected override void ReadModuleMinTemperature(NetworkNode node)
        {
            ReadMemoryBank(DiagnosticsLedSubset1ScriptV2.DIAGNOSTICS_MB, ABS_TEMP_MODULE_MIN_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Reads the mains overvoltage count.
        /// </summary>
        /// <param name="node">Target node</param>
        protected override void ReadOvervoltageCount(NetworkNode node)
        {
            ReadMemoryBank(DiagnosticsLedSubset1ScriptV2.DIAGNOSTICS_MB, OVERVOLTAGE_COUNT_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        /// <summary>
        /// Reads the lamp on cycles count.
        /// </summary>
        /// <param name="node">Target node</param>
        protected virtual void ReadLampOnCycles(NetworkNode node)
        {
            // Lamp-on cycles has no V1 counterpart, so only this class's handler decodes it.
            ReadMemoryBank(DiagnosticsLedSubset1ScriptV2.DIAGNOSTICS_MB, LAMP_ON_CYCLES_ADDR, DM.RequestLampFailureValues.REQUEST_LAMP_FAILURE, HandleSingleValuesData, node);
        }

        protected override void HandleSingleValuesData(CommunicationMessage message)
        {
            Int32 value;     // single value, different variables needed for 2 or 4byte values

            // This check runs before dispatch and runs again inside base for any address passed
            // down.
            if (!FeatureAvailable(message.Data))
            {
                return;
            }
            switch (message.Addr)
            {
                case ABS_TEMP_DRIVER_MAX_ADDR:
                    // Only the MSB byte is used, and its value minus 55 is stored directly,
                    // without the NTC conversion that V1 applies.
                    value = message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] - DRIVER_TEMPERATURE_CALCULATION;
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = value
                    });
                    break;

                case ABS_TEMP_DRIVER_MIN_ADDR:
                    value = message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] - DRIVER_TEMPERATURE_CALCULATION;
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = value
                    });
                    break;

                // Module temperatures keep V1's two-byte decoding and LED-module conversion; only
                // their addresses, 0x10 and 0x12, differ.
                case ABS_TEMP_MODULE_MAX_ADDR:
                    HandleSingleValuesDataModuleMaxTemperature(message);
                    break;

                case ABS_TEMP_MODULE_MIN_ADDR:
                    HandleSingleValuesDataModuleMinTemperature(message);
                    break;

                // A 16-bit count, now at 0x14.
                case OVERVOLTAGE_COUNT_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.MainsOvervoltageCount,
                        DriverValue = message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8 |
                                      message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB]
                    });
                    break;

                // A 16-bit count decoded the same way: MSB 0x00 and LSB 0x64 give 100 cycles.
                case LAMP_ON_CYCLES_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LampOnCyclesCount,
                        DriverValue = message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_MSB] << 8 |
                                      message.Data[DM.ResponseLampFailureValues.TMA_B_CDATA_LSB]
                    });
                    break;

                default:
                    // Among the reads these scripts send to this handler, only system starts at
                    // 0x04 reaches this branch, and V1 decodes it there.
                    base.HandleSingleValuesData(message);
                    break;
            }
        }

        #endregion
    }
}
