/// <summary>
/// Parameter dictionary keys for the schedule feature. The values are used as keys, so changing one
/// breaks lookups such as the schedule cast.
/// </summary>
internal static partial class ParameterKeys
{
    /// <summary>
    /// Get parameter readable name.
    /// </summary>
    public static string ScheduleParameterKey
    {
        get
        {
            return "parameterNameSchedule";
        }
    }

    /// <summary>
    /// Get parameter readable name
    /// </summary>
    public static string SecondaryKey
    {
        get
        {
            return "parameterNameCalculatedCurrentLevel";
        }
    }

    /// <summary>
    /// Get parameter readable name
    /// </summary>
    public static string TertiaryKey
    {
        get
        {
            return "parameterNameStartBitPattern";
        }
    }

    /// <summary>
    /// Get parameter readable name
    /// </summary>
    public static string QuaternaryKey
    {
        get
        {
            return "parameterNameStopBitPattern";
        }
    }
}
