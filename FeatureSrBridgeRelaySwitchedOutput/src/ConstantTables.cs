// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the relay switched output script.</summary>
internal static class ConstantLookup
{
	internal static int Value(int key) { return key; }
}
