using CapabilitiesModule;

/// <summary>
/// This is a reader class that is used to retrieve hardware version and SFM pcb version.
/// </summary>
internal class FixedVersionReader : MemoryBankReader
{
    #region Constructor(s)

    /// <summary>
    /// This constructor creates a FixedVersionReader which reads extended and simple GMBs 
    /// </summary>
    /// <param name="mb">The MB of the GMB this reader is reading from.</param>
    /// <param name="subMb">The subMB of the GMB this reader is reading from.</param>
    internal FixedVersionReader(int mb, int subMb) : base(mb, subMb) { }
    #endregion
    #region Internal/protected members
    #region ---------------Properties---------------

    /// <summary>
    /// Version is the read hardware version with a revision of zero.
    /// </summary>
    internal override MemoryBankVersion CurrentBankVersion
    {
        // The content version (or hardware id) becomes the first part, and the last addressable
        // location is not used. A read value of 3 gives MemoryBankVersion(3, 0).
        get { return new MemoryBankVersion(ContentVersion, 0); }
    }

    #endregion
    #endregion
}
