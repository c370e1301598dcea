namespace FeatureActiLume
{
    /// <summary>
    /// Exception texts of the ActiLume view models. Its resource file is in no folder of this tree, so
    /// each text is given in its plainest form: the name of its entry.
    /// </summary>
    internal static class ActiLumeViewModelExceptionStrings
    {
        internal static string CopyWithNonActiLumeLightingFeatureViewModel => "CopyWithNonActiLumeLightingFeatureViewModel";
    }
}
