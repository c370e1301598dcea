/// <summary>
/// The accepted range of programmer types for a traceability record. Callers pass
/// Traceability.TraceabilityProgrammerType as int, so the range runs from its first member to its
/// last, Unknown (5).
/// </summary>
internal enum ProgrammerTypes
{
    VT_SMSC_MODEM,
    VT_UNDEFINED = 5
}

/// <summary>
/// The accepted range of interface types for a traceability record. Callers pass
/// Traceability.TraceabilityInterfaceType as int, so the range runs from its first member to its
/// last, Unknown (7).
/// </summary>
internal enum InterfaceTypes
{
    IT_CABLE,
    IT_UNSPECIFIED = 7
}
