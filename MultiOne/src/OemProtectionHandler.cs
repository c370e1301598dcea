using SecurityInterface;

namespace MultiOne
{
    /// <summary>
    /// Receives the outcome of an OEM read or write protection step and its message.
    /// </summary>
    internal delegate void OemProtectionHandler(OemProtectionStatus status, string message);
}
