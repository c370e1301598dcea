using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using System.Linq;
using static Utility.FeatureSet;

namespace FeatureBriretec
{
    public static class BriretecUtility
    {
        /// <summary>
        /// Returns a PWM width interpolated from the LANRALIN current table and the matching PWM width
        /// table, or the stored PwmWidth whenever the tables are short, empty or LANRALIN is off.
        /// </summary>
        public static int CalculatePwmWidthValue(BriretecViewModelData model)
        {
            if (model.LanralinValues.Count < model.NumberOfPoints
                || model.PwmWidthValues.Count < model.NumberOfPoints
                || model.NumberOfPoints == 0
                || !model.LanralinEnabled)
            {
                return model.PwmWidth;
            }

            // DBS-2793 - change to linear interpolation to match PPP-3 Rule Reference document.
            int current_MA = Convert.ToInt32(model.LanralinValue);
            if (model.BriretecValue.Value > 0 && model.FeatureEnabled)
            {
                // Scales LANRALIN current by the BRIRETEC percentage, e.g. 700 mA at 60 gives 420 mA;
                // Convert.ToInt32 rounds half to even.
                current_MA = Convert.ToInt32(model.LanralinValue * ((decimal)model.BriretecValue.Value / 100));
            }

            // limit maximum LANRALIN value the same as Max value set on LANRALIN button.
            int lanralin_max = model.LanralinValues.Take(model.NumberOfPoints).Max();

            // If LANRALIN value is above or below the Max or Min case, limit to Max/Min.
            int lanralin_min = model.LanralinValues.Take(model.NumberOfPoints).Min();

            if (current_MA < lanralin_min)
                current_MA = lanralin_min;
            else if (current_MA > lanralin_max)
                current_MA = lanralin_max;

            // Exclude any lamp outside of LANRALIN enabled and LANRALIN table != 0
            if (model.LanralinValue > 0
                && model.BriretecValue.Value > 0
                && current_MA > 0)
            {
                // Lower bracket is the last table point not above the current, upper bracket the
                // first point above it; only the first NumberOfPoints entries count.
                var closeBelowLanralinValue = model.LanralinValues.Take(model.NumberOfPoints).LastOrDefault(x => !(x > current_MA));

                // Handle EOL case for second closest.
                var closeAboveLanralinValue = model.LanralinValues.Take(model.NumberOfPoints).FirstOrDefault(x => x > current_MA);

                // A value found at index 0 or not found both map to index 0.
                int closeBelowLanralinIndex = model.LanralinValues.FindIndex(x => x == closeBelowLanralinValue) > 0
                    ? model.LanralinValues.FindIndex(x => x == closeBelowLanralinValue)
                    : 0;

                // If no point lies above the current, the upper bracket falls back to the last
                // table index, while its value stays 0 from FirstOrDefault.
                int closeAboveLanralinIndex = model.LanralinValues.FindIndex(x => x == closeAboveLanralinValue) > 0
                    ? model.LanralinValues.FindIndex(x => x == closeAboveLanralinValue)
                    : model.LanralinValues.Count - 1;

                int pwmWidthAbove, pwmWidthBelow;
                pwmWidthAbove = model.PwmWidthValues[closeAboveLanralinIndex];
                pwmWidthBelow = model.PwmWidthValues[closeBelowLanralinIndex];

                // Integer division truncates; e.g. 420 mA between 400 and 500 with widths 80 and
                // 100 gives (20*20)/100+80 = 84.
                return (current_MA - closeBelowLanralinValue) * (pwmWidthAbove - pwmWidthBelow) / (closeAboveLanralinValue - closeBelowLanralinValue) + pwmWidthBelow;
            }

            return model.PwmWidth;
        }
    }
}
