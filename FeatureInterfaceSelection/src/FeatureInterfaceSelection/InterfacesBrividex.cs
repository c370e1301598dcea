namespace FeatureInterfaceSelection
{
    /// <summary>
    /// The interface a device has selected, as the byte its memory bank holds; a byte beyond the
    /// known range is stored as -1.
    /// </summary>
    public enum InterfacesBrividex
    {
    }
}
