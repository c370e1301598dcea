using System.Collections.Generic;
using CommLayer;

/// <summary>
/// CodedLightInjectorFeature class
/// </summary>
internal partial class CodedLightInjectorFeature : MemoryBankHandler
{
    /// <summary>
    /// Create coded light injector feature
    /// </summary>
    /// <param name="commManager">Communication manager</param>
    public CodedLightInjectorFeature(ICommunicationManager commManager) : base(commManager)
    {
        // The dictionary maps a field offset to the bytes written there and is filled by every
        // write handler; it must exist before the first write because Add is called on it
        // directly.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Get memory banks used by the coded light injector feature
    /// </summary>
    /// <returns>List of used memory bank indexes</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this one bank is reported, and every read, write, unlock and lock in this feature
        // targets the same bank index.
        return new List<ushort> { (ushort)ProtocolConstants.pk(15) };
    }
}
