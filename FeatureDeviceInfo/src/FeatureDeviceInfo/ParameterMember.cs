using System;

namespace FeatureDeviceInfo
{
    /// <summary>
    /// Flags naming which members of a parameter the device-info view model uses; combined with |
    /// into the parameter's mask.
    /// </summary>
    [Flags]
    internal enum ParameterMember : ulong
    {
        Value = 1,
        ReadOnly = 2
    }
}
