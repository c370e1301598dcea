/*
 * Derives resistance bounds for a schedule from an NTC resistance setting, and builds that setting
 * either from the view model's selected option or from its custom beta and resistance values.
 */
using System.Collections.Generic;
using System.Linq;

internal static class ResistanceHelper
{
    internal static void ApplyResistanceLimits(FeatureFenraraIndoor.FENRARAIndoorSchedule schedule, FeatureFenraraIndoor.FenraraIndoorResistance resistance)
    {
        // Both bounds come from converting fixed StatusCodes temperatures with the same beta,
        // nominal resistance and series resistor, so changing the resistance setting moves the
        // whole range.
        int maxResistance = Utility.Calculation.TemperatureToResistance(StatusCodes.aae(1),
         resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
        int minResistance = Utility.Calculation.TemperatureToResistance(StatusCodes.aae(2),
         resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);

        // The start-dim, stop-dim and turn-off thresholds all get the same range.
        schedule.RStartDim.Min = minResistance;
        schedule.RStartDim.Max = maxResistance;
        schedule.RStopDim.Min = minResistance;
        schedule.RStopDim.Max = maxResistance;
        schedule.RTurnOff.Min = minResistance;
        schedule.RTurnOff.Max = maxResistance;
    }

    internal static FeatureFenraraIndoor.FenraraIndoorResistance BuildResistance(
        FeatureFenraraIndoor.FENRARAIndoorViewModelData model)
    {
        List<FeatureFenraraIndoor.FenraraIndoorResistance> resistances = model.AvailableResistances;
        int index = model.SelectedResistanceIndex.Value;

        // An index outside the list, including a negative one, falls through to building the
        // setting from the model's own beta and resistance values.
        if (index >= 0 && index < resistances.Count)
        {
            FeatureFenraraIndoor.FenraraIndoorResistance selected = resistances.ElementAt(index);
            // A Custom entry uses the values typed into the model instead of its own, with the
            // series resistor taken from StatusCodes as in the fallback below.
            bool isCustom = selected.Name == FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions.Custom;

            int betaValue = isCustom ? model.BetaValue.Value : selected.BetaValue;
            int resistanceValue = isCustom ? model.ResistanceValue.Value : selected.ResistanceValue;
            int seriesResistor = isCustom ? StatusCodes.tb(2) : selected.SeriesResistor;

            return new FeatureFenraraIndoor.FenraraIndoorResistance(
                (FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions)StatusCodes.tb(2),
                betaValue,
                resistanceValue,
                seriesResistor,
                StatusCodes.tb(0) != 0);
        }

        return new FeatureFenraraIndoor.FenraraIndoorResistance(
            (FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions)StatusCodes.tb(2),
            model.BetaValue.Value,
            model.ResistanceValue.Value,
            StatusCodes.tb(2),
            StatusCodes.tb(0) != 0);
    }
}
