/*
 * Maps a requested current onto a PWM width by linear interpolation over a table. The first
 * NumberOfPoints entries of LanralinValues are the current points, and PwmWidthValues holds the
 * width at the same index. The result is written to model.PwmWidth and returned. If the table is
 * too short or empty, the stored width is returned unchanged.
 */
using System.Linq;

namespace FeatureLanralin
{
    public static class LanralinUtility
    {
        public static int CalculatePwmWidthValue(LanralinViewModelData model)
        {
            int percentage = 0;
            int Current_MA;
            
            // Both lists need at least NumberOfPoints entries; otherwise the fallback at the end
            // applies.
            if (model.LanralinValues.Count >= model.NumberOfPoints && model.PwmWidthValues.Count >= model.NumberOfPoints && model.NumberOfPoints != 0 )
            {
                // With BRIRETEC enabled and a positive BriretecValue, the current is scaled by that
                // percentage, e.g. 500 at 80 gives 400.
                if (model.BriretecEnabled == true)
                {
                    if (model.BriretecValue > 0)
                    {
                        // Convert.ToInt32 rounds the decimal to the nearest integer with ties to
                        // even, so 5 at 50 (2.5) becomes 2.
                        Current_MA = System.Convert.ToInt32(model.LanralinValue.Value*(model.BriretecValue/100M));
                    }
                    else
                    {
                        Current_MA = System.Convert.ToInt32(model.LanralinValue.Value);
                    }
                }
                else
                {
                    Current_MA = System.Convert.ToInt32(model.LanralinValue.Value);
                }

                int maxAocvalue = model.LanralinValues.Take(model.NumberOfPoints).Max();
                int minAocvalue = model.LanralinValues.Take(model.NumberOfPoints).Min();

                // The current is clamped into the table's range so it is never extrapolated; with
                // points 100 to 300, 50 becomes 100.
                if (Current_MA < minAocvalue)
                {
                    Current_MA = minAocvalue;
                }
                else if (Current_MA > maxAocvalue)
                {
                    Current_MA = maxAocvalue;
                }

                // Picks the last point not above and the first point above the current, assuming
                // ascending LanralinValues.
                var closeBelowLanralinValue = model.LanralinValues.Take(model.NumberOfPoints).LastOrDefault(x => x <= Current_MA);
                var closeAboveLanralinValue = model.LanralinValues.Take(model.NumberOfPoints).FirstOrDefault(x => x > Current_MA);

                // FindIndex searches the whole list and returns the first match or -1; both -1 and
                // 0 map to index 0.
                var lowerValue = model.LanralinValues.FindIndex(x => x == closeBelowLanralinValue) > 0 ? model.LanralinValues.FindIndex(x => x == closeBelowLanralinValue) : 0;

                // A missing match, or one at index 0, falls back to the last index of the whole
                // list.
                var upperValue = model.LanralinValues.FindIndex(x => x == closeAboveLanralinValue) > 0 ? model.LanralinValues.FindIndex(x => x == closeAboveLanralinValue) : model.LanralinValues.Count - 1;
                
                var percentageLower = model.PwmWidthValues[lowerValue];
                var percentageHigher = model.PwmWidthValues[upperValue];
                
                // Integer math truncates: points 200 and 300 with widths 20 and 40 and a current
                // of 250 give 50*20/100+20 = 30.
                model.PwmWidth = percentage = ((Current_MA - closeBelowLanralinValue) * (percentageHigher - percentageLower) / (closeAboveLanralinValue - closeBelowLanralinValue)) + percentageLower;
                return percentage;
            }

            // The table is insufficient, so the previously stored width is kept.
            return model.PwmWidth;
        }
    }
}
