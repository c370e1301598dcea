namespace ArtNetCommunicationLibrary
{
    /// <summary>
    /// Outcome of a transfer; None means no outcome recorded yet.
    /// </summary>
    internal enum ResultValue
    {
        None,
        Success,
        Failed,
        TimeOut,
        NoData
    }
}
