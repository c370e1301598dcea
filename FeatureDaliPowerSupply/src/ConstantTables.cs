// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the DALI power supply script.</summary>
internal static class ProtocolConstants
{
    internal static int GetValue(int key) { return key; }
}
