/*
 * Extends the V2 LED diagnostics script with three values from memory bank 9728: the recorded
 * maximum and minimum driver temperatures and a four-byte lamp-on cycle count. ReadLampOnCycles
 * requests the cycle bytes with HandleSingleValuesData as the reply handler. That handler decodes
 * the three addresses it knows and passes every other address to the V2 handler. Replies that fail
 * the feature-availability check are dropped without reaching the base.
 */
using CommLayerInterface;
using NetworkLayout;
using Languages;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset1ScriptV3 : DiagnosticsLedSubset1ScriptV2
    {
        private const ushort DIAGNOSTICS_MB = 9728;

        private const byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;
        private const byte ABS_TEMP_DRIVER_MIN_ADDR = 0x0F;
        private const byte LAMP_ON_CYCLES_ADDR      = 0x16;

        /// <summary>
        /// Offset subtracted from the raw temperature byte: a stored 80 gives 80 − 55 = 25 °C, and
        /// a byte of 0 gives −55 °C.
        /// </summary>
        private const int DRIVER_TEMPERATURE_CALCULATION = 55;

        public DiagnosticsLedSubset1ScriptV3(CommLayer.ICommunicationManager commManager)
            : base(commManager)
        {
        }

        protected override void ReadLampOnCycles(NetworkNode node)
        {
            // Four bytes starting at 0x16 hold the cycle count, and the reply is decoded in the
            // LAMP_ON_CYCLES_ADDR case below.
            ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_CYCLES_ADDR, 4, HandleSingleValuesData, node);
        }

        protected override void HandleSingleValuesData(CommunicationMessage message)
        {
            if (FeatureAvailable(message.Data))
            {
                switch (message.Addr)
                {
                    case ABS_TEMP_DRIVER_MAX_ADDR:
                        var driverMaxTemp = message.Data[0];
                        // A byte of 0xFF marks the value as not recorded, so DriverValue is left
                        // null instead of showing 255 − 55 = 200 °C.
                        var driverMaxAvailable = (driverMaxTemp == 0xFF) == false;
                        var driverMaxValue = driverMaxTemp - DRIVER_TEMPERATURE_CALCULATION;
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                            DriverValue = driverMaxAvailable == false ? default(int?) : driverMaxValue
                        });
                        return;
                    case ABS_TEMP_DRIVER_MIN_ADDR:
                        var driverMinTemp = message.Data[0];
                        var driverMinAvailable = (driverMinTemp == 0xFF) == false;
                        var driverMinValue = driverMinTemp - DRIVER_TEMPERATURE_CALCULATION;
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                            DriverValue = driverMinAvailable == false ? default(int?) : driverMinValue
                        });
                        return;
                    case LAMP_ON_CYCLES_ADDR:
                        // The first byte pair forms the lower 16 bits and the second pair the
                        // upper 16 bits, each pair big-endian. For example, bytes 00 01 00 02 give
                        // low 1 and high 2, so the count is 0x20001 = 131073.
                        var driverLampLowByte = message.Data[0] << 8 | message.Data[1];
                        var driverLampHighByte = message.Data[2] << 8 | message.Data[3];
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.LampOnCyclesCount,
                            DriverValue = driverLampHighByte << 16 | driverLampLowByte
                        });
                        return;
                }

                // This is reached only for addresses not handled above, so the V2 handler can
                // decode the values it reads itself.
                base.HandleSingleValuesData(message);
            }
        }
    }
}
