namespace FeaturesHandler.DataHandler
{
    /// <summary>
    /// The communication a high level log entry tells of.
    /// </summary>
    public enum CommunicationState
    {
        Read,
        Write,
        Reset
    }
}
