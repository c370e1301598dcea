namespace FeatureGenerics
{
    /// <summary>
    /// Memory locations of the FENRARA indoor resistance and enabled values, as ResistanceFeature
    /// and EnabledFeature name them.
    /// </summary>
    internal static class FeatureGenericAttributes
    {
        internal enum M4FenraraMRAddresses
        {
            // No file gives the bank; it is the minimum, 0 (see the README's "Values that no file
            // gives"). The locations are the numbers their names and comments give.
            M4_ADDRESS_MRB_NOMINAL_BANK = 0,
            M4_ADDRESS_MRB_I31 = 31,
            M4_ADDRESS_MRB_I32 = 32,
            M4_ADDRESS_MRB_I33 = 33
        }
    }
}
