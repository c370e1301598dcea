/*
 * Reads LED diagnostics from a single memory bank, 9984, and turns the replies into display
 * entries. ReadSpecificDiagnostics queues three steps under the DiagnosticsLed feature set: NTC
 * characteristics, the single values and the status bits. Each read step asks for a byte range and
 * names the handler that decodes the reply. HandleSingleValuesData picks the value by the reply's
 * address and appends it to SingleDiagnosticsValues, while HandleBitValuesData splits one status
 * byte into eight flags in BitDiagnosticsValues. The two temperatures use DriverBeta, DriverR,
 * LedModuleBeta and LedModuleR, which this class only reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Languages;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset2ScriptV1 : DiagnosticsScript
    {
        private const ushort DIAGNOSTICS_MB = 9984;

        /// <summary>
        /// The addresses lay out the bank: two bytes each for voltage (0x04), current (0x06),
        /// driver temperature (0x08) and module temperature (0x0A), one dim-level byte at 0x0C,
        /// then two status bytes from 0x0D.
        /// </summary>
        private const byte LED_VOLTAGE_ADDR = 0x04;
        private const byte LED_CURRENT_ADDR = 0x06;

        private const byte DRIVER_TEMPERATURE_ADDR = 0x08;
        private const byte MODULE_TEMPERATURE_ADDR = 0x0A;
        private const byte MODULE_DIMLEVEL_ADDR = 0x0C;
        private const byte DIAGNOSTIC_STATUS_ADDR = 0x0D;

        public DiagnosticsLedSubset2ScriptV1(CommLayer.ICommunicationManager commManager)
            : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            // Only this one bank is reported as used by the script.
            return new List<ushort> { DIAGNOSTICS_MB };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The NTC characteristics are listed first, ahead of the single values whose
            // temperature conversion uses them.
            List<Action> actions = new List<Action>()
            {
                () => ReadNtcCharacteristics(node),
                () => ReadSingleValues(node),
                () => ReadBitValues(node)
            };

            // The steps are handed over with the DiagnosticsLed feature values and the Ready
            // status instead of being run directly here.
            QueueActions(actions, FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.Ready, node); 
        }

        protected virtual void ReadSingleValues(NetworkNode node)
        {
            // Each call is a separate memory-bank read with its own reply, and all five use
            // HandleSingleValuesData, which tells them apart by address.
            ReadLedVoltage(node);
            ReadLedCurrent(node);
            ReadDriverTemperature(node);
            ReadModuleTemperature(node);
            ReadModuleDimLevel(node);
        }

        protected void ReadLedVoltage(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, LED_VOLTAGE_ADDR, 2, HandleSingleValuesData, node);
        }

        protected void ReadLedCurrent(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, LED_CURRENT_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadDriverTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, DRIVER_TEMPERATURE_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleTemperature(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, MODULE_TEMPERATURE_ADDR, 2, HandleSingleValuesData, node);
        }

        protected virtual void ReadModuleDimLevel(NetworkNode node)
        {
            // The dim level is a single byte, unlike the two-byte values above.
            ReadMemoryBank(DIAGNOSTICS_MB, MODULE_DIMLEVEL_ADDR, 1, HandleSingleValuesData, node);
        }

        protected virtual void ReadBitValues(NetworkNode node)
        {
            // Two bytes are requested, but HandleBitValuesData decodes only the second one.
            ReadMemoryBank(DIAGNOSTICS_MB, DIAGNOSTIC_STATUS_ADDR, 2, HandleBitValuesData, node);
        }

        protected virtual void HandleSingleValuesData(CommunicationMessage message)
        {
            // Replies that fail the availability check add no entry at all.
            if(!FeatureAvailable(message.Data))
            {
                return;
            }

            // An address outside the five cases below falls through the switch and adds nothing.
            switch (message.Addr)
            {
                // Voltage and current are big-endian 16-bit values passed through unscaled, so
                // bytes 0x01 0x2C give 300.
                case LED_VOLTAGE_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleVoltage,
                        DisplayUnit = DiagnosticsTextResource.Unit.Volts,
                        DriverValue = message.Data[0] << 8 | message.Data[1],
                    });
                    return;
                case LED_CURRENT_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleCurrent,
                        DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
                        DriverValue = message.Data[0] << 8 | message.Data[1],
                    });
                    return;
                case DRIVER_TEMPERATURE_ADDR:
                    // This is the raw NTC reading; ThermistorCalculation converts it to degrees using the driver NTC
                    // parameters read earlier.
                    var driverVariable = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.DriverTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.ThermistorCalculation(driverVariable, DriverBeta, DriverR)
                    });
                    return;
                case MODULE_TEMPERATURE_ADDR:
                    // This uses the same conversion as the driver temperature, but with the LED
                    // module's NTC parameters.
                    var moduleVariable = message.Data[0] << 8 | message.Data[1];
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleTemperature,
                        DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                        DriverValue = DiagnosticsUtility.ThermistorCalculation(moduleVariable, LedModuleBeta, LedModuleR)
                    });
                    return;
                // The raw byte is shown as the percentage, with no scaling.
                case MODULE_DIMLEVEL_ADDR:
                    SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.LedModuleDimLevel,
                        DisplayUnit = DiagnosticsTextResource.Unit.Percent,
                        DriverValue = message.Data[0]
                    });
                    return;
            }
        }

        /// <summary>
        /// Like the single values, nothing is added unless the feature-availability check passes;
        /// Data must hold at least two bytes.
        /// </summary>
        protected virtual void HandleBitValuesData(CommunicationMessage message)
        {
            if (!FeatureAvailable(message.Data))
            {
                return;
            }

            // BitArray indexes bits from the least significant, so index 0 is bit 0 of the second
            // data byte; the first byte is never read.
            var lowByteBitArray = new BitArray(new byte[] { message.Data[1] });

            // The eight flags are added in bit order. A status byte of 0x05 sets short circuit
            // (bit 0) and module NTC missing (bit 2) and leaves the other six false.
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ShortCircuit,
                DriverValue = lowByteBitArray[0]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.OpenCircuit,
                DriverValue = lowByteBitArray[1]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ModuleNtcMissing,
                DriverValue = lowByteBitArray[2]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ModuleLightReductionActive,
                DriverValue = lowByteBitArray[3]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ModuleTemperatureTooHigh,
                DriverValue = lowByteBitArray[4]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MainsTooHigh,
                DriverValue = lowByteBitArray[5]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MainsTooLow,
                DriverValue = lowByteBitArray[6]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.StartFadeUpActive,
                DriverValue = lowByteBitArray[7]
            });
        }
    }
}
