namespace FeatureEnergyMeter
{
    /// <summary>
    /// Codes the device gives for the unit of its energy and power readings.
    /// </summary>
    internal static class Local
    {
        internal static class EnergyConsumedUnits
        {
            public const sbyte Watts = 0;
            public const sbyte KiloWatt = 1;
            public const sbyte MegaWatt = 2;
            public const sbyte WattsPerHour = 3;
            public const sbyte KiloWattPerHour = 4;
            public const sbyte MegaWattPerHour = 5;
        }
    }
}
