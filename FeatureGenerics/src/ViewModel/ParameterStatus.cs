namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// Outcome of a parameter's last check; only Valid counts as valid.
    /// </summary>
    public enum ParameterStatus
    {
        /// <summary>No status has been set yet.</summary>
        Empty,
        /// <summary>Value or limits changed since the last check.</summary>
        Unchecked,
        Valid,
        Invalid,
        /// <summary>Read through Status when no status was set and the parameter is not valid.</summary>
        InvalidValue,
        Warning,
        Error,
        /// <summary>A value put back by a schedule correction, not entered by the user.</summary>
        Original,
        /// <summary>The value holds its "not set" mask; the view shows it empty, with no message.</summary>
        UNSET,
        /// <summary>The device does not offer the parameter.</summary>
        Unavailable,
        /// <summary>The validator found the value the user entered not allowed; StatusMessage says why.</summary>
        UserTriggeredInvalidity,
        /// <summary>The validator replaced a value that was not allowed with the required one.</summary>
        SystemTriggeredInvalidity
    }
}
