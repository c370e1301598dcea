namespace FeatureUARTControlInterface
{
    /// <summary>
    /// Reserved values a parameter's mask may name; the view model passes one as the mask of each
    /// of its parameters.
    /// </summary>
    public enum ParameterMaxMinType : ulong
    {
        /// <summary>No reserved value: no int or text the parameters hold equals this mask.</summary>
        None = ulong.MaxValue
    }
}
