namespace SecurityInterface
{
    /// <summary>
    /// Result of an OEM write (OWP) or read (ORP) protection action, carried by <see cref="OemProtectionEventArgs"/>.
    /// </summary>
    public enum OemProtectionStatus
    {
        None,
        Success,
        Fail,
        Failed,
        FatalError,
        UnknownFailure,
        Cancelled,
        NotRequired,
        NotSupported,
        OwpIncorrectPassword,
        Protected,
        NotProtected,
        BypassProtected
    }
}
