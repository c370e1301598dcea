/*
 * Reads LED diagnostics for a network node from memory bank 0x2700, replacing the addresses and
 * decoding used by the V1 script. Each Read method queues a memory-bank read, and the reply comes
 * back to HandleSingleValuesData or HandleBitValuesData. HandleSingleValuesData converts the raw
 * bytes according to the reply's address and appends a display entry to SingleDiagnosticsValues.
 * HandleBitValuesData lets the base class handle the reply first, then adds the light-reduction
 * flag. A reply whose data fails FeatureAvailable adds nothing here.
 */
using System.Collections;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset2ScriptV2:DiagnosticsLedSubset2ScriptV1
    {
        #region Constants
        private const ushort DIAGNOSTICS_MB = 0x2700;
        
        //SubSubSet 2
        private const byte DRIVER_TEMPERATURE_ADDR = 0x08;
        private const byte MODULE_TEMPERATURE_ADDR = 0x09;
        private const byte MODULE_DIMLEVEL_ADDR = 0x0B;
        private const byte DIAGNOSTIC_STATUS_ADDR = 0x0C;
        /// <summary>
        /// Offset subtracted from the raw driver-temperature byte. For example, a raw value of 80
        /// gives 25 °C.
        /// </summary>
        private const int DRIVER_TEMPERATURE_CALCULATION = 55;
        #endregion

        public DiagnosticsLedSubset2ScriptV2(ICommunicationManager commManager):
            base(commManager)
        {

        }
        /// <summary>
        /// LED voltage and current still use the base class's read methods. The remaining three
        /// reads use the addresses below.
        /// </summary>
        protected override void ReadSingleValues(NetworkNode node)
        {
            
            ReadLedVoltage(node);
            ReadLedCurrent(node);
            ReadDriverTemperature(node);
            ReadModuleTemperature(node);
            ReadModuleDimLevel(node);
        }
        protected override void ReadDriverTemperature(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, DRIVER_TEMPERATURE_ADDR, 1, HandleSingleValuesData, node);
        }
        protected override void ReadModuleTemperature(NetworkNode node)
        {
            // The module temperature spans two bytes, starting at 0x09, so it is read as one
            // value.
            base.ReadMemoryBank(DIAGNOSTICS_MB, MODULE_TEMPERATURE_ADDR, 2, HandleSingleValuesData, node);
        }
        protected override void ReadModuleDimLevel(NetworkNode node)
        {
            base.ReadMemoryBank(DIAGNOSTICS_MB, MODULE_DIMLEVEL_ADDR, 1, HandleSingleValuesData, node);
        }       
        protected override void ReadBitValues(NetworkNode node)
        {           
            // Two status bytes are requested, but only the first byte is decoded in this class.
            base.ReadMemoryBank(DIAGNOSTICS_MB, DIAGNOSTIC_STATUS_ADDR, 2, HandleBitValuesData, node);
        }
        protected override void HandleSingleValuesData(CommunicationMessage message)
        {
            // If the feature check fails, the reply is dropped and no entry is added.
            if (FeatureAvailable(message.Data))
            {                
                switch (message.Addr)
                {                    
                    case DRIVER_TEMPERATURE_ADDR:
                        // Byte minus 55, so the result ranges from -55 to 200.
                        long driverTemp =  message.Data[0]-DRIVER_TEMPERATURE_CALCULATION;
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.DriverTemperature,
                            DriverValue = driverTemp,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                        });
                        break;
                    case MODULE_TEMPERATURE_ADDR:
                        // Big-endian combination of the two bytes. For example, 0x01 and 0x2C give
                        // 300, which is then converted to a temperature using the module's beta
                        // and resistance values.
                        int adcValue = (message.Data[0] << 8) | message.Data[1];
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.LedModuleTemperature,
                            DriverValue = DiagnosticsUtility.ThermistorCalculation(adcValue, LedModuleBeta, LedModuleR),
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius
                        });
                        break;
                    case MODULE_DIMLEVEL_ADDR:
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue()
                        {
                            DisplayName = DiagnosticsTextResource.LedModuleDimLevel,
                            DriverValue = message.Data[0],
                             DisplayUnit = DiagnosticsTextResource.Unit.Percent
                        });
                        break;
                    default:
                        // Any other address, such as a reply to a read issued by the base class,
                        // is decoded by the base.
                        base.HandleSingleValuesData(message);
                        break;
                }                
            }
        }
        protected override void HandleBitValuesData(CommunicationMessage message)
        {
            // The base handling runs before the feature check, so its bit entries, if any, come
            // ahead of the one added below.
            base.HandleBitValuesData(message); //Need call to get extra bit field handling
            if (!FeatureAvailable(message.Data))
            {
                return;
            }
                       
            byte value = message.Data[0];
            // Bit 0 of a BitArray built from a byte is its least significant bit. For example,
            // 0x05 sets the flag to true.
            BitArray bits = new BitArray(new byte[1] { value });                
            BitDiagnosticsValues.Add
            (
                new BitDiagnosticsValue()
                {
                    DisplayName = DiagnosticsTextResource.DriverLightReductionActive,
                    DriverValue = bits[0]
                })
                ;
        }
    }
}
