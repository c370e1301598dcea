/// <summary>
/// Data structure used to represent the property data range.
/// </summary>
internal class NamedProperty : PropertyEntry
{
    #region Constructor/Destructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="property">Configuration parameter</param>
    /// <param name="address">Memory Bank Address</param>
    /// <param name="length">Length of data</param>
    internal NamedProperty(ConfigParameter property, int address, int length)
        : base(address, length)
    {
        // A single parameter stored at Address over Length bytes. Filtering keeps or drops it as a
        // whole.
        this.Property = property;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the configuration parameter this address holds.
    /// </summary>
    internal ConfigParameter Property { get; private set; }

    #endregion
}
