/// <summary>
/// Class to represent a property data range.
/// </summary>
internal abstract class PropertyEntry
{
    #region Constructor/Destructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="address">Memory Bank Address</param>
    /// <param name="length">Length of data</param>
    protected PropertyEntry(int address, int length)
    {
        // Both values are fixed after construction, so filtering builds new entries instead of
        // editing existing ones.
        this.Address = address;
        this.Length = length;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the address of a memory bank.
    /// </summary>
    internal int Address { get; private set; }

    /// <summary>
    /// Gets the length of the data.
    /// </summary>
    internal int Length { get; private set; }

    #endregion
}
