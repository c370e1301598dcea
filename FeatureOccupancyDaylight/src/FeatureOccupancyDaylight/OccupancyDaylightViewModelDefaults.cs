/*
 * Maps each occupancy/daylight mode, cast to its byte value, to its display text from Strings, as
 * default view-model choices.
 */
using System.Collections.Generic;

namespace FeatureOccupancyDaylight
{
    public static class OccupancyDaylightViewModelDefaults
    {
        public static Dictionary<byte, string> OccupancyModes
        {
            get
            {
                // A new dictionary is built on every get, so callers editing the result change
                // only their own copy.
                var modes = new Dictionary<byte, string>()
                {
                    { (byte)OccupancyDaylightModes.Off, Strings.OccupancyDaylightModeOff },
                    { (byte)OccupancyDaylightModes.On, Strings.OccupancyDaylightModeOn },
                    { (byte)OccupancyDaylightModes.Occupancy, Strings.OccupancyDaylightModeOccupancy }
                };

                return modes;
            }
        }
    }
}
