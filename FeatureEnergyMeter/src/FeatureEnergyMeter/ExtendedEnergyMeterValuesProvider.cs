/*
 * Builds the extended meter view's readings from EnergyMeterViewModelData as an ordered list of
 * labelled values with units and zero decimal digits. Most entries copy a model value and its unit
 * directly, and active power is added only when HasActualPowerConsumption is set. The three
 * loadside readings are first built into local variables and compared against fixed upper bounds.
 * A reading above its bound keeps its label but has its unit and value cleared before it is added.
 */
#nullable enable
using FeatureGenerics;

namespace FeatureEnergyMeter
{
    internal class ExtendedEnergyMeterValuesProvider : EnergyMeterValuesProviderBase
    {
        /// <summary>
        /// Upper bound for both loadside energy counters; a value equal to the bound still passes
        /// because the checks use a strict greater-than.
        /// </summary>
        private const ulong SIX_BYTE_MAX_RANGE = 281474976710653;
        /// <summary>
        /// Upper bound for the loadside active power reading, checked the same way as the bound
        /// above.
        /// </summary>
        private const ulong FOUR_BYTE_MAX_RANGE = 4294967293;

        internal override System.Collections.Generic.List<EnergyMeterValue> GetEnergyMeterValues(
            EnergyMeterViewModelData modelData)
        {
            System.Collections.Generic.List<EnergyMeterValue> list = [];

            // Every Value read in this method assumes the modelData field is filled in, since the
            // null-forgiving operator adds no runtime check.
            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText03,
                DisplayUnit = modelData.GetActiveEnergyUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ActiveEnergyConsumption!.Value,
            });

            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText04,
                DisplayUnit = modelData.GetActiveEnergyResettableUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ActiveEnergyResettableConsumption!.Value,
            });

            // When HasActualPowerConsumption is false, this entry is left out of the list
            // entirely, unlike the loadside entries below, which stay in the list with a blank
            // value.
            if (modelData.HasActualPowerConsumption)
            {
                list.Add(new EnergyMeterValue
                {
                    DisplayName = Strings.LocalizedText06,
                    DisplayUnit = modelData.GetActivePowerUnit(),
                    DisplayNumberOfDecimalDigits = 0,
                    DisplayValue = modelData.ActivePowerConsumption!.Value,
                });
            }

            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText08,
                DisplayUnit = modelData.GetApparentEnergyUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ApparentEnergyConsumption!.Value,
            });

            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText09,
                DisplayUnit = modelData.GetApparentEnergyResettableUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ApparentEnergyResettableConsumption!.Value,
            });

            list.Add(new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText10,
                DisplayUnit = modelData.GetApparentPowerUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ApparentPowerConsumption!.Value,
            });

            // Held in a local rather than added directly, so its unit and value can be cleared
            // before it goes into the list if the reading is out of range.
            var activeEnergyLoadsideConsumptionDataPoint = new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText01,
                DisplayUnit = modelData.GetActiveEnergyLoadsideUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ActiveEnergyLoadsideConsumption!.Value,
            };

            var activeEnergyLoadsideConsumption = activeEnergyLoadsideConsumptionDataPoint.DisplayValue;
            // Example: 281474976710654 is one above the bound, so the flag is true and the value
            // is blanked; 281474976710653 itself gives false and is shown.
            var isActiveEnergyOutOfRange = activeEnergyLoadsideConsumption > SIX_BYTE_MAX_RANGE;

            if (isActiveEnergyOutOfRange)
            {
                // Clearing the unit and the value, rather than dropping the entry, keeps the label
                // in place, so the number of loadside entries does not depend on the readings.
                activeEnergyLoadsideConsumptionDataPoint.DisplayUnit = string.Empty;
                activeEnergyLoadsideConsumptionDataPoint.DisplayValue = null;
            }

            list.Add(activeEnergyLoadsideConsumptionDataPoint);

            var activeEnergyLoadsideResettableConsumptionDataPoint = new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText02,
                DisplayUnit = modelData.GetActiveEnergyLoadsideResettableUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ActiveEnergyLoadsideResettableConsumption!.Value,
            };

            var activeEnergyLoadsideResettableConsumption = activeEnergyLoadsideResettableConsumptionDataPoint.DisplayValue;
            // Same bound and the same blanking rule as the non-resettable loadside counter above.
            var isActiveEnergyResettableOutOfRange = activeEnergyLoadsideResettableConsumption > SIX_BYTE_MAX_RANGE;

            if (isActiveEnergyResettableOutOfRange)
            {
                activeEnergyLoadsideResettableConsumptionDataPoint.DisplayUnit = string.Empty;
                activeEnergyLoadsideResettableConsumptionDataPoint.DisplayValue = null;
            }

            list.Add(activeEnergyLoadsideResettableConsumptionDataPoint);

            var actvicePowerLoadsideConsumptionDataPoint = new EnergyMeterValue
            {
                DisplayName = Strings.LocalizedText05,
                DisplayUnit = modelData.GetActivePowerLoadsideUnit(),
                DisplayNumberOfDecimalDigits = 0,
                DisplayValue = modelData.ActivePowerLoadsideConsumption!.Value,
            };

            var activePowerLoadSideConsumption = actvicePowerLoadsideConsumptionDataPoint.DisplayValue;
            // Power uses the smaller four-byte bound: 4294967294 is blanked, while 4294967293 is
            // shown.
            var isActivePowerOutOfRange = activePowerLoadSideConsumption > FOUR_BYTE_MAX_RANGE;

            if (isActivePowerOutOfRange)
            {
                actvicePowerLoadsideConsumptionDataPoint.DisplayUnit = string.Empty;
                actvicePowerLoadsideConsumptionDataPoint.DisplayValue = null;
            }

            list.Add(actvicePowerLoadsideConsumptionDataPoint);

            // The list always holds eight entries, or nine when HasActualPowerConsumption adds the
            // active power reading.
            return list;
        }
    }
}
