namespace FeatureFenraraIndoor.Outdoor
{
    /// <summary>
    /// Static class holding the String names of parameters the FENRARA Outdoor implementation has.
    /// </summary>
    public static class FENRARAOutdoorParameters
    {
        /// <summary>
        /// Gets the selected resistance.
        /// </summary>
        /// <value>
        /// The fenrara selected resistance.
        /// </value>
        public static string SelectedResistance
        {
            // Each name is read from localized resources on every access rather than being a
            // constant.
            get { return Strings.FENRARAOutdoorParameter_Resistance; }
        }

        /// <summary>
        /// Gets the name of the temperature at which dimming starts.
        /// </summary>
        /// <value>
        /// The name of the temperature at which dimming starts.
        /// </value>
        public static string TempStartDim
        {
            // This is the key TempStartDim is stored under in FENRARAOutdoorSchedule's parameter map.
            get { return Strings.FENRARAOutdoorParameter_TempStartDim; }
        }

        /// <summary>
        /// Gets the name of the temperature at which dimming stops.
        /// </summary>
        /// <value>
        /// The name of the temperature at which dimming stops.
        /// </value>
        public static string TempStopDim
        {
            get { return Strings.FENRARAOutdoorParameter_TempStopDim; }
        }

        /// <summary>
        /// Gets the schedule.
        /// </summary>
        /// <value>
        /// The schedule.
        /// </value>
        public static string Schedule
        {
            get { return Strings.FENRARAOutdoorParameter_Schedule; }
        }

        /// <summary>
        /// Gets the FENRARA dim level.
        /// </summary>
        /// <value>
        /// The FENRARA dim level.
        /// </value>
        public static string DimLevel
        {
            // Used both as the DimLevel dictionary key and for lookups in another schedule's map
            // during Equals.
            get { return Strings.FENRARAOutdoorParameter_DimLevel; }
        }
    }
}
