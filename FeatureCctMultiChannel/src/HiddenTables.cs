// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the CCT curve conversion.</summary>
internal static class ConstantProvider
{
	internal static int lx(int key) { return key; }
}
