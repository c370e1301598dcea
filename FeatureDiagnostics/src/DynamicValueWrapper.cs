using System;

/// <summary>
/// A diagnostics value that keeps its raw driver value in the type the device gives it, so the
/// formatter can check the type and the reserved codes before showing it.
/// </summary>
internal interface DynamicValueWrapper
{
    Type DriverValueType { get; }

    object DriverValue { get; }
}
