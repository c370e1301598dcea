namespace FeatureActiveCooling
{
    /// <summary>
    /// Contains the parameters for the feature
    /// </summary>
    public static class ActiveCoolingParameters
    {
        /// <summary>
        /// Gets the betavalue.
        /// </summary>
        /// <value>
        /// The betavalue.
        /// </value>
        public static string Betavalue
        {
            get
            {
                // Each property returns its own name, so the parameter keys match the property
                // names.
                return "Betavalue";
            }
        }
		
		/// <summary>
        /// Gets the resistancevalue.
        /// </summary>
        /// <value>
        /// The resistancevalue.
        /// </value>
        public static string Resistancevalue
        {
            get
            {
                return "Resistancevalue";
            }
        }
		
		/// <summary>
        /// Gets the schedule.
        /// </summary>
        /// <value>
        /// The schedule.
        /// </value>
        public static string Schedule
        {
            get
            {
                // Schedule is the key of the group holding the fan levels and start and maximum
                // values.
                return "Schedule";
            }
        }
		
		/// <summary>
        /// Gets the temp values.
        /// </summary>
        /// <value>
        /// The temp values.
        /// </value>
        public static string TempValues
        {
            get
            {
                // TempValues has the same name as the array of derived temperatures and levels
                // built in the scheduler.
                return "TempValues";
            }
        }
		
		/// <summary>
        /// Gets the fan min level.
        /// </summary>
        /// <value>
        /// The fan min level.
        /// </value>
        public static string FanMinLevel
        {
            get
            {
                return "FanMinLevel";
            }
        }
		
		/// <summary>
        /// Gets the fan start level.
        /// </summary>
        /// <value>
        /// The fan start level.
        /// </value>
        public static string FanStartLevel
        {
            get
            {
                return "FanStartLevel";
            }
        }
		
		/// <summary>
        /// Gets the fan maximum level.
        /// </summary>
        /// <value>
        /// The fan maximum level.
        /// </value>
        public static string FanMaxLevel
        {
            get
            {
                return "FanMaxLevel";
            }
        }
		
		/// <summary>
        /// Gets the r fan start temperature.
        /// </summary>
        /// <value>
        /// The r fan start temperature.
        /// </value>
        public static string RFanStartTemperature
        {
            get
            {
                // The R prefix is part of the key as it stands. These values are thermistor
                // resistances that are converted to temperatures before they are compared.
                return "RFanStartTemperature";
            }
        }
		
		/// <summary>
        /// Gets the r fan maximum temperature.
        /// </summary>
        /// <value>
        /// The r fan maximum temperature.
        /// </value>
        public static string RFanMaxTemperature
        {
            get
            {
                return "RFanMaxTemperature";
            }
        }
    }
}
