using System.Collections.Generic;

/// <summary>
/// Data structure used to represent a memory bank that holds properties.
/// </summary>
internal class ExtendedPropertyEntry : PropertyEntry
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="propertyReadStart">Address from where the read will start in memory bank</param>
    internal ExtendedPropertyEntry(int propertyReadStart) : base(propertyReadStart, SizeOf.ByteSize)
    {
    }

    /// <summary>
    /// Location from where properties will be read.
    /// </summary>
    internal Dictionary<int, ConfigParameter> IndexMap
    {
        get
        {
            return _indexMap;
        }
    }

    #region PrivateMembers

    /// <summary>
    /// Maps an index to the parameter held there. Length stays SizeOf.ByteSize however many indexes
    /// are mapped. IndexMap returns this live dictionary, which is how callers add to it.
    /// </summary>
    private readonly Dictionary<int, ConfigParameter> _indexMap =
        new Dictionary<int, ConfigParameter>();

    #endregion
}
