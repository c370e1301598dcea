// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the energy meter scripts.</summary>
internal static class EnergyFormatHelper
{
    internal static int pp(int key) { return key; }
}
