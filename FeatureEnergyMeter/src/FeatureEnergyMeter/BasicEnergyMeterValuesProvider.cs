/*
 * Builds the readings for the basic meter view from EnergyMeterViewModelData. Two energy counters
 * are always added, and a power reading is added only when the model reports actual power
 * consumption. Each entry pairs a localized label, a unit and a decimal-digit count with the model
 * value.
 */
#nullable enable
using FeatureGenerics;

namespace FeatureEnergyMeter
{
    internal class BasicEnergyMeterValuesProvider : EnergyMeterValuesProviderBase
    {
        internal override System.Collections.Generic.List<EnergyMeterValue> GetEnergyMeterValues(
            EnergyMeterViewModelData modelData)
        {
            System.Collections.Generic.List<EnergyMeterValue> list = [];

            // Energy and EnergyTotal are read without any check, because the null-forgiving
            // operator only silences the compiler, so callers must fill them in first.
            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText11,
                DisplayUnit = modelData.GetEnergyConsumedUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.Energy!.Value,
            });
            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText12,
                DisplayUnit = modelData.GetEnergyConsumedTotalUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.EnergyTotal!.Value,
            });

            if (modelData.HasActualPowerConsumption)
            {
                // Unlike the energy entries, this unit is a fixed watts string rather than one
                // chosen by modelData, and it shows one decimal digit.
                list.Add(new EnergyMeterValue
                {
                    DisplayName = Strings.LocalizedText07,
                    DisplayUnit = FeatureGenericStrings.ViewModel_Watts,
                    DisplayNumberOfDecimalDigits = 1,
                    DisplayValue = modelData.ActualPowerConsumption!.Value,
                });
            }

            return list;
        }
    }
}
