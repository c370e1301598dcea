namespace Feature_DALI_Lifesense_Rail.View
{
    /// <summary>
    /// Versions of the DALI 207 multi-channel feature. Version 3 has three channels; the data
    /// handler of FeatureDali207MC checks version 3 and version 4 (four channels) apart.
    /// </summary>
    internal enum Feature_Version_Enum : byte
    {
        Version_3_MC83_TC = 3
    }
}
