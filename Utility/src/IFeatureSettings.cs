namespace Utility
{
    /// <summary>
    /// One feature as a device reports it: identifier, version and optional extension.
    /// </summary>
    public interface IFeatureSettings
    {
        string FeatureId { get; set; }

        int FeatureVersion { get; set; }

        int? FeatureIdExtension { get; set; }
    }
}
