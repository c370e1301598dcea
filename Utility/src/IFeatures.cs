namespace Utility
{
    /// <summary>
    /// The names of one feature group; FeatureSet hands these out and finds them by identifier or
    /// long name.
    /// </summary>
    public interface IFeatures
    {
        string FeatureId { get; }

        string LongName { get; }

        string ShortName { get; }

        string OwpExtendedShortName { get; }
    }
}
