using System.Collections.Generic;

/// <summary>
/// Property Request Bytes class that holds all property request bytes
/// along with their parameters.
/// </summary>
class MemoryLayout
{
    #region PrivateMembers

    /// <summary>
    /// Null until FilterMemoryBanks assigns it. Each key is a matching bank and each value lists
    /// the entries to read from it.
    /// </summary>
    private Dictionary<CapabilityKey, List<PropertyEntry>> _memoryBanksIndexMap;

    #endregion

    #region InternalProperties

    /// <summary>
    /// Gets or Sets the Memory bank index map ref.
    /// </summary>
    internal Dictionary<CapabilityKey, List<PropertyEntry>> FilteredBanks
    {
        get
        {
            return _memoryBanksIndexMap;
        }
        set
        {
            _memoryBanksIndexMap = value;
        }
    }

    #endregion
}
