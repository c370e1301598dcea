using System.Collections.Generic;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// Base of the energy meter values providers (written from its callers, the two providers and
    /// EnergyMeterFeature): DeepClone gives a new list of new values built from the model.
    /// </summary>
    internal abstract class EnergyMeterValuesProviderBase
    {
        internal abstract List<EnergyMeterValue> GetEnergyMeterValues(EnergyMeterViewModelData modelData);

        internal IList<EnergyMeterValue> DeepClone(EnergyMeterViewModelData modelData)
        {
            return GetEnergyMeterValues(modelData);
        }
    }
}
