namespace FeatureResetModulesValuesCommand
{
    /// <summary>
    /// Protection level a parameter is given; it is handed to the parameter as its mask value.
    /// </summary>
    internal enum PasswordProtectionLevel
    {
        ADVANCED
    }
}
