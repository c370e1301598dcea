/*
 * Gives the dim behaviour choices and dim level limits for a wired scene view.
 */
using System.Collections.Generic;

namespace FeaturesHandler.ViewModelDefaults
{
    public static class ActiLumeWiredSceneViewModelDefaults
    {
        /// <summary>
        /// DimBehaviors uses this value as its "Manual" key, so changing it moves that entry as
        /// well.
        /// </summary>
        public static int ManualDimLevelValue => 3;
        public static int MinDimLevel => 0;
        public static int MaxDimLevel => 86;

        public static Dictionary<int, string> DimBehaviors
        {
            get
            {
                var Behavior = new Dictionary<int, string>();
                Behavior.Add(0, "Off");
                Behavior.Add(4, "Normal");
                Behavior.Add(ManualDimLevelValue, "Manual");
                return Behavior;
            }
        }
    }
}
