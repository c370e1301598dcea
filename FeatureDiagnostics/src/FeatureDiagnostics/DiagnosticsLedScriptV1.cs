/*
 * Reads LED driver diagnostics from one device memory bank and turns the raw bytes into display
 * entries. ReadSpecificDiagnostics queues a fixed series of read steps for a node. Each
 * ReadMemoryBank call names an address, a byte count and the handler that receives the reply. The
 * handlers pick the entry by message.Addr, decode big-endian words, convert NTC readings to
 * Celsius where needed, and append to the base-class lists SingleDiagnosticsValues,
 * TimeDiagnosticsValues, BitDiagnosticsValues and ListDiagnosticsValues. Every handler first
 * checks FeatureAvailable on the reply data and adds nothing when that check fails.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;
namespace FeatureDiagnostics
{
	public class DiagnosticsLedScriptV1 : DiagnosticsScript
	{
		/// <summary>
		/// The only memory bank this script reads. UsedMemoryBanks reports it, and every
		/// ReadMemoryBank call in this class passes it.
		/// </summary>
		private const ushort DIAGNOSTICS_MB = 53005;

		/// <summary>
		/// Byte offsets inside that bank, laid out back to back by the read lengths used below:
		/// 0x04 takes two bytes, 0x06 and 0x0A take four each, so 0x0E follows 0x0A + 4.
		/// </summary>
		private const byte SYSTEM_STARTS_ADDR = 0x04;

		private const byte SYSTEM_ON_TIME_ADDR = 0x06;

		private const byte LAMP_ON_TIME_ADDR = 0x0A;

		private const byte ABS_TEMP_DRIVER_MAX_ADDR = 0x0E;

		private const byte ABS_TEMP_DRIVER_MIN_ADDR = 0x10;

		private const byte ABS_TEMP_MODULE_MAX_ADDR = 0x12;

		private const byte ABS_TEMP_MODULE_MIN_ADDR = 0x14;

		private const byte OVERVOLTAGE_COUNT_ADDR = 0x16;

		private const byte LED_VOLTAGE_ADDR = 0x18;

		private const byte LED_CURRENT_ADDR = 0x1A;

		private const byte DRIVER_TEMPERATURE_ADDR = 0x1C;

		private const byte MODULE_TEMPERATURE_ADDR = 0x1E;

		private const byte MODULE_DIMLEVEL_ADDR = 0x20;

		private const byte DIAGNOSTIC_STATUS_ADDR = 0x21;

		/// <summary>
		/// The histogram blocks are contiguous too: 0x23 + 24 = 0x3B, 0x3B + 12 = 0x47, 0x47 + 12 =
		/// 0x53, 0x53 + 24 = 0x6B and 0x6B + 16 = 0x7B. These sums match the lengths passed in
		/// ReadHistogramValues, so changing one length without moving the next address makes the
		/// reads overlap.
		/// </summary>
		private const byte HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR = 0x23;

		private const byte HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR = 0x3B;

		private const byte HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR = 0x47;

		private const byte HISTOGRAM_LED_CURRENT_BINS_ADDR = 0x53;

		private const byte HISTOGRAM_LED_VOLTAGE_BINS_ADDR = 0x6B;

		private const byte HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR = 0x7B;

		/// <summary>
		/// Fallback beta and resistance for the steady-state module temperature histogram. They are
		/// used only when LedModuleBeta or LedModuleR is zero.
		/// </summary>
		private const int BETA_VALUE = 3700;

		private const int RESISTANCE_VALUE = 15000;

		public DiagnosticsLedScriptV1(ICommunicationManager commManager) : base(commManager) { }

		public override List<ushort> UsedMemoryBanks()
		{
			return new List<ushort> { DIAGNOSTICS_MB };
		}

		/// <summary>
		/// Queues the six read steps in a fixed order. ReadDeviceProperties and
		/// ReadNtcCharacteristics come before the value reads, and the histogram reads come last.
		/// QueueActions also receives the DiagnosticsLed feature values and the Read status for
		/// this node.
		/// </summary>
		protected override void ReadSpecificDiagnostics(NetworkNode node)
		{
            List<Action> actionsList = new List<Action>
            {
                () => ReadDeviceProperties(node),
                () => ReadNtcCharacteristics(node),
                () => ReadSingleValues(node),
                () => ReadTimeValues(node),
                () => ReadBitValues(node),
                () => ReadHistogramValues(node)
            };
            QueueActions(actionsList, FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.Read, node);
        }

		/// <summary>
		/// Issues eleven reads whose replies all go to HandleSingleValuesData. That handler tells
		/// them apart only by the address in the message, so each address here needs a matching
		/// case there or in HandleAbsTemperatureSingleValuesData. Dim level is the only one-byte
		/// read.
		/// </summary>
		protected void ReadSingleValues(NetworkNode node)
		{
			ReadMemoryBank(DIAGNOSTICS_MB, LED_VOLTAGE_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, MODULE_DIMLEVEL_ADDR, 1, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, LED_CURRENT_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, DRIVER_TEMPERATURE_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, MODULE_TEMPERATURE_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MAX_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_DRIVER_MIN_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MAX_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, ABS_TEMP_MODULE_MIN_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_STARTS_ADDR, 2, this.HandleSingleValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, OVERVOLTAGE_COUNT_ADDR, 2, this.HandleSingleValuesData, node);
		}

		/// <summary>
		/// Both on-time counters are four bytes long, and HandleTimeValuesData joins each into one
		/// unsigned 32-bit value.
		/// </summary>
		protected void ReadTimeValues(NetworkNode node)
		{
			ReadMemoryBank(DIAGNOSTICS_MB, SYSTEM_ON_TIME_ADDR, 4, this.HandleTimeValuesData, node);
			ReadMemoryBank(DIAGNOSTICS_MB, LAMP_ON_TIME_ADDR, 4, this.HandleTimeValuesData, node);
		}

		protected void ReadBitValues(NetworkNode node)
		{
			ReadMemoryBank(DIAGNOSTICS_MB, DIAGNOSTIC_STATUS_ADDR, 2, this.HandleBitValuesData, node);
		}

		/// <summary>
		/// Each histogram has its own handler. Each byte count equals the product of the two
		/// numbers that handler passes to CreateHistogramItems: 16 = 4 × 4 for LED voltage, 24 = 6
		/// × 4 for the other 24-byte reads, and 12 = 6 × 2 for the two steady-state temperature
		/// reads.
		/// </summary>
		protected void ReadHistogramValues(NetworkNode node)
		{
			ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_LED_VOLTAGE_BINS_ADDR, 16, this.HandleHistogramLedVoltage, node);
			ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_LED_CURRENT_BINS_ADDR, 24, this.HandleHistogramLedCurrent, node);
			ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_DRIVER_TEMP_STARTUP_BINS_ADDR, 24, this.HandleHistogramDriverTempStartUp, node);
			ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_MODULE_TEMP_STEADY_STATE_BINS_ADDR, 12, this.HandleHistogramModuleTempSteadyState, node);
			ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_DRIVER_TEMP_STEADY_STATE_BINS_ADDR, 12, this.HandleHistogramDriverTempSteadyState, node);
			ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_MAINS_VOLTAGE_BINS_ADDR, 24, this.HandleHistogramMainVoltage, node);
		}

		/// <summary>
		/// Replies from any address other than the two on-time fields add nothing.
		/// </summary>
		protected void HandleTimeValuesData(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
                if (message.Addr == SYSTEM_ON_TIME_ADDR)
                {
                    // The value is big-endian, with Data[0] as the most significant byte, so bytes
                    // 00 01 00 2C give 65536 + 44 = 65580. Casting each byte to uint before
                    // shifting keeps a first byte of 0x80 or more from producing a negative int.
                    uint data = ((uint)message.Data[0] << 24) | ((uint)message.Data[1] << 16) | ((uint)message.Data[2] << 8) | message.Data[3];
                    TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
                    {
                        DisplayName = DiagnosticsTextResource.SystemOnTime,
                        DisplayUnit = DiagnosticsTextResource.Unit.Time,
                        DriverValue = data
                    });
                }
                else if (message.Addr == LAMP_ON_TIME_ADDR)
				{
					uint data = ((uint)message.Data[0] << 24) | ((uint)message.Data[1] << 16) | ((uint)message.Data[2] << 8) | message.Data[3];
					TimeDiagnosticsValues.Add(new TimeDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.ModuleOnTime,
						DisplayUnit = DiagnosticsTextResource.Unit.Time,
						DriverValue = data
					});
				}
			}
		}

		/// <summary>
		/// Two-byte readings are decoded as big-endian unsigned values from 0 to 65535; for
		/// example, bytes 0x01 0x2C give 300. Counts, voltage and current are stored raw, while the
		/// two live temperatures go through the NTC conversion. Each matched case returns right
		/// after adding its entry.
		/// </summary>
		protected void HandleSingleValuesData(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
				switch (message.Addr)
				{
				case SYSTEM_STARTS_ADDR:
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.SystemStarts,
						DriverValue = (message.Data[0] << 8) | message.Data[1]
					});
					return;
				case OVERVOLTAGE_COUNT_ADDR:
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.MainsOvervoltageCount,
						DriverValue = (message.Data[0] << 8) | message.Data[1]
					});
					return;
				case LED_VOLTAGE_ADDR:
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.LedModuleVoltage,
						DisplayUnit = DiagnosticsTextResource.Unit.Volts,
						DriverValue = (message.Data[0] << 8) | message.Data[1]
					});
					return;
				case LED_CURRENT_ADDR:
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.LedModuleCurrent,
						DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
						DriverValue = (message.Data[0] << 8) | message.Data[1]
					});
					return;
				// The raw word is an NTC reading that ThermistorCalculation converts with the driver's beta and
				// resistance; a null result is kept as a null value, not dropped.
				case DRIVER_TEMPERATURE_ADDR:
				{
					int data = (message.Data[0] << 8) | message.Data[1];
					int? temperature = DiagnosticsUtility.ThermistorCalculation(data, DriverBeta, DriverR);
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.DriverTemperature,
						DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
						DriverValue = temperature.HasValue ? temperature.Value : null
					});
					return;
				}
				case MODULE_TEMPERATURE_ADDR:
				{
					int data = (message.Data[0] << 8) | message.Data[1];
					// Here the module beta and resistance are plain ints wrapped into int?, so a
					// zero value is passed on as zero. Only the steady-state module histogram
					// handler substitutes the fallback constants.
					int? temperature = DiagnosticsUtility.ThermistorCalculation(data, new int?(LedModuleBeta), new int?(LedModuleR));
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.LedModuleTemperature,
						DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
						DriverValue = temperature.HasValue ? temperature.Value : null
					});
					return;
				}
				// Dim level comes from a one-byte read, so only Data[0] is used. The raw byte, 0
				// to 255, is stored unchanged with a percent unit.
				case MODULE_DIMLEVEL_ADDR:
					SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.LedModuleDimLevel,
						DisplayUnit = DiagnosticsTextResource.Unit.Percent,
						DriverValue = message.Data[0]
					});
					return;
				}
				// Reached only when no case above matched. The four absolute minimum and maximum
				// temperature addresses have no case here, so they fall through to this call,
				// which checks FeatureAvailable again and ignores any other address.
				this.HandleAbsTemperatureSingleValuesData(message);
			}
		}

		/// <summary>
		/// Decodes the recorded temperature extremes. Driver extremes use DriverBeta and DriverR,
		/// and module extremes use LedModuleBeta and LedModuleR. A conversion that returns null
		/// still adds an entry, with a null value.
		/// </summary>
		protected void HandleAbsTemperatureSingleValuesData(CommunicationMessage message)
		{
            if (FeatureAvailable(message.Data))
            {
                byte msgAddr = message.Addr;
                switch (msgAddr)
                {
                    case ABS_TEMP_DRIVER_MAX_ADDR:
                    {
                        int data = (message.Data[0] << 8) | message.Data[1];
                        int? temperature = DiagnosticsUtility.ThermistorCalculation(data, DriverBeta, DriverR);
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.MaximumRecordedDriverTemperature,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                            DriverValue = temperature.HasValue ? temperature.Value : null
                        });
                        return;
                    }
                    case ABS_TEMP_DRIVER_MIN_ADDR:
                    {
                        int data = (message.Data[0] << 8) | message.Data[1];
                        int? temperature = DiagnosticsUtility.ThermistorCalculation(data, DriverBeta, DriverR);
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.MinimumRecordedDriverTemperature,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                            DriverValue = temperature.HasValue ? temperature.Value : null
                        });
                        return;
                    }
                    case ABS_TEMP_MODULE_MAX_ADDR:
                    {
                        int data = (message.Data[0] << 8) | message.Data[1];
                        int? temperature = DiagnosticsUtility.ThermistorCalculation(data, new int?(LedModuleBeta), new int?(LedModuleR));
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.MaximumRecordedLedModuleTemperature,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                            DriverValue = temperature.HasValue ? temperature.Value : null
                        });
                        return;
                    }
                    case ABS_TEMP_MODULE_MIN_ADDR:
                    {
                        int data = (message.Data[0] << 8) | message.Data[1];
                        int? temperature = DiagnosticsUtility.ThermistorCalculation(data, new int?(LedModuleBeta), new int?(LedModuleR));
                        SingleDiagnosticsValues.Add(new SingleDiagnosticsValue
                        {
                            DisplayName = DiagnosticsTextResource.MinimumRecordedLedModuleTemperature,
                            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
                            DriverValue = temperature.HasValue ? temperature.Value : null
                        });
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Reads only the low byte, Data[1], of the two-byte status word; the high byte is ignored.
		/// Like the other handlers, it adds nothing unless FeatureAvailable passes.
		/// </summary>
		protected void HandleBitValuesData(CommunicationMessage message)
		{
			if (!FeatureAvailable(message.Data))
			{
				return;
			}
			byte data = message.Data[1];
			// BitArray numbers bits from the least significant end. For a status byte of 0x05,
			// bits 0 and 2 are set, so ShortCircuit and ModuleNtcMissing read true and the other
			// six flags read false. All eight entries are added on every reply that passes
			// FeatureAvailable.
			BitArray bitArray = new BitArray(new byte[]
			{
				data
			});
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ShortCircuit,
                DriverValue = bitArray[0]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.OpenCircuit,
                DriverValue = bitArray[1]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ModuleNtcMissing,
                DriverValue = bitArray[2]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ModuleLightReductionActive,
                DriverValue = bitArray[3]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.ModuleTemperatureTooHigh,
                DriverValue = bitArray[4]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MainsTooHigh,
                DriverValue = bitArray[5]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.MainsTooLow,
                DriverValue = bitArray[6]
            });
            BitDiagnosticsValues.Add(new BitDiagnosticsValue
            {
                DisplayName = DiagnosticsTextResource.StartFadeUpActive,
                DriverValue = bitArray[7]
            });
        }

		protected void HandleHistogramDriverTempStartUp(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
				// Bin sets up to 3 use the ranges as returned. Larger set numbers have their
				// ranges converted to Celsius with DriverBeta and DriverR. The 24-byte reply is
				// passed to CreateHistogramItems with 6 and 4.
				List<HistogramBinRange> binRanges = (base.DiagnosticsBinSetNumber <= 3) ? DiagnosticsUtility.GetLedDriverStartupHistogramRanges(base.DiagnosticsBinSetNumber, false) : DiagnosticsUtility.ConvertBinRangesToCelsius(DiagnosticsUtility.GetLedDriverStartupHistogramRanges(base.DiagnosticsBinSetNumber, false), DriverBeta, DriverR);
				ListDiagnosticsValue message2 = new ListDiagnosticsValue
				{
					DisplayName = DiagnosticsTextResource.StartupDriverTemperatureHistogram,
					DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
					ListItems = CreateHistogramItems(message.Data, 6, 4, binRanges)
				};
				ListDiagnosticsValues.Add(message2);
			}
		}

		protected void HandleHistogramModuleTempSteadyState(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
				// Bin set 2 has no steady-state module histogram here. The handler returns without
				// adding an entry, although the 12 bytes were still read.
				if (base.DiagnosticsBinSetNumber == 2)
				{
					return;
				}
				// For bin sets above 3, the conversion uses the module NTC values and substitutes
				// 3700 for a zero beta and 15000 for a zero resistance. So a module with
				// LedModuleBeta 0 and LedModuleR 0 converts with 3700 and 15000, while a nonzero
				// value is used as it is.
				List<HistogramBinRange> binRanges = (base.DiagnosticsBinSetNumber <= 3) ? DiagnosticsUtility.GetLedSteadyModuleTemperatureHistogramRanges(base.DiagnosticsBinSetNumber, false) : DiagnosticsUtility.ConvertBinRangesToCelsius(DiagnosticsUtility.GetLedSteadyModuleTemperatureHistogramRanges(base.DiagnosticsBinSetNumber, false), new int?((LedModuleBeta != 0) ? LedModuleBeta : BETA_VALUE), new int?((LedModuleR != 0) ? LedModuleR : RESISTANCE_VALUE));
				ListDiagnosticsValue message2 = new ListDiagnosticsValue
				{
					DisplayName = DiagnosticsTextResource.SteadyStateLedModuleTemperatureHistogram,
					DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
					ListItems = CreateHistogramItems(message.Data, 6, 2, binRanges)
				};
				ListDiagnosticsValues.Add(message2);
			}
		}

		protected void HandleHistogramDriverTempSteadyState(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
				// Follows the same bin-set rule as the startup histogram, using the steady-state
				// driver ranges and passing 6 and 2 for the 12-byte reply.
				List<HistogramBinRange> binRanges = (base.DiagnosticsBinSetNumber <= 3) ? DiagnosticsUtility.GetLedDriverSteadyHistogramRanges(base.DiagnosticsBinSetNumber, false) : DiagnosticsUtility.ConvertBinRangesToCelsius(DiagnosticsUtility.GetLedDriverSteadyHistogramRanges(base.DiagnosticsBinSetNumber, false), DriverBeta, DriverR);
				ListDiagnosticsValue message2 = new ListDiagnosticsValue
				{
					DisplayName = DiagnosticsTextResource.SteadyStateDriverTemperatureHistogram,
					DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
					ListItems = CreateHistogramItems(message.Data, 6, 2, binRanges)
				};
				ListDiagnosticsValues.Add(message2);
			}
		}

		protected void HandleHistogramLedCurrent(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
                // The current histogram is added only when the base class allows it. Its ranges
                // come from the bin-set number and MaximumNominalCurrent, and no temperature
                // conversion applies.
                if (base.CanCreateLedCurrentHistogram)
				{
					List<HistogramBinRange> binRanges = DiagnosticsUtility.GetLedCurrentHistogramRanges(base.DiagnosticsBinSetNumber, MaximumNominalCurrent);
					ListDiagnosticsValue message2 = new ListDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.LedModuleCurrentHistogram,
						DisplayUnit = DiagnosticsTextResource.Unit.MilliAmps,
						ListItems = CreateHistogramItems(message.Data, 6, 4, binRanges)
					};
					ListDiagnosticsValues.Add(message2);
				}
			}
		}

		protected void HandleHistogramLedVoltage(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
				// The voltage histogram uses the same kind of gate. Its ranges come from
				// MaximumLedVoltage, and it is the only histogram here whose first count passed to
				// CreateHistogramItems is 4 rather than 6.
				if (base.CanCreateLedVoltageHistogram)
				{
					List<HistogramBinRange> binRanges = DiagnosticsUtility.GetLedVoltageHistogramRanges(base.DiagnosticsBinSetNumber, MaximumLedVoltage);
					ListDiagnosticsValue message2 = new ListDiagnosticsValue
					{
						DisplayName = DiagnosticsTextResource.LampVoltageHistogram,
						DisplayUnit = DiagnosticsTextResource.Unit.Volts,
						ListItems = CreateHistogramItems(message.Data, 4, 4, binRanges)
					};
					ListDiagnosticsValues.Add(message2);
				}
			}
		}

		protected void HandleHistogramMainVoltage(CommunicationMessage message)
		{
			if (FeatureAvailable(message.Data))
			{
				// Apart from the bin-set number, all five other range arguments are passed as
				// zero. No availability flag is checked, so this histogram is added whenever
				// FeatureAvailable passes.
				List<HistogramBinRange> messageBins = DiagnosticsUtility.GetMainsVoltageHistogramRanges(base.DiagnosticsBinSetNumber, 0, 0, 0, 0, 0);
				ListDiagnosticsValue message2 = new ListDiagnosticsValue
				{
					DisplayName = DiagnosticsTextResource.MainsVoltageHistogram,
					DisplayUnit = DiagnosticsTextResource.Unit.Volts,
					ListItems = CreateHistogramItems(message.Data, 6, 4, messageBins)
				};
				ListDiagnosticsValues.Add(message2);
			}
		}
	}
}
