namespace MultiOne
{
    /// <summary>
    /// Which OEM password the password dialog asks for.
    /// </summary>
    internal enum OemPasswordType
    {
        /// <summary>The read out protection password (ORP), given with its access level.</summary>
        ReadOutProtection,
        /// <summary>The write protection password (OWP).</summary>
        WriteProtection
    }
}
