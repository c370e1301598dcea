/*
 * Plain data holder for one displayed meter reading: its label, unit, decimal digits, and an
 * optional raw value and factor.
 */
namespace FeatureEnergyMeter
{
    public class EnergyMeterValue
    {
        public string DisplayName { get; set; }
        public string DisplayUnit { get; set; }
        public int DisplayNumberOfDecimalDigits { get; set; }
        public ulong? DisplayValue { get; set; }
        public float? DisplayValueFactor { get; set; }
    }
}
