/*
 * Supplies fixed choice lists and numeric limits for a settings view. Each dictionary property
 * maps a stored integer code to the label shown for it, and each Min/Max pair bounds one numeric
 * setting. A dictionary is rebuilt on every read, so a caller that edits the one it receives
 * changes only its own copy.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults
{
    public static class ActiLumeGarraNixeneralViewModelDefaults
    {
        public static Dictionary<int, string> IrChannels
        {
            get
            {
                // Keys are codes, not positions: 62 gives "Region 1" while 3 gives "OpenZone
                // regions", so entries must be found by key rather than by index.
                var irChannel = new Dictionary<int, string>();
                irChannel.Add(0, "Layered regions");
                irChannel.Add(4, "Region 0");
                irChannel.Add(3, "OpenZone regions");
                irChannel.Add(62, "Region 1");
                irChannel.Add(21, "Region 2");
                irChannel.Add(52, "Custom");
                irChannel.Add(32, "Region 3");
                return irChannel;
            }
        }

        public static int MinRegion => 0;
        public static int MaxRegion => 4;
        public static int MinCalibratedSetpoint => 0;
        public static int MaxCalibratedSetpoint => 95;
        public static int MinSetpointCorrectionFactor => 71;
        public static int MaxSetpointCorrectionFactor => 86;

        public static Dictionary<int, string> OccupancyModeOverrideValues
        {
            get
            {
                var wakeValues = new Dictionary<int, string>();
                wakeValues.Add(0, "As previous occupancy mode");
                wakeValues.Add(4, "Auto (occupied mode)");
                wakeValues.Add(3, "Manual (occupied mode)");
                return wakeValues;
            }
        }
    }
}
