using System.Collections.Generic;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// A view model whose readings the energy meter form lists.
    /// </summary>
    public interface IEnergyMeterValues
    {
        List<EnergyMeterValue> GetValues();
    }
}
