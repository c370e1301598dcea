/*
 * Declares UART properties as nullable integers: minimum and maximum channel counts, plus fields
 * for unidirectional Modbus, bidirectional Modbus and DALI over UART.
 */
namespace DeviceLayerInterface.FeatureProperties
{
    public interface IPropertiesUART
    {
        int? UARTMaxNumberOfChannels { get; set; }
        int? UARTMinNumberOfChannels { get; set; }
        int? UniDirectionalModbus { get; set; }
        int? BidirectionalModbus { get; set; }
        int? DALIOverUART { get; set; }
    }
}
