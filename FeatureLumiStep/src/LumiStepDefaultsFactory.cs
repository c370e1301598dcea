/*
 * Chooses the device-specific LumiStep defaults for a device type name: names in a fixed list get
 * the XiLp defaults, and every other name gets the generic ones.
 */
using System;
using System.Linq;
using FeatureLumiStep;
using FeatureLumiStep.LumiStepDefaults;

/// <remarks>
/// This class defines device-specific defaults for the feature type FeatureLumiStep.    
/// </remarks>
internal static class LumiStepDefaultsFactory
{
    private static readonly string[] _xiLpDevices = new[]
    {
        "XIHP-9-Po0",
        "XIHP-9-Cib",
        "XIHP-9",
        "XIHP-16-Po20",
        "XIHP-12-Po5254",
        "XIHP-20-Cib2",
        "XIHP-20",
        "XIFL-26",
        "XIFL-36",
        "XIMD-13-Po128143",
        "XIMD-10-Po144-H117",
        "XIMD-13"
    };

    internal static ILumiStepDeviceSpecificDefaults GetStepDefaults(string typeName)
    {
        if (IsXiLp(typeName))
        {
            return GetXiLpDefaults();
        }

        return new LumiStepDefaults();
    }

    private static ILumiStepDeviceSpecificDefaults GetXiLpDefaults()
    {
        return new LumiStepXiLpDefaults();
    }

    /// <summary>
    /// Exact, case-sensitive match against the list, so "XIHP-9" matches but "xihp-9" or null falls
    /// back to the generic defaults.
    /// </summary>
    private static bool IsXiLp(string typeName)
    {
        return _xiLpDevices.Contains(typeName);
    }
}
