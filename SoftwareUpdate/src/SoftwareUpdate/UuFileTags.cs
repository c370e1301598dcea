namespace SoftwareUpdate
{
    /// <summary>
    /// Id byte of one tag of a UU update file; the file's tag ids are cast to this type.
    /// </summary>
    public enum UuFileTags
    {
        UnknownTag,
        UuType,
        DisplayableHardware,
        DisplayableSoftware
    }
}
