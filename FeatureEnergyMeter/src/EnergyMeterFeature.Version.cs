/// <summary>
/// The feature versions of the energy meter that change which readings a unit code applies to.
/// </summary>
internal partial class EnergyMeterFeature
{
    internal enum EnergyMeterFeatureVersion
    {
        /// <summary>
        /// From this version on the unit codes for energy and resettable energy apply to the
        /// active, apparent and load-side readings.
        /// </summary>
        EnergyMeterVersion_4 = 4
    }
}
