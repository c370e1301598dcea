/*
 * Declares transmit power bounds as nullable signed bytes, so either bound may be null.
 */
namespace DeviceLayerInterface.FeatureProperties
{
    public interface IPropertiesTxPower
    {
        sbyte? TxPowerMinimum { get; set; }
        sbyte? TxPowerMaximum { get; set; }
    }
}
