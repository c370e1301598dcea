/*
 * Reads one block of light-source diagnostics from a node and turns it into display entries.
 * OnReload queues a delegate that calls RequestDiagnosticsRead for the node. That method reads a
 * fixed range from a single memory bank and hands ParseDiagnostics to ReadMemoryBank as the
 * callback. ParseDiagnostics then decodes the response bytes into typed diagnostic values and
 * appends them to the inherited DiagnosticsValues list. Every byte index, shift amount and display
 * setting in the parser comes from ConstantDecoder.rm.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureDiagnostics;
using NetworkLayout;
using Utility;

internal class LightSourceDiagnostics : DiagnosticsScriptBase
{
    /// <summary>
    /// The bank that RequestDiagnosticsRead reads is the same bank that UsedMemoryBanks reports, so
    /// changing this value changes both.
    /// </summary>
    private const ushort DIAGNOSTICS_MB = 52736;
    /// <summary>
    /// This start address and the byte count below are passed unchanged to ReadMemoryBank. Every
    /// message.Data index used in ParseDiagnostics has to fall inside what that read returns.
    /// </summary>
    private const byte LIGHT_SOURCE_START_ADDRESS = 4;
    private const int NUMBER_OF_BYTES_TO_READ = 29;

    public LightSourceDiagnostics(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Each call builds a new list holding this class's single memory bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
               {
                   DIAGNOSTICS_MB
               };
    }

    /// <summary>
    /// Nothing is read here. The lambda captures node, and the read starts only when the queued
    /// delegate runs. The feature-set values, the status cast from ConstantDecoder.rm(52) and the
    /// node are passed to QueueAction along with the delegate.
    /// </summary>
    protected override void OnReload(NetworkNode node)
    {
        QueueAction(
            () => RequestDiagnosticsRead(node),
            FeatureSet.DiiADiagnosticsLightSource.Values,
            (ReadWriteStatus)ConstantDecoder.rm(52),
            node);
    }

    /// <summary>
    /// ParseDiagnostics is passed as a callback, not called here. It runs only when ReadMemoryBank
    /// delivers its response message.
    /// </summary>
    protected void RequestDiagnosticsRead(NetworkNode node)
    {
        ReadMemoryBank(
            DIAGNOSTICS_MB,
            LIGHT_SOURCE_START_ADDRESS,
            NUMBER_OF_BYTES_TO_READ,
            ParseDiagnostics,
            node);
    }

    /// <summary>
    /// Entries are appended in a fixed order, which is the order they end up in DiagnosticsValues.
    /// Nothing here clears the list first. If message.Data is shorter than any decoded index, the
    /// indexing throws IndexOutOfRangeException partway through, and the entries already added stay
    /// in the list.
    /// </summary>
    protected void ParseDiagnostics(CommunicationMessage message)
    {
        // Each operand is a byte shifted by an int, so C# promotes it to int. The three bytes are
        // then merged with bitwise OR into a single int value.
        DiagnosticsValues.Add(new SingleDiagnosticsValue
        {
            DisplayName = DiagnosticsTextResource.LightSourceStartCounterResettable,
            DriverValue = (message.Data[ConstantDecoder.rm(0)] << ConstantDecoder.rm(56)) | (message.Data[ConstantDecoder.rm(3)] << ConstantDecoder.rm(57)) | message.Data[ConstantDecoder.rm(52)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new SingleDiagnosticsValue
        {
            DisplayName = DiagnosticsTextResource.LightSourceStartCounter,
            DriverValue = (message.Data[ConstantDecoder.rm(53)] << ConstantDecoder.rm(56)) | (message.Data[ConstantDecoder.rm(58)] << ConstantDecoder.rm(57)) | message.Data[ConstantDecoder.rm(59)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // The uint casts make the shifts and ORs of the four bytes run in unsigned arithmetic.
        // Without them, a shift that reaches the top bit of an int could give a negative value.
        DiagnosticsValues.Add(new TimeDiagnosticsValue
        {
            DisplayName = DiagnosticsTextResource.LightSourceOnTimeResettable,
            DisplayUnit = DiagnosticsTextResource.Unit.Seconds,
            DriverValue = ((uint)message.Data[ConstantDecoder.rm(60)] << ConstantDecoder.rm(55)) | ((uint)message.Data[ConstantDecoder.rm(61)] << ConstantDecoder.rm(56)) | ((uint)message.Data[ConstantDecoder.rm(57)] << ConstantDecoder.rm(57)) | message.Data[ConstantDecoder.rm(62)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new TimeDiagnosticsValue
        {
            DisplayName = DiagnosticsTextResource.LightSourceOnTime,
            DisplayUnit = DiagnosticsTextResource.Unit.Seconds,
            DriverValue = ((uint)message.Data[ConstantDecoder.rm(63)] << ConstantDecoder.rm(55)) | ((uint)message.Data[ConstantDecoder.rm(64)] << ConstantDecoder.rm(56)) | ((uint)message.Data[ConstantDecoder.rm(65)] << ConstantDecoder.rm(57)) | message.Data[ConstantDecoder.rm(66)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // DriverValue holds only the raw two-byte value. The scaling factor and the number of
        // decimal digits are stored next to it and govern only how it is displayed.
        DiagnosticsValues.Add(new SingleDiagnosticsValue
        {
            DisplayName = DiagnosticsTextResource.LightSourceVoltage,
            DriverValue = (message.Data[ConstantDecoder.rm(67)] << ConstantDecoder.rm(57)) | message.Data[ConstantDecoder.rm(68)],
            DisplayUnit = DiagnosticsTextResource.Unit.Volts,
            DisplayValueScalingFactor = ConstantDecoder.rm(63),
            DisplayNumberOfDecimalDigits = ConstantDecoder.rm(3),
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // The current value uses the same two-byte layout as the voltage above, but takes its own
        // scaling factor and decimal-digit count.
        DiagnosticsValues.Add(new SingleDiagnosticsValue
        {
            DisplayName = DiagnosticsTextResource.LightSourceCurrent,
            DriverValue = (message.Data[ConstantDecoder.rm(56)] << ConstantDecoder.rm(57)) | message.Data[ConstantDecoder.rm(69)],
            DisplayUnit = DiagnosticsTextResource.Unit.Amperes,
            DisplayValueScalingFactor = ConstantDecoder.rm(140),
            DisplayNumberOfDecimalDigits = ConstantDecoder.rm(53),
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // The failure state is stored as the raw byte, with no masking or conversion.
        DiagnosticsValues.Add(new StatusDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceOverallFailureCondition,
            Status = message.Data[ConstantDecoder.rm(71)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // DriverValue and Counter take the same byte, so change both indices together.
        DiagnosticsValues.Add(new CounterDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceOverallFailureConditionCounter,
            DriverValue = message.Data[ConstantDecoder.rm(97)],
            Counter = message.Data[ConstantDecoder.rm(97)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // The short-circuit, open-circuit, thermal de-rating and thermal shutdown entries that
        // follow each come as a pair. A StatusDiagnosticsValue is followed by a
        // CounterDiagnosticsValue, and the counter reads one byte into both DriverValue and
        // Counter.
        DiagnosticsValues.Add(new StatusDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceShortCircuit,
            Status = message.Data[ConstantDecoder.rm(76)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new CounterDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceShortCircuitCounter,
            DriverValue = message.Data[ConstantDecoder.rm(98)],
            Counter = message.Data[ConstantDecoder.rm(98)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new StatusDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceOpenCircuit,
            Status = message.Data[ConstantDecoder.rm(77)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new CounterDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceOpenCircuitCounter,
            DriverValue = message.Data[ConstantDecoder.rm(1)],
            Counter = message.Data[ConstantDecoder.rm(1)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new StatusDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceThermalDeRating,
            Status = message.Data[ConstantDecoder.rm(55)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new CounterDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceThermalDeRatingCounter,
            DriverValue = message.Data[ConstantDecoder.rm(99)],
            Counter = message.Data[ConstantDecoder.rm(99)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new StatusDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceThermalShutdown,
            Status = message.Data[ConstantDecoder.rm(74)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        DiagnosticsValues.Add(new CounterDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceThermalShutdownCounter,
            DriverValue = message.Data[ConstantDecoder.rm(100)],
            Counter = message.Data[ConstantDecoder.rm(100)],
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });

        // The temperature also uses the counter type with a single byte in both fields. Here a
        // DisplayValueOffset and a degrees-Celsius unit adjust how the raw byte is shown.
        DiagnosticsValues.Add(new CounterDiagnosticsValue<byte>
        {
            DisplayName = DiagnosticsTextResource.LightSourceTemperature,
            DriverValue = message.Data[ConstantDecoder.rm(75)],
            Counter = message.Data[ConstantDecoder.rm(75)],
            DisplayUnit = DiagnosticsTextResource.Unit.DegreesCelsius,
            DisplayValueOffset = ConstantDecoder.rm(14),
            Availability = (ValueAvailability)ConstantDecoder.rm(61)
        });
    }
}
