namespace SoftwareUpdate.UpdateParts
{
    /// <summary>
    /// Layout of an ArtNet update file. Only the names the ArtNet executor's using lines take are
    /// here: no file gives their members and no code uses them.
    /// </summary>
    public static class ArtNetFileFormat
    {
        public sealed class VersionField
        {
        }

        public sealed class VersionFieldsDescription
        {
        }
    }
}
